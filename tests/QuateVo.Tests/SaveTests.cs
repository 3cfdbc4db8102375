/*
 * Covers the ribbon Save flow in three cases: a new revision of an opened file, a new local
 * document saved to a matter, and a document that still holds merge tokens and is refused. Each
 * test checks the server through the fixture's Query on the attachment and event tables, and uses
 * Download to compare stored content with the document open in the host.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QuateVo.Tests
{
    [Collection("AddIn")]
    public class SaveTests
    {
        private readonly AddInFixture _fixture;

        public SaveTests(AddInFixture fixture)
        {
            _fixture = fixture;
            _fixture.Connect();
        }

        [Fact]
        public void SavingAnOpenedFileStoresARevisionWithTheEditedText()
        {
            HdxFile opened = OpenFileTests.OpenRevision(_fixture, 0);
            // Setting both Start and End to the text length puts the caret at the end, so TypeText
            // appends the words instead of replacing a selection.
            _fixture.App.Selection.Start = _fixture.App.Selection.End = _fixture.App.ActiveDocument.Text.Length;
            _fixture.App.Selection.TypeText(" Edited in Word.");

            // The upload form's handler only presses Save and leaves every field as the form
            // filled it for the opened file.
            Dialogs dialogs = new Dialogs().On<UploadFileSetting>(form => AddInFixture.Call(form, "btnSave_Click", null, EventArgs.Empty));
            dialogs.Run(() => _fixture.Ribbon.btnSave_Click(null));

            Assert.Empty(dialogs.Messages);
            // With guid in descending order, row [0] is the newest attachment in revision chain 1,
            // which is the revision this save just stored.
            Hashtable newest = _fixture.Query("esq.AttachmentTable", "esq.attachment.revision_attachment_guid=1 order by esq.attachment.guid desc")[0];
            Assert.Equal(_fixture.App.ActiveDocument.Text, _fixture.Download("repository/files", (string)newest["esq.attachment.file_name"]));
            Assert.EndsWith(" Edited in Word.", _fixture.App.ActiveDocument.Text);
            // The stored index name stays that of the opened letter, even though a new revision
            // row was added.
            Assert.Equal("Engagement Letter.docx", newest["esq.attachment.file_index_name"]);

            // The save also logs an event named after the edited file; the last such event must
            // carry staff calendar "1" and link "1".
            Hashtable[] events = _fixture.Query("esq.EventTable", "esq.event.subject='Edited Engagement Letter.docx'");
            Assert.Equal("1", events.Last()["esq.event.staff_calendar_guid"]);
            Assert.Equal("1", events.Last()["esq.event.link_guid"]);
        }

        [Fact]
        public void NewLocalDocumentIsSavedUnderItsCleanNameToThePickedMatter()
        {
            // The "#" in the name becomes "_" on save, as the expected "Memo _1.docx" shows, both
            // for the open document and for the stored index name.
            _fixture.OpenLocal("Memo #1.docx", "A memo about the estate.");

            Dialogs dialogs = new Dialogs().On<UploadFileSetting>(form =>
            {
                Assert.True(form.IsNewFile);
                AddInFixture.Search(form, "brown");
                AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cbMatterList"), "Estate of Brown (2026-002)");
                // The description holds an apostrophe, a semicolon and a percent sign, and the
                // later assertion shows they are stored unchanged.
                AddInFixture.Field<TextBox>(form, "txtDescription").Text = "Brown's memo; 100% done";
                AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cbDocTypeList"), "Correspondence");
                AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cbDocSubTypeList"), "Memo");
                AddInFixture.Call(form, "btnSave_Click", null, EventArgs.Empty);
            });
            dialogs.Run(() => _fixture.Ribbon.btnSave_Click(null));

            Assert.Empty(dialogs.Messages);
            Assert.Equal("Memo _1.docx", _fixture.App.ActiveDocument.Name);
            Hashtable saved = _fixture.Query("esq.AttachmentTable", "esq.attachment.link_guid=2 and esq.attachment.file_index_name='Memo _1.docx'").Single();
            Assert.Equal("Brown's memo; 100% done", saved["esq.attachment.description"]);
            Assert.Equal("2", saved["esq.attachment.record_subtype_guid"]);
            Assert.Equal("A memo about the estate.", _fixture.Download("repository/files", (string)saved["esq.attachment.file_name"]));
        }

        [Fact]
        public void DocumentHoldingMergeTokensAsksBeforeSavingAsAMatterDocument()
        {
            _fixture.OpenLocal("Draft.docx", "Dear <<con.first_name>>,");

            // No form handler is registered, so only the warning is expected; the empty query
            // afterwards shows nothing reached the attachment table.
            Dialogs dialogs = new Dialogs().Run(() => _fixture.Ribbon.btnSave_Click(null));

            Assert.Contains("looks like a template", Assert.Single(dialogs.Messages));
            Assert.Empty(_fixture.Query("esq.AttachmentTable", "esq.attachment.file_index_name='Draft.docx'"));
        }
    }
}
