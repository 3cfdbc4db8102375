using System;
using System.Collections;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Xml;

namespace QuateVo
{
    /// <summary>
    /// Sends one query to the ESQ server's data service and hands the answer to the callback before
    /// SendQuery returns. On failure ErrorMsg is set and HdxRecordSet is empty.
    /// </summary>
    public class HdxDataBus2
    {
        public delegate void ResponseHandler(HdxDataBus2 databus);

        private string _serviceName;
        private ResponseHandler _callbackMethod;
        private string _errorMsg;
        private Hashtable[] _hdxRecordSet = new Hashtable[0];
        private Hashtable _parameters = new Hashtable();

        public string ServiceName
        {
            get { return _serviceName; }
            set { _serviceName = value; }
        }

        public ResponseHandler CallbackMethod
        {
            get { return _callbackMethod; }
            set { _callbackMethod = value; }
        }

        public string ErrorMsg
        {
            get { return _errorMsg; }
        }

        /// <summary>
        /// One Hashtable per row; keys are the server's field names, values are strings.
        /// </summary>
        public Hashtable[] HdxRecordSet
        {
            get { return _hdxRecordSet; }
        }

        /// <summary>
        /// Values typed by the user (name to value). They travel apart from the query text and the
        /// server binds them as @name; for I and U they are the columns to write.
        /// </summary>
        public Hashtable Parameters
        {
            get { return _parameters; }
        }

        public void SendQuery(string serviceName, string action, string query, string options, ResponseHandler callback, bool flag, int maxRows)
        {
            _errorMsg = null;
            _hdxRecordSet = new Hashtable[0];
            try
            {
                NameValueCollection form = new NameValueCollection();
                form["service"] = serviceName;
                form["action"] = action;
                form["query"] = query;
                form["options"] = options;
                form["flag"] = flag.ToString();
                form["maxRows"] = maxRows.ToString();
                form["site"] = HdxConnectionParams.HdxSiteID;
                form["profile"] = HdxConnectionParams.HdxProfileId;
                foreach (DictionaryEntry param in _parameters)
                {
                    form["param." + param.Key] = (string)param.Value;
                }

                WebClient webClient = new WebClient();
                byte[] answer = webClient.UploadValues(HdxConnectionParams.HdxURL, form);

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(Encoding.UTF8.GetString(answer));
                XmlNode error = doc.DocumentElement.SelectSingleNode("error");
                if (error != null)
                {
                    _errorMsg = error.InnerText;
                }
                else
                {
                    XmlNodeList rows = doc.DocumentElement.SelectNodes("row");
                    _hdxRecordSet = new Hashtable[rows.Count];
                    for (int i = 0; i < rows.Count; i++)
                    {
                        _hdxRecordSet[i] = new Hashtable();
                        foreach (XmlNode field in rows[i].SelectNodes("field"))
                        {
                            _hdxRecordSet[i][field.Attributes["name"].Value] = field.InnerText;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                _errorMsg = exp.Message;
            }

            if (callback != null)
            {
                callback(this);
            }
        }
    }
}
