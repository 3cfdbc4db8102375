/*
 * Drives the DocumentTemplate form, opened by the ribbon Manage button, on a local template
 * document, and checks the tokens it writes into the text. WithTemplateFields opens the given
 * text, sets the selection and works the form. It closes the form in finally, requires no messages
 * and returns the document text. Insert picks a category and a field and then presses Insert. The
 * tests cover a plain field at the caret, field lists that follow server-supplied role and
 * contract-type lists, and a conditional block placed around a selection.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QuateVo.Tests
{
    [Collection("AddIn")]
    public class TemplateFieldsTests
    {
        private readonly AddInFixture _fixture;

        public TemplateFieldsTests(AddInFixture fixture)
        {
            _fixture = fixture;
            _fixture.Connect();
        }

        /// <summary>Opens a template document with the caret (or selection) given, runs ribbon Template
        /// Fields and works the form; returns the document's text.</summary>
        private string WithTemplateFields(string text, int start, int end, Action<DocumentTemplate> work)
        {
            _fixture.OpenLocal("Fields.odt", text);
            _fixture.App.Selection.Start = start;
            _fixture.App.Selection.End = end;
            Dialogs dialogs = new Dialogs().Run(() =>
            {
                _fixture.Ribbon.btnManage_Click(null);
                DocumentTemplate form = Application.OpenForms.OfType<DocumentTemplate>().Last();
                try
                {
                    work(form);
                }
                finally
                {
                    AddInFixture.Close(form);
                }
            });
            Assert.Empty(dialogs.Messages);
            return _fixture.App.ActiveDocument.Text;
        }

        private static void Insert(DocumentTemplate form, string category, string field)
        {
            // The category is picked first because lstFields is refilled for each category; the
            // field is then found by its display text.
            AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cbTableList"), category);
            ListBox fields = AddInFixture.Field<ListBox>(form, "lstFields");
            fields.SelectedItem = fields.Items.Cast<object>().First(f => f.ToString() == field);
            AddInFixture.Call(form, "btnInsert_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void InsertingAMatterFieldTypesItsTokenAtTheCaret()
        {
            // The caret at 4 sits just after "Re: "; the token is typed there followed by a space,
            // which gives "Re: <<mat.name>> ".
            string text = WithTemplateFields("Re: ", 4, 4, form => Insert(form, "Matter", "name"));

            Assert.Equal("Re: <<mat.name>> ", text);
        }

        [Fact]
        public void RelationshipAndContractTypeListsComeFromTheServer()
        {
            WithTemplateFields("", 0, 0, form =>
            {
                AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cbTableList"), "Contact");
                ComboBox roles = AddInFixture.Field<ComboBox>(form, "cbRoles");
                // Skip(1) passes over the list's first entry, so only the three roles from the
                // server are compared, in order.
                Assert.Equal(new[] { "Client", "Opposing Counsel", "Beneficiary" }, roles.Items.Cast<object>().Skip(1).Select(r => r.ToString()));
                AddInFixture.Pick(roles, "Client");
                // After Client is picked, the field list offers contact tokens with the con_5
                // prefix.
                Assert.Contains("<<con_5.first_name>>", AddInFixture.Field<ListBox>(form, "lstFields").Items.Cast<NameValuePair>().Select(f => f.Value));

                AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cbTableList"), "Contract");
                // The type list binds with its blank entry picked, which keeps the contract's own fields.
                Assert.Contains("<<crt.contract_number>>", AddInFixture.Field<ListBox>(form, "lstFields").Items.Cast<NameValuePair>().Select(f => f.Value));
                ComboBox contractTypes = AddInFixture.Field<ComboBox>(form, "cbContractType");
                // Picking a contract type adds that type's own fields, which use the ctd prefix.
                AddInFixture.Pick(contractTypes, "Service Agreement");
                Assert.Contains("<<ctd.term_months>>", AddInFixture.Field<ListBox>(form, "lstFields").Items.Cast<NameValuePair>().Select(f => f.Value));
            });
        }

        [Fact]
        public void ConditionalStatementReplacesTheSelectionWithABlock()
        {
            // Start 2 and end 5 select "[x]" in "A [x] B"; the block replaces those three
            // characters and leaves "A " and " B" around it.
            string text = WithTemplateFields("A [x] B", 2, 5, form =>
            {
                // The checkbox, operator and value are set before Insert, which builds both the
                // start and the end markers from them.
                AddInFixture.Field<CheckBox>(form, "cbCondition").Checked = true;
                AddInFixture.Pick(AddInFixture.Field<ComboBox>(form, "cmConditions"), "!=");
                AddInFixture.Field<TextBox>(form, "txtConditionValue").Text = "Closed";
                Insert(form, "Matter", "status");
            });

            // The lines of the block are separated by Environment.NewLine, so the expected text is
            // built with it rather than with a fixed line ending.
            string nl = Environment.NewLine;
            Assert.Equal("A <<cs_{mat.status!=Closed}>>" + nl + "Please add your conditional text here ..." + nl + "<<es_{mat.status!=Closed}>> B", text);
        }
    }
}
