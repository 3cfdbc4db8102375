/*
 * Drives the ribbon Open flow: handlers passed to Dialogs.On work the OpenFile form and the
 * MatterDetail form, and Run starts the ribbon click. OpenRevision is also used by SaveTests. It
 * searches, picks a matter and a letter, selects one revision row and opens it, then returns the
 * HdxFile that the form reports as selected. The tests check that the chosen revision is the
 * document that opens, that Matter Info shows the picked record, and that typing another matter's
 * name replaces the file list.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QuateVo.Tests
{
    [Collection("AddIn")]
    public class OpenFileTests
    {
        private readonly AddInFixture _fixture;

        public OpenFileTests(AddInFixture fixture)
        {
            _fixture = fixture;
            _fixture.Connect();
        }

        /// <summary>Ribbon Open: search, pick the matter and the letter, pick a revision row, Open.</summary>
        public static HdxFile OpenRevision(AddInFixture fixture, int row)
        {
            HdxFile picked = null;
            // picked is set inside the handler and read after Run returns, so it stays null if the
            // OpenFile form never appears.
            Dialogs dialogs = new Dialogs().On<OpenFile>(form =>
            {
                AddInFixture.Search(form, "smith");
                AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cbMatterList"), "Smith v. Jones (2026-001)");
                Assert.True(AddInFixture.Field<ComboBox>(form, "cmbContractList").Visible);
                // The Enter handler is called directly because the test never moves focus; it is
                // what fills cmbFileList for the picked matter.
                AddInFixture.Call(form, "cmbFileList_Enter", null, EventArgs.Empty);
                ComboBox files = AddInFixture.Field<ComboBox>(form, "cmbFileList");
                Assert.DoesNotContain("Settlement email.eml", files.Items.Cast<HdxFile>().Select(f => f.Filename));
                files.SelectedItem = files.Items.Cast<HdxFile>().Single(f => f.Filename == "Engagement Letter.docx");
                DataGridView grid = AddInFixture.Field<DataGridView>(form, "gridRevisionList");
                Assert.True(grid.Visible);
                // The selection is cleared first so that the requested row is the only one
                // selected when Open reads the grid.
                grid.ClearSelection();
                grid.Rows[row].Selected = true;
                HdxFile inRow = (HdxFile)grid.Rows[row].DataBoundItem;
                AddInFixture.Call(form, "btnOpen_Click", null, EventArgs.Empty);
                picked = form.SelectedFile;
                // Assert.Same requires the very object bound to the grid row, not merely an equal
                // one.
                Assert.Same(inRow, picked);
            });
            dialogs.Run(() => fixture.Ribbon.btnOpen_Click(null));
            Assert.Empty(dialogs.Messages);
            return picked;
        }

        [Fact]
        public void MatterInfoShowsThePickedMattersRecord()
        {
            string[] shown = null;
            Dialogs dialogs = new Dialogs()
                .On<OpenFile>(form =>
                {
                    AddInFixture.Search(form, "brown");
                    AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cbMatterList"), "Estate of Brown (2026-002)");
                    // The MatterDetail handler below checks the form that this call opens, and
                    // Cancel then closes OpenFile so that Run can return.
                    AddInFixture.Call(form, "btnMatterInfo_Click", null, EventArgs.Empty);
                    AddInFixture.Call(form, "btnCancel_Click", null, EventArgs.Empty);
                })
                .On<MatterDetail>(form =>
                {
                    Assert.Equal("Estate of Brown (2026-002)", form.Text);
                    // Each list row is flattened to "field=value" from its text and second column,
                    // so each assertion can match a single entry.
                    shown = AddInFixture.Field<ListView>(form, "lvMatterDetail").Items.Cast<ListViewItem>()
                        .Select(i => i.Text + "=" + i.SubItems[1].Text).ToArray();
                    form.Close();
                });
            dialogs.Run(() => _fixture.Ribbon.btnOpen_Click(null));

            Assert.Empty(dialogs.Messages);
            Assert.Contains("name=Estate of Brown", shown);
            Assert.Contains("matter_number=2026-002", shown);
        }

        [Fact]
        public void RevisionPickedInTheGridIsTheDocumentThatOpens()
        {
            HdxFile picked = OpenRevision(_fixture, 1);

            Assert.Equal(picked.HdxFilename, _fixture.App.ActiveDocument.Name);
            // The document's text must equal the content fetched from the repository under the
            // same server name.
            Assert.Equal(_fixture.Download("repository/files", picked.HdxFilename), _fixture.App.ActiveDocument.Text);
            Assert.Contains(picked, ThisAddIn.GetActiveHdxFileList.Cast<HdxFile>());
            // The revision in row 1 belongs to attachment chain "1", the same chain that SaveTests
            // later queries for its new revision.
            Assert.Equal("1", picked.RevisionAttachmentGuid);
        }

        [Fact]
        public void TypingAnotherMattersNameListsThatMattersFilesNotThePickedContracts()
        {
            string[] listed = null;
            Dialogs dialogs = new Dialogs().On<OpenFile>(form =>
            {
                AddInFixture.Search(form, "2026");
                AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cbMatterList"), "Smith v. Jones (2026-001)");
                AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cmbContractList"), "SA-100");
                // A contract is already picked for the first matter, yet searching for the second
                // matter must reset the file list to that matter's files.
                AddInFixture.Search(form, "Estate of Brown (2026-002)");
                // Enter has to be called again after the search, because the file list is filled
                // by this handler.
                AddInFixture.Call(form, "cmbFileList_Enter", null, EventArgs.Empty);
                listed = AddInFixture.Field<ComboBox>(form, "cmbFileList").Items.Cast<HdxFile>().Select(f => f.Filename).ToArray();
                AddInFixture.Call(form, "btnCancel_Click", null, EventArgs.Empty);
            });
            dialogs.Run(() => _fixture.Ribbon.btnOpen_Click(null));

            Assert.Empty(dialogs.Messages);
            Assert.Contains("Estate memo.docx", listed);
            Assert.DoesNotContain("Service agreement.docx", listed);
        }
    }
}
