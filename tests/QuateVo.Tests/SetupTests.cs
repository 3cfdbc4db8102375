using System.Configuration;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace QuateVo.Tests
{
    [Collection("AddIn")]
    public class SetupTests
    {
        private readonly AddInFixture _fixture;

        public SetupTests(AddInFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void RibbonThatThisAddInHandsTheHostNamesEveryCallback()
        {
            XElement ui = XElement.Parse(_fixture.Ribbon.GetCustomUI("Microsoft.Word.Document"));
            string[] actions = ui.Descendants().Where(e => e.Name.LocalName == "button").Select(e => (string)e.Attribute("onAction")).ToArray();
            Assert.Equal(new[] { "btnOpen_Click", "btnSave_Click", "btnGenerate_Click", "btnOpenTemplate_Click", "btnTemplateSave_Click", "btnManage_Click", "btnSetup_Click" }, actions);
            foreach (string callback in actions.Concat(new[] { (string)ui.Attribute("onLoad"), (string)ui.Attribute("loadImage"), "isVisible" }))
            {
                Assert.NotNull(typeof(MilaNixRibbon).GetMethod(callback));
            }
            foreach (XElement button in ui.Descendants().Where(e => e.Name.LocalName == "button"))
            {
                Assert.NotNull(_fixture.Ribbon.LoadImage((string)button.Attribute("image")));
            }
            Assert.Equal(3, ui.Descendants().Count(e => (string)e.Attribute("getVisible") == "isVisible"));
        }

        [Fact]
        public void SetupSavesTheConnectionAndReadsTheStaffSettings()
        {
            _fixture.Connect();

            Assert.True(ThisAddIn.bSetup);
            Assert.Equal(_fixture.Url, ConfigurationManager.AppSettings["URL"]);
            Assert.Equal(AddInFixture.IrisPassword, ConfigurationManager.AppSettings["irisPassword"]);
            Assert.Equal("alice", new RegistryUtil().Read("username"));
            Assert.Equal("1", HdxAddInConfig.StaffGUID);
            Assert.Equal("1", HdxAddInConfig.StaffCalendarGUID);
            Assert.True(HdxAddInConfig.IsSuperUser);
            Assert.True(HdxAddInConfig.IsVersion191Later);
            Assert.Equal(new[] { "Correspondence", "Pleading" }, HdxAddInConfig.DocumentTypeNameList.Cast<string>());
            Assert.Equal(2, ThisAddIn.RelatedPartyTypeList.Count);

            // The next start reads the saved settings again.
            ThisAddIn.bSetup = false;
            HdxAddInConfig.ServerURL = null;
            ThisAddIn.CheckSetup();
            Assert.True(ThisAddIn.bSetup);
        }

        [Fact]
        public void WrongPasswordFailsAndTemplateAccessFollowsTheStaff()
        {
            _fixture.Connect();
            try
            {
                HdxAddInConfig.UserPassword = "wrong";
                Assert.False(HdxAddInConfig.GetStaffGUID());

                HdxAddInConfig.UserName = "bob";
                HdxAddInConfig.UserPassword = "bob-pw";
                Assert.True(HdxAddInConfig.GetStaffGUID());
                Assert.Equal("2", HdxAddInConfig.StaffGUID);
                Assert.False(HdxAddInConfig.IsSuperUser);
                Assert.False(_fixture.Ribbon.isVisible(null));
            }
            finally
            {
                _fixture.Connect();
            }
            Assert.True(_fixture.Ribbon.isVisible(null));
        }
    }
}
