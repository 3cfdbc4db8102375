/*
 * Shows a single matter's fields, fetched by its guid. On Load, GetMatterDetail sends a read query
 * for that guid that returns at most one row. SendQuery calls processMatterDetailResp before it
 * returns, so the list is filled during Load itself. Server errors and an empty result go to a
 * message box. Exceptions thrown while loading are also mailed through Utils.SendErrorEmail.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace QuateVo
{
    /// <summary>
    /// Shows one matter's row from the server as field / value pairs, read-only.
    /// </summary>
    public partial class MatterDetail : Form
    {
        private string _matterGuid;
        private string _matterLabel;

        public string MatterGuid
        {
            get { return _matterGuid; }
        }

        public string MatterLabel
        {
            get { return _matterLabel; }
        }

        public MatterDetail(string matterGuid, string matterLabel)
        {
            InitializeComponent();
            _matterGuid = matterGuid;
            _matterLabel = matterLabel;
            // Replaces the designer's title with the label passed in.
            this.Text = matterLabel;
        }

        private void MatterDetail_Load(object sender, EventArgs e)
        {
            try
            {
                GetMatterDetail();
            }
            catch (Exception exp)
            {
                MessageBox.Show("Error: " + exp.Message);
                Utils.SendErrorEmail("Exception caught in Matter Detail:", exp);
            }
        }

        private void GetMatterDetail()
        {
            lvMatterDetail.Items.Clear();

            HdxDataBus2 db = new HdxDataBus2();
            db.ServiceName = "esq.MatterTable";
            db.CallbackMethod = new HdxDataBus2.ResponseHandler(processMatterDetailResp);
            // The guid is appended directly to the where text. A maxRows of 1 limits the answer to
            // one row, which matches the callback reading only HdxRecordSet[0].
            db.SendQuery(db.ServiceName, "R", "where=esq.matter.guid=" + _matterGuid, "", db.CallbackMethod, false, 1);
        }

        /// <summary>
        /// Lists the fields of the first row by name, without the "esq.matter." prefix.
        /// </summary>
        private void processMatterDetailResp(HdxDataBus2 databus)
        {
            if (databus.ErrorMsg != null)
            {
                MessageBox.Show(databus.ErrorMsg);
                return;
            }

            if (databus.HdxRecordSet.Length == 0)
            {
                MessageBox.Show("Matter not found.");
                return;
            }

            Hashtable rec = databus.HdxRecordSet[0];
            // Hashtable key order is not defined, so the keys are copied and sorted by full key.
            // For example, esq.matter.name is placed by that full name and then listed as name.
            ArrayList keys = new ArrayList(rec.Keys);
            keys.Sort();

            foreach (string key in keys)
            {
                string field = key;
                if (field.StartsWith("esq.matter."))
                {
                    field = field.Substring("esq.matter.".Length);
                }
                ListViewItem item = new ListViewItem(field);
                item.SubItems.Add((string)rec[key] ?? "");
                lvMatterDetail.Items.Add(item);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
