/*
 * Holds the connection settings in static fields, so every caller in the process shares one value.
 * HdxDataBus2.SendQuery reads HdxURL, HdxSiteID and HdxProfileId on each call, so they must be set
 * before the first query is sent.
 */
namespace QuateVo
{
    /// <summary>
    /// The connection to the ESQ server that HdxDataBus2 sends its queries over.
    /// </summary>
    public class HdxConnectionParams
    {
        private static string _hdxURL;
        private static string _hdxSiteID;
        private static string _hdxMobileId;
        private static string _hdxProfileId;
        private static string _hdxSessionId;

        /// <summary>
        /// This is the target address for WebClient.UploadValues. If it is still null, the upload
        /// throws and SendQuery reports the message through ErrorMsg.
        /// </summary>
        public static string HdxURL
        {
            get { return _hdxURL; }
            set { _hdxURL = value; }
        }

        public static string HdxSiteID
        {
            get { return _hdxSiteID; }
            set { _hdxSiteID = value; }
        }

        public static string HdxMobileId
        {
            get { return _hdxMobileId; }
            set { _hdxMobileId = value; }
        }

        public static string HdxProfileId
        {
            get { return _hdxProfileId; }
            set { _hdxProfileId = value; }
        }

        public static string HdxSessionId
        {
            get { return _hdxSessionId; }
            set { _hdxSessionId = value; }
        }
    }
}
