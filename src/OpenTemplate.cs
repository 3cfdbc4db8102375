/*
 * Lets the user pick one template from ThisAddIn.TemplateList, which maps each template guid to
 * its name. Load calls Utils.GetTemplateList and then fills the list box with name/guid pairs
 * sorted by name. Open, or a double-click, builds an HdxFile flagged as a template and takes its
 * document type guid from ThisAddIn.TemplateTypeList under the same guid. It then stores that file
 * in SelectedFile and closes the form with DialogResult.OK.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace QuateVo
{
    /// <summary>
    /// Lists the server's document templates by name; Open hands the picked one back in
    /// SelectedFile (null when cancelled).
    /// </summary>
    public partial class OpenTemplate : Form
    {
        private HdxFile _selectedFile;

        public HdxFile SelectedFile
        {
            get { return _selectedFile; }
            set { _selectedFile = value; }
        }

        public OpenTemplate()
        {
            InitializeComponent();
        }

        private void OpenTemplate_Load(object sender, EventArgs e)
        {
            try
            {
                Utils.GetTemplateList();
                PopulateTemplateList();
            }
            catch (Exception exp)
            {
                MessageBox.Show("Error: " + exp.Message);
                Utils.SendErrorEmail("Exception caught in Open template:", exp);
            }
        }

        /// <summary>
        /// One NameValuePair (template name, template guid) per template; the list is sorted by
        /// name.
        /// </summary>
        private void PopulateTemplateList()
        {
            lstTemplates.Items.Clear();

            // A null list leaves the box empty instead of failing.
            if (ThisAddIn.TemplateList == null)
            {
                return;
            }

            ArrayList templates = new ArrayList();
            foreach (string guid in ThisAddIn.TemplateList.Keys)
            {
                templates.Add(new NameValuePair((string)ThisAddIn.TemplateList[guid], guid));
            }
            // The comparison ignores case under the current culture. For example, "memo" and
            // "Memo" compare equal, and "letter" sorts before "Memo".
            templates.Sort(new NameComparer());

            foreach (NameValuePair template in templates)
            {
                lstTemplates.Items.Add(template);
            }
        }

        /// <summary>
        /// Orders NameValuePairs by Name.
        /// </summary>
        private class NameComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                return String.Compare(((NameValuePair)x).Name, ((NameValuePair)y).Name, StringComparison.CurrentCultureIgnoreCase);
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                NameValuePair template = (NameValuePair)lstTemplates.SelectedItem;
                // With nothing picked, the dialog stays open and the message is the only result.
                if (template == null)
                {
                    MessageBox.Show("Please select a template");
                    return;
                }

                HdxFile hdxFile = new HdxFile();
                hdxFile.IsTemplate = true;
                hdxFile.Filename = template.Name;
                hdxFile.HdxFilename = template.Name;
                // Hashtable returns null for a missing key, so a guid absent from TemplateTypeList
                // gives a null DocTypeGUID instead of an exception.
                hdxFile.DocTypeGUID = (string)ThisAddIn.TemplateTypeList[template.Value];
                hdxFile.StaffGuid = HdxAddInConfig.StaffGUID;
                SelectedFile = hdxFile;

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception exp)
            {
                MessageBox.Show("Error: " + exp.Message);
                Utils.SendErrorEmail("Exception caught in Open template:", exp);
            }
        }

        private void lstTemplates_DoubleClick(object sender, EventArgs e)
        {
            // Shares the Open path, including its no-selection message.
            btnOpen_Click(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // This also runs on Esc, because btnCancel is the form's CancelButton.
            SelectedFile = null;
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
