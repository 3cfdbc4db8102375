/*
 * Tests the ribbon definition and the setup path. The ribbon test parses the custom UI XML and
 * checks that every callback it names is a public method on MilaNixRibbon and that every button
 * image loads. The setup tests check that Connect stores the server URL and protected passwords,
 * reads the staff settings, and that a later CheckSetup restores them. The remaining tests parse a
 * cloud address into a firm name and a server, and show that staff rights decide whether the
 * template buttons are visible. Unlike the other classes, the constructor does not connect; each
 * test that needs a connection calls Connect itself.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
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
            // The button onAction values are collected in document order, so the expected array
            // fixes both the set of buttons and their order.
            string[] actions = ui.Descendants().Where(e => e.Name.LocalName == "button").Select(e => (string)e.Attribute("onAction")).ToArray();
            Assert.Equal(new[] { "btnOpen_Click", "btnSave_Click", "btnGenerate_Click", "btnOpenTemplate_Click", "btnTemplateSave_Click", "btnManage_Click", "btnSetup_Click" }, actions);
            // Besides the button actions, the root's onLoad and loadImage callbacks and the
            // isVisible getter must resolve; GetMethod with only a name finds public methods only,
            // so a non-public handler would fail here.
            foreach (string callback in actions.Concat(new[] { (string)ui.Attribute("onLoad"), (string)ui.Attribute("loadImage"), "isVisible" }))
            {
                Assert.NotNull(typeof(MilaNixRibbon).GetMethod(callback));
            }
            foreach (XElement button in ui.Descendants().Where(e => e.Name.LocalName == "button"))
            {
                // Each button's image attribute is passed to LoadImage, which must return
                // something for every one of them.
                Assert.NotNull(_fixture.Ribbon.LoadImage((string)button.Attribute("image")));
            }
            // Exactly three elements use isVisible as their getVisible callback.
            Assert.Equal(3, ui.Descendants().Count(e => (string)e.Attribute("getVisible") == "isVisible"));
        }

        [Fact]
        public void SetupSavesTheConnectionAndReadsTheStaffSettings()
        {
            _fixture.Connect();

            Assert.True(ThisAddIn.bSetup);
            Assert.Equal(_fixture.Url, ConfigurationManager.AppSettings["URL"]);
            Assert.Equal(AddInFixture.IrisPassword, Utils.Unprotect(ConfigurationManager.AppSettings["irisPassword"]));
            // The raw config file is read as text to show that neither password appears there in
            // plain form.
            string saved = File.ReadAllText(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath);
            Assert.DoesNotContain(AddInFixture.IrisPassword, saved);
            Assert.DoesNotContain("alice-pw", saved);
            // The user name is stored as it was typed, while the stored password differs from the
            // typed one and only Unprotect gives it back.
            Assert.Equal("alice", new RegistryUtil().Read("username"));
            Assert.NotEqual("alice-pw", new RegistryUtil().Read("password"));
            Assert.Equal("alice-pw", Utils.Unprotect(new RegistryUtil().Read("password")));
            Assert.Equal("1", HdxAddInConfig.StaffGUID);
            Assert.Equal("1", HdxAddInConfig.StaffCalendarGUID);
            Assert.True(HdxAddInConfig.IsSuperUser);
            Assert.True(HdxAddInConfig.IsVersion191Later);
            Assert.Equal(new[] { "Correspondence", "Pleading" }, HdxAddInConfig.DocumentTypeNameList.Cast<string>());
            Assert.Equal(3, ThisAddIn.RelatedPartyTypeList.Count);

            // The next start reads the saved settings again.
            ThisAddIn.bSetup = false;
            // Both the flag and the in-memory URL are cleared, so CheckSetup cannot pass on values
            // left over from Connect.
            HdxAddInConfig.ServerURL = null;
            ThisAddIn.CheckSetup();
            Assert.True(ThisAddIn.bSetup);
        }

        [Fact]
        public void CloudAddressGivesTheFirmNameAndTheServer()
        {
            _fixture.Connect();
            // The default proxy applies to the whole process, so it is saved here and restored in
            // finally.
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // The server probe goes to a closed port on this machine, not to the cloud.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
            try
            {
                // Both addresses, with different paths and different letter case in the firm name,
                // must give the firm name in lower case and a server URL cut to scheme, host and
                // "/".
                foreach (string url in new[] { "https://www.milanix.net/?frm=Acme&lang=en", "https://www.milanix.net/index.html?frm=acme" })
                {
                    HdxAddInConfig setupForm = new HdxAddInConfig();
                    AddInFixture.Field<TextBox>(setupForm, "txtURI").Text = url;
                    AddInFixture.Field<TextBox>(setupForm, "txtUsername").Text = "alice";
                    AddInFixture.Field<TextBox>(setupForm, "txtPassword").Text = "alice-pw";
                    AddInFixture.Field<TextBox>(setupForm, "txtIRISPwd").Text = AddInFixture.IrisPassword;
                    Dialogs dialogs = new Dialogs().Run(() => AddInFixture.Call(setupForm, "btnSave_Click", null, EventArgs.Empty));

                    // Setup fails because the probe cannot reach a server, yet Domain and
                    // ServerURL are already set, so the address is parsed before any connection is
                    // tried.
                    Assert.Contains("Setup failed", Assert.Single(dialogs.Messages));
                    Assert.Equal("acme", HdxAddInConfig.Domain);
                    Assert.Equal("https://www.milanix.net/", HdxAddInConfig.ServerURL);
                }
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                // ServerURL and Domain are static, so they are reset for the later tests in the
                // collection.
                HdxAddInConfig.ServerURL = _fixture.Url;
                HdxAddInConfig.Domain = "";
            }
        }

        [Fact]
        public void WrongPasswordFailsAndTemplateAccessFollowsTheStaff()
        {
            _fixture.Connect();
            try
            {
                HdxAddInConfig.UserPassword = "wrong";
                // A wrong password makes the staff lookup return false instead of throwing.
                Assert.False(HdxAddInConfig.GetStaffGUID());

                // Logging in as a second staff record gives GUID "2" with no super-user rights,
                // and isVisible then returns false for the template buttons.
                HdxAddInConfig.UserName = "bob";
                HdxAddInConfig.UserPassword = "bob-pw";
                Assert.True(HdxAddInConfig.GetStaffGUID());
                Assert.Equal("2", HdxAddInConfig.StaffGUID);
                Assert.False(HdxAddInConfig.IsSuperUser);
                Assert.False(_fixture.Ribbon.isVisible(null));
            }
            finally
            {
                // Connect in finally restores the first user's settings even if an assertion
                // fails, and the check after it shows that visibility comes back.
                _fixture.Connect();
            }
            Assert.True(_fixture.Ribbon.isVisible(null));
        }
    }
}
