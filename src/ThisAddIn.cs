using System;
using System.Collections;
using System.Configuration;
using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;

namespace QuateVo
{
    /// <summary>
    /// The add-in's start, in VSTO's shape: Word creates it with its Application, runs its startup
    /// and asks it for the ribbon. It also holds the lists that the forms share.
    /// </summary>
    public partial class ThisAddIn
    {
        private static bool _bSetup = false;
        private static Hashtable _matterList = new Hashtable();             // matter label -> matter guid
        private static Hashtable _templateList = new Hashtable();           // template guid -> template name
        private static Hashtable _templateTypeList = new Hashtable();       // template guid -> document type guid
        private static Hashtable _matterTypeList = new Hashtable();         // matter type guid -> name
        private static Hashtable _relatedPartyTypeList = new Hashtable();   // party type guid -> name
        private static ArrayList _activeHdxFileList = new ArrayList();      // files opened from the server

        private Word.Application _application;

        public ThisAddIn(Word.Application application)
        {
            _application = application;
            Globals.ThisAddIn = this;
        }

        public Word.Application Application
        {
            get { return _application; }
        }

        public static bool bSetup
        {
            get { return _bSetup; }
            set { _bSetup = value; }
        }

        public static Hashtable MatterList
        {
            get { return _matterList; }
            set { _matterList = value; }
        }

        public static Hashtable TemplateList
        {
            get { return _templateList; }
            set { _templateList = value; }
        }

        public static Hashtable TemplateTypeList
        {
            get { return _templateTypeList; }
            set { _templateTypeList = value; }
        }

        public static Hashtable MatterTypeList
        {
            get { return _matterTypeList; }
            set { _matterTypeList = value; }
        }

        public static Hashtable RelatedPartyTypeList
        {
            get { return _relatedPartyTypeList; }
            set { _relatedPartyTypeList = value; }
        }

        public static ArrayList GetActiveHdxFileList
        {
            get { return _activeHdxFileList; }
        }

        public static void AddActiveHdxFile(HdxFile hdxFile)
        {
            _activeHdxFileList.Add(hdxFile);
        }

        /// <summary>
        /// Validates the saved settings against the server when a URL is saved.
        /// </summary>
        public static void CheckSetup()
        {
            _bSetup = false;
            if (!String.IsNullOrEmpty(ConfigurationManager.AppSettings["URL"]))
            {
                _bSetup = HdxAddInConfig.GetStaffGUID() && HdxAddInConfig.StaffGUID != null;
            }
        }

        public void Startup()
        {
            CheckSetup();
        }

        public Office.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new MilaNixRibbon();
        }
    }

    internal sealed partial class Globals
    {
        private static ThisAddIn _thisAddIn;

        internal static ThisAddIn ThisAddIn
        {
            get { return _thisAddIn; }
            set { _thisAddIn = value; }
        }
    }
}
