/*
 * Collects a server address, firm or domain name, login and two passwords, checks them against the
 * server, then saves them to the application config and the registry. All results live in static
 * fields behind static properties, so they outlive the form and other code reads them from there.
 * On save, btnSave_Click parses hosted addresses and calls GetStaffGUID. GetStaffGUID runs
 * ValidateSettings, then CheckServerVersion, the staff lookup, GetStaffCalendarGUID,
 * CheckSuperUser and GetSystemDocumentType, in that order. Each query goes through
 * HdxDataBus2.SendQuery, and its callback writes a static field that the next step reads. On load
 * the form fills its fields from the config, then from the registry.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.Security.Policy;
using System.Net;
using System.Text.RegularExpressions;
using System.Configuration;
using System.Reflection;

namespace QuateVo
{
    public partial class HdxAddInConfig : System.Windows.Forms.Form
    {
        /// <summary>
        /// Connection settings shared by the whole add-in. ValidateSettings loads them from the
        /// config only when _serverURL is null or empty, so values set by btnSave_Click or through
        /// the properties take precedence.
        /// </summary>
        private static string _serverURL;
        private static string _domain;
        private static string _irisPassword;
        private static string _userName;
        private static string _userPassword;
        /// <summary>
        /// Filled by getStaffId only when the staff query returns exactly one row. Otherwise it
        /// keeps its earlier value, which is null before any successful lookup, and btnSave_Click
        /// treats null as a failed setup.
        /// </summary>
        private static string _staffGUID;
        private static string _staffCalendarGUID;
        /// <summary>
        /// Start as not super user with template access; checkSuperuser and getStaffId overwrite
        /// them only when their queries succeed.
        /// </summary>
        private static bool _isSuperUser = false;
        private static bool _hasTemplateAccess = true;

         /// <summary>
         /// Replaced as a whole by the response handlers for document types and subtypes. Each
         /// SortedList maps a guid to a name, and each ArrayList holds the names in the order the
         /// server returned them.
         /// </summary>
         static private SortedList _documentTypeList = null;
        static private SortedList _documentSubTypeList = null;
        static private ArrayList _documentTypeNameList = null;
        static private ArrayList _documentSubTypeNameList = null;

        /// <summary>
        /// Set only by the Cancel button. Nothing in this class resets it.
        /// </summary>
        static private bool _setupCancelled = false;
        /// <summary>
        /// Cleared by btnSave_Click before validation, set true by CheckServerVersion, and set
        /// false by getCheckServerVersionResp when the server returns no rows.
        /// </summary>
        static private bool _validVersion = true; 

        /// <summary>
        /// Set from the first row of the server version query through IsVersion191OrLater.
        /// </summary>
        static private bool _isVersion191Later = false;
        public static string ServerURL
        {
            get
            {
                return (_serverURL);
            }
            set
            {
                _serverURL = value;
            }
        }

        public static bool IsVersion191Later
        {
            get
            {
                return (_isVersion191Later);
            }
            set
            {
                _isVersion191Later = value;
            }
        }
        
        public static string Domain
        {
            get
            {
                return (_domain);
            }
            set
            {
                _domain = value;
            }
        }
        
        public static string IrisPassword
        {
            get
            {
                return (_irisPassword);
            }
            set
            {
                _irisPassword = value;
            }
        }


        public static string UserName
        {
            get
            {
                return (_userName);
            }
            set
            {
                _userName = value;
            }
        }


        public static string UserPassword
        {
            get
            {
                return (_userPassword);
            }
            set
            {
                _userPassword = value;
            }
        }

        public static string StaffGUID
        {
            get
            {
                return (_staffGUID);
            }
            set
            {
                _staffGUID = value;
            }
        }

        public static string StaffCalendarGUID
        {
            get
            {
                return (_staffCalendarGUID);
            }
            set
            {
                _staffCalendarGUID = value;
            }
        }
        
        public static bool IsSuperUser
        {
            get
            {
                return (_isSuperUser);
            }
            set
            {
                _isSuperUser = value;
            }
        }

        public static bool HasTemplateAccess
        {
            get
            {
                return (_hasTemplateAccess);
            }
            set
            {
                _hasTemplateAccess = value;
            }
        }


        public static SortedList DocumentTypeList
        {
            get
            {
                return (_documentTypeList);
            }
            set
            {
                _documentTypeList = value;
            }
        }

        public static ArrayList DocumentTypeNameList
        {
            get
            {
                return (_documentTypeNameList);
            }
            set
            {
                _documentTypeNameList = value;
            }
        }

        public static SortedList DocumentSubTypeList
        {
            get
            {
                return (_documentSubTypeList);
            }
            set
            {
                _documentSubTypeList = value;
            }
        }

        public static ArrayList DocumentSubTypeNameList
        {
            get
            {
                return (_documentSubTypeNameList);
            }
            set
            {
                _documentSubTypeNameList = value;
            }
        }

        public static bool SetupCancelled
        {
            get
            {
                return (_setupCancelled);
            }
            set
            {
                _setupCancelled = value;
            }
        }

        public HdxAddInConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps only the digits of the version, then compares a three-digit number with 191. With
        /// three or more digits the first three are kept, so "1.9.1" gives 191 and true, and
        /// "1.8.5" gives 185 and false. With fewer digits a single "0" is appended, so "2.0"
        /// becomes "200" and yields true. A string with no digits becomes "0" and yields false.
        /// </summary>
        private static bool IsVersion191OrLater(string version)
        {

            string v = Regex.Replace(version, "[^0-9]", "");
            if (v.Length >= 3)
                v = v.Substring(0, 3);
            else
                v = v + "0";
            if (Convert.ToInt32(v) >= 191)
                return (true);
            else
                return (false);
        }

        /// <summary>
        /// Doubles every single quote so a name can sit inside a quoted literal in a where clause;
        /// O'Neil becomes O''Neil. A null value is returned unchanged.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            if (value == null)
                return (value);
            return (value.Replace("'", "''"));
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // A .net hosted address needs a firm name unless it already carries one in a frm=
            // parameter. When it is missing, the domain box is shown and saving stops.
            if ((this.txtURI.Text.ToLower().Contains("milanix.net")) && !(this.txtURI.Text.ToLower().Contains("milanix.net/?frm=")) && !(this.txtURI.Text.ToLower().Contains("milanix.net/index.html?frm=")) && (this.txtDomain.Text.Trim().Length <= 0))
            {
                MessageBox.Show("You must provide firm name.  Firm name is required for you to access MilaNix 2.0 in the cloud.");
                txtDomain.Visible = true;
                lblDomain.Visible = true;
                return;
            }
            else if ((this.txtURI.Text.ToLower().Contains("milanix.com")) && !(this.txtURI.Text.ToLower().EndsWith("esq")) && !(this.txtURI.Text.ToLower().EndsWith("esq/")) && (this.txtDomain.Text.Trim().Length <= 0))
            {
                MessageBox.Show("You must provide domain.  Domain is required for you to access MilaNix in the cloud.");
                return;
            }
            _serverURL = this.txtURI.Text.Trim();
            _domain = this.txtDomain.Text.Trim();
            // Pulls the firm name out of the frm= parameter and cuts the URL back to the host.
            // Both results come from the lowercased string, so they are lowercase.
            if ((_serverURL.ToLower().Contains("milanix.net/?frm=")) || (_serverURL.ToLower().Contains("milanix.net/index.html?frm=")))
            {
                int iPos = _serverURL.ToLower().IndexOf("milanix.net/?frm=");
                if (iPos < 0)
                {
                    iPos = _serverURL.ToLower().IndexOf("milanix.net/index.html?frm=");
                    // 27 is the length of the marker milanix.net/index.html?frm=, so the firm name
                    // starts right after it. It runs to the next & or to the end of the string.
                    int endPos = _serverURL.ToLower().IndexOf("&", iPos + 27);
                    if (endPos < 0)
                        endPos = _serverURL.Length;
                    _domain = _serverURL.ToLower().Substring(iPos + 27, endPos - iPos - 27);
                    // iPos + 12 keeps the host and its trailing slash. For a URL ending in
                    // "/index.html?frm=abc&x=1", the domain becomes "abc" and the URL ends at the
                    // slash before index.html.
                    _serverURL = _serverURL.ToLower().Substring(0, iPos + 12);
                }
                else
                {
                    // Same as the branch above, with the 17-character marker milanix.net/?frm=.
                    // For "...net/?frm=abc", endPos falls back to the string length and the domain
                    // becomes "abc".
                    int endPos = _serverURL.ToLower().IndexOf("&", iPos + 17);
                    if (endPos < 0)
                        endPos = _serverURL.Length;
                    _domain = _serverURL.ToLower().Substring(iPos + 17, endPos - iPos - 17);
                    _serverURL = _serverURL.ToLower().Substring(0, iPos + 12);
                }
            }
            _irisPassword = this.txtIRISPwd.Text.Trim();
            _userName = this.txtUsername.Text.Trim();
            _userPassword = this.txtPassword.Text.Trim();
            string user = ConfigurationManager.AppSettings["username"];
            string pwd = ConfigurationManager.AppSettings["password"];
            string iris = ConfigurationManager.AppSettings["irisPassword"];
            
            // No changes.  Just exit.
            if ((ThisAddIn.bSetup) && (String.Compare(_serverURL, ConfigurationManager.AppSettings["URL"], true) == 0) &&
                (String.Compare(_domain, ConfigurationManager.AppSettings["domain"], true) == 0) &&
                 (String.Compare(_irisPassword, Utils.Unprotect(ConfigurationManager.AppSettings["irisPassword"]), false) == 0) &&
                (String.Compare(_userName, ConfigurationManager.AppSettings["username"], true) == 0) &&
                (String.Compare(_userPassword, Utils.Unprotect(ConfigurationManager.AppSettings["password"]), false) == 0))
            {
                Close();
                this.Dispose();
                return;
            }

            // Cleared before validation so that a version check that never gets set back to true
            // counts as invalid.
            _validVersion = false;
            // GetStaffGUID can return true without the staff query having filled StaffGUID, for
            // example when no staff profile matches. The null check keeps that case from being
            // saved.
            if (GetStaffGUID() && StaffGUID != null)
            {

                System.Configuration.Configuration connectionConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                // The indexer returns an existing key, so each of these settings must already be
                // present in the config file.
                connectionConfig.AppSettings.Settings["URL"].Value = _serverURL;

                connectionConfig.AppSettings.Settings["username"].Value = _userName;

                // Passwords are written through Utils.Protect. Load and ValidateSettings read them
                // back through Utils.Unprotect, so all three must stay in step.
                connectionConfig.AppSettings.Settings["password"].Value = Utils.Protect(_userPassword);

                connectionConfig.AppSettings.Settings["irisPassword"].Value = Utils.Protect(_irisPassword);

                connectionConfig.AppSettings.Settings["domain"].Value = _domain;

                connectionConfig.Save(ConfigurationSaveMode.Modified);

                // Without the refresh, later ConfigurationManager.AppSettings reads, such as the
                // no-change check on the next save, would still return the old cached values.
                ConfigurationManager.RefreshSection("appSettings");
                
                ThisAddIn.bSetup = true;

               

                // Also copies the settings to the registry under the keys HdxAddInConfig_Load
                // falls back to. A registry failure is reported through Utils.SendErrorEmail and
                // does not undo the saved config.
                try
                {
                    RegistryUtil reg = new RegistryUtil();
                    reg.Write("url", _serverURL);
                    reg.Write("domain", _domain);
                    reg.Write("username", _userName);
                    reg.Write("password", Utils.Protect(_userPassword));
                    reg.Write("iris_password", Utils.Protect(_irisPassword));
                }
                   catch (Exception exp)
                 { Utils.SendErrorEmail("Exception caught in RegistryUtil:", exp); }


                btnCancel.Visible = false;
                btnSave.Visible = false;
                this.lblComplete.Text = "Connection is successful. Setup is completed.";
                lblComplete.Visible = true;
                // Refresh paints the completion message before the two-second Sleep blocks the UI
                // thread. The form then closes itself.
                this.Refresh();
                System.Threading.Thread.Sleep(2000);
                Close();
                this.Dispose();
            }
            else
            {
                // Reached when validation, the version check or the staff lookup fails.
                MessageBox.Show("Setup failed: please make sure you have MilaNix 2.0 or above and you entered correct server URL, username and password.");

            }
        }

        /// <summary>
        /// Result of the last credential check. It is written by processUserInfo or cleared by
        /// ValidateSettings, and every later query step reads it before sending anything.
        /// </summary>
        static private bool bValidate = false;
        
       
      
        /// <summary>
        /// For a .net hosted address with a domain, tries numbered hosts app1 to app5 and takes the
        /// first one that serves the domain's favicon.png. The URL is then rewritten to that host's
        /// /esq path for the domain. Exceptions from GetResponse, including the WebException raised
        /// for error statuses, are swallowed and the next host is tried.
        /// </summary>
        private static void ValidateSettings()
        {
            
            if (String.IsNullOrEmpty(_serverURL))
            {
                _serverURL = ConfigurationManager.AppSettings["URL"];
                _domain = ConfigurationManager.AppSettings["domain"];
                _irisPassword = Utils.Unprotect(ConfigurationManager.AppSettings["irisPassword"]);
                _userName = ConfigurationManager.AppSettings["username"];
                _userPassword = Utils.Unprotect(ConfigurationManager.AppSettings["password"]);
            }

            HdxConnectionParams.HdxSiteID = "SITE_ID_PLACEHOLDER";
            HdxConnectionParams.HdxMobileId = "MOBILE_ID_PLACEHOLDER";
            HdxConnectionParams.HdxProfileId = _userName;
            HdxConnectionParams.HdxSessionId = "";
            
            bool bFound = false;
            if ((_serverURL.ToLower().Contains("milanix.net")) && (_domain != null) && (_domain.Length > 0))
            {
                // An address that already contains "app" is taken as resolved and is not probed.
                if (!(_serverURL.ToLower().Contains("app")))
                {
                    for (int iNum = 1; iNum <= 5; iNum++)
                    {
                        try
                        {
                            HttpWebRequest Req = (HttpWebRequest)System.Net.WebRequest.Create("https://app" + iNum.ToString() + ".milanix.net/" + _domain.ToLower() + "/favicon.png");
                            HttpWebResponse Res = (HttpWebResponse)Req.GetResponse();
                            HttpStatusCode status = Res.StatusCode;
                            Res.Close();
                            if (status == HttpStatusCode.OK)
                            {
                                bFound = true;
                                _serverURL = "https://app" + iNum.ToString() + ".milanix.net/" + _domain.ToLower() + "/esq"; 
                                break;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                    bFound = true;
            }

            // A hosted address that matched none of the five hosts fails validation without
            // sending the login query.
            if ((_serverURL.ToLower().Contains("milanix.net")) && (_domain != null) && (_domain.Length > 0))
            {
                if (!bFound)
                {
                    bValidate = false;
                    return;
                }
            }
            HdxConnectionParams.HdxURL = _serverURL;
            HdxDataBus2 usrdbus = new HdxDataBus2();
            usrdbus.ServiceName = "hdx.USR";
            usrdbus.CallbackMethod = new HdxDataBus2.ResponseHandler(processUserInfo);
            // The login query sends the username and password as USR and PWD. GetStaffGUID reads
            // bValidate as soon as this method returns, so the result depends on processUserInfo
            // having run by then.
            usrdbus.SendQuery(usrdbus.ServiceName, "R", "USR=" + _userName + "&PWD=" + _userPassword, "", usrdbus.CallbackMethod, false, 1);    
            
        }

        private static void processUserInfo(HdxDataBus2 databus)
        {
            // Any error message from the login query counts as failed validation.
            bValidate = (databus.ErrorMsg == null);
        }
        /// <summary>
        /// Runs the validation chain and returns true once all the follow-up queries have been
        /// sent. It returns false if validation fails, the version is invalid, or an exception
        /// escapes. The staff query in the middle must come before CheckSuperUser, which puts
        /// StaffGUID into its where clause.
        /// </summary>
        public static bool  GetStaffGUID()
        {
            try
            {
                ValidateSettings();
                if (bValidate)
                {
                    CheckServerVersion();
                    if (!_validVersion)
                    {
                        MessageBox.Show("You must connect to MilaNix 2.0.", "Invalid Version", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return(false);
                    }

                    HdxDataBus2 staffdbus = new HdxDataBus2();
                    staffdbus.ServiceName = "esq.StaffTable";
                    staffdbus.CallbackMethod = new HdxDataBus2.ResponseHandler(getStaffId);
                    // Matches the username anywhere in profile_id with a LIKE pattern. Only an
                    // exact single-row result is used by getStaffId.
                    staffdbus.SendQuery(staffdbus.ServiceName, "R", "where=esq.staff.profile_id like '%" + EscapeSqlLiteral(_userName) + "%'", "", staffdbus.CallbackMethod, true, 1);
                   
                    GetStaffCalendarGUID();
                    CheckSuperUser();
                    GetSystemDocumentType();
                    Utils.GetRelatedPartyTypeList();
                    return (true);
                }
                else
                {
                    return (false);
                }
            }
            catch(Exception exp)
            {
                MessageBox.Show("Error :" + exp.Message + "\n Make sure you have entered correct username, password, and IRIS password");
                return (false);
            }

        }

        /// <summary>
        /// Ignores errors and any result that is not exactly one row, so StaffGUID and
        /// HasTemplateAccess then keep their earlier values.
        /// </summary>
        static private void getStaffId(HdxDataBus2 databus)
        {
           
            if (databus.ErrorMsg != null)
                     return;
            if (databus.HdxRecordSet.Length == 1)
            {
                System.Collections.Hashtable[] recordSet = databus.HdxRecordSet;
                StaffGUID = (string)recordSet[0]["esq.staff.guid"];
                string staffAccess = (string)recordSet[0]["esq.staff.access_areas"];
                // Template access is denied only when access_areas contains "wordtemplates:N". A
                // null or different value grants it; for example, "calendar:Y,wordtemplates:N"
                // gives false.
                HasTemplateAccess = !((staffAccess != null) && (staffAccess.IndexOf("wordtemplates:N") >= 0));
              
            }

        }

        /// <summary>
        /// Looks up the Work system calendar with staff_guid 0. Like the other query methods, it
        /// returns true when the query is sent and false when validation has not passed. Exceptions
        /// are shown to the user and also give false.
        /// </summary>
        public static bool  GetStaffCalendarGUID()
        {
           
            try
            {
                if (bValidate)
                {
                    HdxDataBus2 staffcalendardbus = new HdxDataBus2();
                    staffcalendardbus.ServiceName = "esq.StaffCalendarTable";
                    staffcalendardbus.CallbackMethod = new HdxDataBus2.ResponseHandler(getStaffCalendarId);
                    staffcalendardbus.SendQuery(staffcalendardbus.ServiceName, "R", "where=esq.staff_calendar.staff_guid=0 and esq.staff_calendar.staff_calendar_type='SYS' and esq.staff_calendar.name='Work'", "", staffcalendardbus.CallbackMethod, false, 1);
                    return (true);
                }
                else
                {
                   
                    return (false);
                }
            }
            catch (Exception exp)
            {
        
                MessageBox.Show("Error :" + exp.Message + "\n Make sure you have entered correct username, password, and IRIS password");
                return (false);
            }

        }

        /// <summary>
        /// Stores the calendar guid only for a single-row result; errors and other counts leave
        /// StaffCalendarGUID unchanged.
        /// </summary>
        static private void getStaffCalendarId(HdxDataBus2 databus)
        {
           
            if (databus.ErrorMsg != null)
                    return;
            if (databus.HdxRecordSet.Length == 1)
            {
                System.Collections.Hashtable[] recordSet = databus.HdxRecordSet;
                StaffCalendarGUID = (string)recordSet[0]["esq.staff_calendar.guid"];
            }

        }

        /// <summary>
        /// Asks whether the current staff member belongs to the group named Super User. StaffGUID
        /// is placed into the where clause unquoted.
        /// </summary>
        static private void CheckSuperUser()
        {
            try
            {
               

                if (bValidate)
                {
                    HdxDataBus2 checkgrpdbus = new HdxDataBus2();
                    checkgrpdbus.ServiceName = "esq.StaffGrpTable";
                    checkgrpdbus.CallbackMethod = new HdxDataBus2.ResponseHandler(checkSuperuser);
                    checkgrpdbus.SendQuery(checkgrpdbus.ServiceName, "R", "where=esq.staff_grp.staff_guid=" + StaffGUID + " and esq.staff_grp.group_guid in (select esq.grp.guid from esq.grp where esq.grp.name='Super User') ", "", checkgrpdbus.CallbackMethod, false, 10);
                }

            }
            catch (Exception exp)
            {
                MessageBox.Show("Error :" + exp.Message + "\n Make sure you you have Internet connection and entered correct username, password, and IRIS password"); 
            }

        }

        /// <summary>
        /// Any row means membership. An error response leaves IsSuperUser at its previous value.
        /// </summary>
        static private void checkSuperuser(HdxDataBus2 databus)
        { 
            if (databus.ErrorMsg != null)
                    return;
            if (databus.HdxRecordSet.Length >= 1)
            {
                IsSuperUser = true;
            }
            else
            {
                IsSuperUser = false;
            }
        }

        /// <summary>
        /// Requests every record type linked to documents, ordered by name, into DocumentTypeList
        /// and DocumentTypeNameList.
        /// </summary>
        static public bool GetSystemDocumentType()
        {
            try
            {

                if (bValidate)
                {
                    HdxDataBus2 doctypedbus = new HdxDataBus2();
                    doctypedbus.ServiceName = "esq.RecordTypeTable";
                    doctypedbus.CallbackMethod = new HdxDataBus2.ResponseHandler(getSystemDocumentTypeResp);
                    doctypedbus.SendQuery(doctypedbus.ServiceName, "R", "where=esq.record_type.link_table='doc' order by esq.record_type.name", "", doctypedbus.CallbackMethod, false, 500);
                    return (true);
                }
                else
                {

                    return (false);
                }
            }
            catch (Exception exp)
            {

                MessageBox.Show("Error :" + exp.Message + "\n Make sure you have you have Internet connection and entered correct username, password, and IRIS password");
                return (false);
            }

        }

        /// <summary>
        /// Rebuilds both lists from the response, sized to the record count; an error leaves the
        /// old lists in place. SortedList.Add throws on a duplicate or null guid.
        /// </summary>
        static private void getSystemDocumentTypeResp(HdxDataBus2 databus)
        {
            
            if (databus.ErrorMsg != null)
                    return;

            System.Collections.Hashtable[] recordSet = databus.HdxRecordSet;

            _documentTypeList = new SortedList(recordSet.Length);
            _documentTypeNameList = new ArrayList(recordSet.Length);

            for (int i = 0; i < recordSet.Length; i++)
            {
                string szGuid = (string)recordSet[i]["esq.record_type.guid"];
                string szDocType = (string)recordSet[i]["esq.record_type.name"];

                _documentTypeList.Add(szGuid, szDocType);
                _documentTypeNameList.Add(szDocType);
            }

        }

        /// <summary>
        /// Called with a type guid taken from DocumentTypeList, which goes into the where clause
        /// unquoted. It does nothing until validation has passed, and its results replace the
        /// subtype lists.
        /// </summary>
        static public void GetSystemDocumentSubType(string docTypeGuid)
        {
            try
            {
                if (bValidate)
                {
                    HdxDataBus2 doctypedbus = new HdxDataBus2();
                    doctypedbus.ServiceName = "esq.RecordSubtypeTable";
                    doctypedbus.CallbackMethod = new HdxDataBus2.ResponseHandler(getSystemDocumentSubTypeResp);
                    doctypedbus.SendQuery(doctypedbus.ServiceName, "R", "where=esq.record_subtype.record_type_guid=" + docTypeGuid + " order by esq.record_subtype.name", "", doctypedbus.CallbackMethod, false, 500);
                }
            }
            catch (Exception exp)
            {

                MessageBox.Show("Error :" + exp.Message + "\n Make sure you have you have Internet connection and entered correct username, password, and IRIS password");
            }

        }

        /// <summary>
        /// Mirrors getSystemDocumentTypeResp for subtypes: the lists are rebuilt on success and
        /// kept on error.
        /// </summary>
        static private void getSystemDocumentSubTypeResp(HdxDataBus2 databus)
        {
           
            if (databus.ErrorMsg != null)
                    return;

            System.Collections.Hashtable[] recordSet = databus.HdxRecordSet;

            _documentSubTypeList = new SortedList(recordSet.Length);
            _documentSubTypeNameList = new ArrayList(recordSet.Length);

            for (int i = 0; i < recordSet.Length; i++)
            {
                string szGuid = (string)recordSet[i]["esq.record_subtype.guid"];
                string szDocType = (string)recordSet[i]["esq.record_subtype.name"];

                _documentSubTypeList.Add(szGuid, szDocType);
                _documentSubTypeNameList.Add(szDocType);
            }
        }

        /// <summary>
        /// Sets _validVersion to true before sending, so only the response handler can mark the
        /// version invalid.
        /// </summary>
        static public void CheckServerVersion()
        {
            try
            {


                _validVersion = true;

                HdxDataBus2 serverdbus = new HdxDataBus2();
                serverdbus.ServiceName = "esq.ServerTable";
                serverdbus.CallbackMethod = new HdxDataBus2.ResponseHandler(getCheckServerVersionResp);
                serverdbus.SendQuery(serverdbus.ServiceName, "R", "where=esq.server.product like '%Practice2.%' order by esq.server.product desc", "", serverdbus.CallbackMethod, false, 40);
            }
            catch (Exception exp)
            {

                MessageBox.Show("Error :" + exp.Message + "\n Make sure you have you have Internet connection and entered correct username, password, and IRIS password");
            }

        }

        /// <summary>
        /// An error message is shown, but the rows are still checked afterwards. The products are
        /// sorted descending, so row 0 supplies the version passed to IsVersion191OrLater.
        /// </summary>
        private static void getCheckServerVersionResp(HdxDataBus2 databus)
        {

            if (databus.ErrorMsg != null)
            {
                MessageBox.Show(databus.ErrorMsg);
            }
            
           

            // No matching product rows means the server is not a supported version.
            if (databus.HdxRecordSet.Length >= 1)
            {
                _validVersion = true;
                IsVersion191Later = IsVersion191OrLater((string)databus.HdxRecordSet[0]["esq.server.version"]);
            }
            else
            {
                _validVersion = false;
            }

        }
       

        /// <summary>
        /// Config values come first. Each field that is still empty is then filled from the
        /// registry keys written by btnSave_Click, with passwords unprotected on the way in.
        /// </summary>
        private void HdxAddInConfig_Load(object sender, EventArgs e)
        {
            txtURI.Text = ConfigurationManager.AppSettings["URL"];
            txtDomain.Text = ConfigurationManager.AppSettings["domain"];
            txtUsername.Text = ConfigurationManager.AppSettings["username"];

            txtPassword.Text = Utils.Unprotect(ConfigurationManager.AppSettings["password"]);
            txtIRISPwd.Text = Utils.Unprotect(ConfigurationManager.AppSettings["irisPassword"]);
            lblComplete.Visible = false;

           

            RegistryUtil regUtil = new RegistryUtil();

            if ((String.IsNullOrEmpty(txtURI.Text)) || (txtURI.Text.Length <= 8))
                txtURI.Text = regUtil.Read("url");

            if (String.IsNullOrEmpty(txtUsername.Text))
                txtUsername.Text = regUtil.Read("username");

            if (String.IsNullOrEmpty(txtPassword.Text))
                txtPassword.Text = Utils.Unprotect(regUtil.Read("password"));

            if (String.IsNullOrEmpty(txtDomain.Text))
                txtDomain.Text = regUtil.Read("domain");

            if (String.IsNullOrEmpty(txtIRISPwd.Text))
                txtIRISPwd.Text = Utils.Unprotect(regUtil.Read("iris_password"));
            Version ver = Assembly.GetExecutingAssembly().GetName().Version;
            string ver_str = "Version: " + ver.Major.ToString() + "." + ver.Minor.ToString() + "." + ver.Build.ToString() + "." + ver.Revision.ToString();
            this.Text = this.Text + "  " + ver_str;

        }

        /// <summary>
        /// Records the cancel so callers can tell it apart from a normal close.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            SetupCancelled = true;
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// Shows the firm name field only for .net addresses that do not already end in esq or
        /// esq/. This matches the first check in btnSave_Click.
        /// </summary>
        private void txtURI_TextChanged(object sender, EventArgs e)
        {
            if ((this.txtURI.Text.ToLower().Contains("milanix.net")) && !(this.txtURI.Text.ToLower().EndsWith("esq")) && !(this.txtURI.Text.ToLower().EndsWith("esq/")))
            {
                this.txtDomain.Visible = true;
                this.lblDomain.Visible = true;
            }
            else
            {
                this.txtDomain.Visible = false;
                this.lblDomain.Visible = false;
            }
        }
    }
}
