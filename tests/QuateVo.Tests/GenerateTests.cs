/*
 * Drives the ribbon Generate flow through the DocumentMerge form, reaching its private controls by
 * field name, and checks what the merge produces: the opened document's text and folder, the
 * add-in's active file list and the server's attachment table. Each test runs inside Dialogs, and
 * an empty Messages list is taken to mean that no error was shown. The Generate helper makes the
 * shared picks and then hands the form to the test's own steps. It closes the form in a finally
 * block, so a failing assertion does not leave the form open for the next test in the collection.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QuateVo.Tests
{
    [Collection("AddIn")]
    public class GenerateTests
    {
        private readonly AddInFixture _fixture;

        public GenerateTests(AddInFixture fixture)
        {
            _fixture = fixture;
            _fixture.Connect();
        }

        /// <summary>Ribbon Generate: type, template, matter search and pick, then what work does.</summary>
        private Dialogs Generate(Action<DocumentMerge> work)
        {
            return new Dialogs().Run(() =>
            {
                _fixture.Ribbon.btnGenerate_Click(null);
                // Last() takes the newest open DocumentMerge, which is the one this click has just
                // shown.
                DocumentMerge form = Application.OpenForms.OfType<DocumentMerge>().Last();
                try
                {
                    // The picks go in the order a user would make them: document type and template
                    // first, then a search for "2026" that must fill the matter list before the
                    // matter pick can find its entry.
                    AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cbDocTypeList"), "Correspondence");
                    AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cbTemplateList"), "Engagement Template.odt");
                    AddInFixture.Search(form, "2026");
                    AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cbMatterList"), "Smith v. Jones (2026-001)");
                    // work runs after the matter is picked, so each test's own picks and its
                    // Generate call act on a form already bound to that matter.
                    work(form);
                }
                finally
                {
                    AddInFixture.Close(form);
                }
            });
        }

        [Fact]
        public void MergeOpensADocumentHoldingTheMattersAndContactsValues()
        {
            Dialogs dialogs = Generate(form =>
            {
                AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cmbContactList"), "Mary Jones (Opposing Counsel)");
                AddInFixture.Call(form, "btnGenerate_Click", null, EventArgs.Empty);
            });

            Assert.Empty(dialogs.Messages);
            string text = _fixture.App.ActiveDocument.Text;
            Assert.Contains("Smith v. Jones", text);
            Assert.Contains("Mary", text);
            // No "<<" left in the text means that every merge token in the template was replaced.
            Assert.DoesNotContain("<<", text);
            // The merged file is written under the fixture's download directory before the host
            // opens it.
            Assert.StartsWith(_fixture.DownloadDir, _fixture.App.ActiveDocument.FullName);
            // The newest entry in the active file list is the generated file; its server name must
            // match both the open document's name and the file name in the attachment row found by
            // its GUID.
            HdxFile generated = ThisAddIn.GetActiveHdxFileList.Cast<HdxFile>().Last();
            Assert.Equal(_fixture.App.ActiveDocument.Name, generated.HdxFilename);
            Assert.Equal(generated.HdxFilename, _fixture.Query("esq.AttachmentTable", "esq.attachment.guid=" + generated.AttachmentGUID).Single()["esq.attachment.file_name"]);
        }

        [Fact]
        public void PickingBothAFormAndAContractWarnsAndGeneratesNothing()
        {
            // The count is taken before the run, so the later equality shows that the warning path
            // added nothing to the active file list.
            int files = ThisAddIn.GetActiveHdxFileList.Count;
            Dialogs dialogs = Generate(form =>
            {
                AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cmbFormList"), "Intake Form");
                AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cmbContractList"), "SA-100");
                AddInFixture.Call(form, "btnGenerate_Click", null, EventArgs.Empty);
            });

            Assert.Contains("either a Form or a Contract", Assert.Single(dialogs.Messages));
            Assert.Equal(files, ThisAddIn.GetActiveHdxFileList.Count);
        }

        [Fact]
        public void TypingAnotherMattersNameDropsTheContactAndPartyTypePickedForTheFirst()
        {
            Dialogs dialogs = Generate(form =>
            {
                AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cmbPartyTypes"), "Opposing Counsel");
                AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cmbContactList"), "Mary Jones (Opposing Counsel)");
                // Searching with the other matter's full name replaces the picked matter, and the
                // contact list is rebuilt for it, so the party type and contact picked earlier no
                // longer apply.
                AddInFixture.Search(form, "Estate of Brown (2026-002)");
                // Robert Brown is linked to the estate twice, as client and as beneficiary.
                Assert.StartsWith("Robert Brown (", Assert.Single(AddInFixture.Field<ComboBox>(form, "cmbContactList").Items.Cast<object>()).ToString());
                AddInFixture.Call(form, "btnGenerate_Click", null, EventArgs.Empty);
            });

            Assert.Empty(dialogs.Messages);
            // Both the salutation and the subject must come from the second matter and its
            // contact, not from the first picks.
            Assert.Contains("Dear Robert Brown,", _fixture.App.ActiveDocument.Text);
            Assert.Contains("Re: Estate of Brown (2026-002)", _fixture.App.ActiveDocument.Text);
        }

        [Fact]
        public void WithoutADocumentTypeListEveryTemplateIsOffered()
        {
            // DocumentTypeList is static and shared by the whole collection, so it is saved here
            // and put back in finally even if an assertion fails.
            SortedList types = HdxAddInConfig.DocumentTypeList;
            HdxAddInConfig.DocumentTypeList = null;
            try
            {
                Dialogs dialogs = new Dialogs().Run(() =>
                {
                    _fixture.Ribbon.btnGenerate_Click(null);
                    DocumentMerge form = Application.OpenForms.OfType<DocumentMerge>().Last();
                    string[] templates = AddInFixture.Field<ComboBox>(form, "cbTemplateList").Items.Cast<object>().Select(t => t.ToString()).ToArray();
                    // The form is closed before the assertions so that a failed check does not
                    // leave it open.
                    AddInFixture.Close(form);
                    Assert.Contains("Engagement Template.odt", templates);
                    Assert.Contains("Pleading Template.odt", templates);
                });
                Assert.Empty(dialogs.Messages);
            }
            finally
            {
                HdxAddInConfig.DocumentTypeList = types;
            }
        }

        [Fact]
        public void GeneratedNameWithoutAnExtensionIsFetchedAsOdt()
        {
            HdxFile file = new HdxFile();
            file.Filename = "Memo";
            // An older server's name: no extension field, and a display name with no dot.
            file.HdxFilename = "20260301090000000~Memo~Memo~alice";

            // OpenGeneratedFile is called directly on a new DocumentMerge, without the ribbon
            // flow; the expected request name is the stored name followed by "~.odt", so a name
            // without an extension defaults to odt.
            Dialogs dialogs = new Dialogs().Run(() => AddInFixture.Call(new DocumentMerge(), "OpenGeneratedFile", file));

            // The server has no such file, so the download fails and names the file it asked for.
            Assert.Contains("20260301090000000~Memo~Memo~alice~.odt", dialogs.Messages.First());
        }
    }
}
