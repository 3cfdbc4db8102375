using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Net.Configuration;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace QuateVo
{
    public class Utils
    {
        /// <summary>
        /// Fills ThisAddIn.MatterList (label -> guid): every matter for null, else the matters whose
        /// name or number holds the text, which the server binds as a parameter.
        /// </summary>
        public static void GetMatterList(string searchText)
        {
            HdxDataBus2 databus = new HdxDataBus2();
            databus.ServiceName = "esq.MatterTable";
            databus.CallbackMethod = new HdxDataBus2.ResponseHandler(processMatterListResp);
            string where = "where=esq.matter.guid > 0";
            if (searchText != null)
            {
                where = "where=(esq.matter.name like @search or esq.matter.matter_number like @search)";
                databus.Parameters["search"] = "%" + searchText + "%";
            }
            databus.SendQuery(databus.ServiceName, "R", where + " order by esq.matter.name", "", databus.CallbackMethod, false, 200);
        }

        private static void processMatterListResp(HdxDataBus2 databus)
        {
            if (databus.ErrorMsg != null)
            {
                MessageBox.Show(databus.ErrorMsg);
                return;
            }
            Hashtable matterList = new Hashtable();
            foreach (Hashtable rec in databus.HdxRecordSet)
            {
                string label = (string)rec["esq.matter.name"] + " (" + (string)rec["esq.matter.matter_number"] + ")";
                if (!matterList.ContainsKey(label))
                {
                    matterList.Add(label, (string)rec["esq.matter.guid"]);
                }
            }
            ThisAddIn.MatterList = matterList;
        }

        /// <summary>
        /// Fills ThisAddIn.TemplateList (guid -> name) and ThisAddIn.TemplateTypeList (guid -> document
        /// type guid, "" when the template has none).
        /// </summary>
        public static void GetTemplateList()
        {
            HdxDataBus2 databus = new HdxDataBus2();
            databus.ServiceName = "esq.DocTemplateTable";
            databus.CallbackMethod = new HdxDataBus2.ResponseHandler(processTemplateListResp);
            databus.SendQuery(databus.ServiceName, "R", "where=esq.doc_template.guid > 0 order by esq.doc_template.name", "", databus.CallbackMethod, false, 500);
        }

        private static void processTemplateListResp(HdxDataBus2 databus)
        {
            if (databus.ErrorMsg != null)
            {
                MessageBox.Show(databus.ErrorMsg);
                return;
            }
            ThisAddIn.TemplateList = new Hashtable();
            ThisAddIn.TemplateTypeList = new Hashtable();
            foreach (Hashtable rec in databus.HdxRecordSet)
            {
                string guid = (string)rec["esq.doc_template.guid"];
                ThisAddIn.TemplateList[guid] = (string)rec["esq.doc_template.name"];
                ThisAddIn.TemplateTypeList[guid] = (string)rec["esq.doc_template.record_type_guid"] ?? "";
            }
        }

        public static void GetMatterTypeList()
        {
            ThisAddIn.MatterTypeList = GetRecordTypeList("mat");
        }

        public static void GetRelatedPartyTypeList()
        {
            ThisAddIn.RelatedPartyTypeList = GetRecordTypeList("rct");
        }

        private static Hashtable _recordTypeList;

        /// <summary>
        /// The record types (guid -> name) linked to one table code.
        /// </summary>
        private static Hashtable GetRecordTypeList(string linkTable)
        {
            _recordTypeList = new Hashtable();
            HdxDataBus2 databus = new HdxDataBus2();
            databus.ServiceName = "esq.RecordTypeTable";
            databus.CallbackMethod = new HdxDataBus2.ResponseHandler(processRecordTypeListResp);
            databus.SendQuery(databus.ServiceName, "R", "where=esq.record_type.link_table='" + linkTable + "' order by esq.record_type.name", "", databus.CallbackMethod, false, 500);
            return _recordTypeList;
        }

        private static void processRecordTypeListResp(HdxDataBus2 databus)
        {
            if (databus.ErrorMsg != null)
            {
                return;
            }
            foreach (Hashtable rec in databus.HdxRecordSet)
            {
                _recordTypeList[(string)rec["esq.record_type.guid"]] = (string)rec["esq.record_type.name"];
            }
        }

        /// <summary>
        /// Email attachments are stored under a repository name whose stamp starts with "EML".
        /// </summary>
        public static bool IsEmailAttachment(string hdxFilename)
        {
            return hdxFilename != null && hdxFilename.StartsWith("EML");
        }

        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The server keeps times (dtg) as milliseconds since 1970 UTC.
        /// </summary>
        public static DateTime GetLocalDateTimeFromMilSeconds(long milSeconds)
        {
            return Epoch.AddMilliseconds(milSeconds).ToLocalTime();
        }

        public static string GetMilSecondsFromLocalDateTime(DateTime time)
        {
            return ((long)(time.ToUniversalTime() - Epoch).TotalMilliseconds).ToString();
        }

        /// <summary>
        /// Replaces the characters that a repository file name cannot hold ('~' separates its fields,
        /// the others break its URL or a quoted clause) with '_'; the extension stays.
        /// </summary>
        public static string ParseFilename(string filename)
        {
            return Regex.Replace(filename, "[~#%&+/\\\\:*?\"<>|']", "_");
        }

        /// <summary>
        /// A password as it is saved in the config file and the registry: encrypted for the current
        /// Windows user (DPAPI), in Base64.
        /// </summary>
        public static string Protect(string value)
        {
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// The password that Protect saved; a value saved before passwords were protected is returned
        /// as it is.
        /// </summary>
        public static string Unprotect(string value)
        {
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                return value;
            }
        }

        /// <summary>
        /// Mails the message and the exception to the support address with the SMTP settings in the
        /// add-in's config; a relative pickup folder is taken beside the program. Never throws.
        /// </summary>
        public static void SendErrorEmail(string message, Exception exp)
        {
            try
            {
                SmtpSection smtpSettings = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                MailMessage mail = new MailMessage(smtpSettings.From, ConfigurationManager.AppSettings["supportEmail"]);
                mail.Subject = "QuateVo error: " + message;
                mail.Body = message + "\r\n" + exp.GetType().FullName + ": " + exp.Message + "\r\n" + exp.StackTrace;

                SmtpClient smtpClient = new SmtpClient();
                smtpClient.DeliveryMethod = smtpSettings.DeliveryMethod;
                if (smtpSettings.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                {
                    smtpClient.PickupDirectoryLocation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, smtpSettings.SpecifiedPickupDirectory.PickupDirectoryLocation);
                    Directory.CreateDirectory(smtpClient.PickupDirectoryLocation);
                }
                smtpClient.Send(mail);
            }
            catch (Exception)
            {
            }
        }
    }
}
