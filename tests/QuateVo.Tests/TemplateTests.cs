/*
 * Integration tests drive the add-in's template save and open paths through its ribbon handlers,
 * answering each modal form by reaching into its private controls and click handlers. A shared
 * fixture connects the add-in before each test, and Dialogs collects the messages shown during a
 * run so each test can assert on them. Results are checked by reopening, listing or downloading
 * the saved template.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QuateVo.Tests
{
    [Collection("AddIn")]
    public class TemplateTests
    {
        private readonly AddInFixture _fixture;

        public TemplateTests(AddInFixture fixture)
        {
            _fixture = fixture;
            // xUnit builds a new instance for each test while the collection fixture is shared, so
            // Connect runs before every test.
            _fixture.Connect();
        }

        private void OpenTemplate(string name)
        {
            Dialogs dialogs = new Dialogs().On<OpenTemplate>(form =>
            {
                ListBox templates = AddInFixture.Field<ListBox>(form, "lstTemplates");
                // First throws if no listed item's text equals name, which fails the test before
                // the open click.
                templates.SelectedItem = templates.Items.Cast<object>().First(t => t.ToString() == name);
                AddInFixture.Call(form, "btnOpen_Click", null, EventArgs.Empty);
            });
            dialogs.Run(() => _fixture.Ribbon.btnOpenTemplate_Click(null));
            Assert.Empty(dialogs.Messages);
            Assert.Equal(name, _fixture.App.ActiveDocument.Name);
        }

        [Fact]
        public void TemplateSavedAfterEditingOpensAgainWithTheNewText()
        {
            OpenTemplate("Engagement Template.odt");
            _fixture.App.Selection.Start = _fixture.App.Selection.End = _fixture.App.ActiveDocument.Text.Length;
            _fixture.App.Selection.TypeText("\nP.S. <<mat.matter_number>>");

            Dialogs dialogs = new Dialogs().On<UploadTemplateFileSetting>(form => AddInFixture.Call(form, "btnSave_Click", null, EventArgs.Empty));
            dialogs.Run(() => _fixture.Ribbon.btnTemplateSave_Click(null));
            Assert.Empty(dialogs.Messages);

            // Clearing the text means the final assertion can only pass on text loaded by
            // reopening the saved template.
            _fixture.App.ActiveDocument.Text = "";
            OpenTemplate("Engagement Template.odt");
            Assert.EndsWith("\nP.S. <<mat.matter_number>>", _fixture.App.ActiveDocument.Text);
        }

        [Fact]
        public void NewDocumentSavedAsTemplateIsListedWithItsTypeAndDownloadsWithItsText()
        {
            _fixture.OpenLocal("Fee Letter.docx", "Fee letter for <<mat.name>>");

            Dialogs dialogs = new Dialogs().On<UploadTemplateFileSetting>(form =>
            {
                AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cbDocTypeList"), "Pleading");
                AddInFixture.Call(form, "btnSave_Click", null, EventArgs.Empty);
            });
            dialogs.Run(() => _fixture.Ribbon.btnTemplateSave_Click(null));

            // Saving a .docx as a template should show exactly one message, about ODT format, and
            // leave the active document renamed to .odt.
            Assert.Contains("ODT format", Assert.Single(dialogs.Messages));
            Assert.Equal("Fee Letter.odt", _fixture.App.ActiveDocument.Name);
            // The list is reloaded first so the static lookups include the upload just made.
            Utils.GetTemplateList();
            string guid = ThisAddIn.TemplateList.Keys.Cast<string>().Single(key => (string)ThisAddIn.TemplateList[key] == "Fee Letter.odt");
            Assert.Equal("2", ThisAddIn.TemplateTypeList[guid]);
            Assert.Equal("Fee letter for <<mat.name>>", _fixture.Download("doc_templates", "Fee Letter.odt"));
        }

        [Fact]
        public void DocumentWithoutMergeTokensAsksBeforeSavingAsATemplate()
        {
            _fixture.OpenLocal("Plain.odt", "No fields here.");

            // No form handler is registered, since the save is expected to stop at a warning
            // before any settings form opens.
            Dialogs dialogs = new Dialogs().Run(() => _fixture.Ribbon.btnTemplateSave_Click(null));

            Assert.Contains("doesn't look like a template", Assert.Single(dialogs.Messages));
            Utils.GetTemplateList();
            Assert.DoesNotContain("Plain.odt", ThisAddIn.TemplateList.Values.Cast<string>());
        }
    }
}
