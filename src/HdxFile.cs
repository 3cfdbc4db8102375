/*
 * Holds the data for one document the add-in works with: its local and server names, staff and
 * matter links, edit times, type GUIDs and version data. Most properties simply wrap a field.
 * Three getters derive values (StaffName and the two timestamp strings), and the FileDescription
 * setter escapes its input. The ribbon code downloads by HdxFilename and stamps StartTime. It
 * later finds the same object in the active-file list by HdxFilename or FullPath when the document
 * is uploaded.
 */
using System;
using System.Collections;
using System.IO;
using Microsoft.Office.Interop.Word;

namespace QuateVo
{
    public class HdxFile
    {
        private string _filename;
        public string Filename      //filename does not include .hdx extension
        {
            get { return _filename; }
            set { _filename = value; }
        }

        private string _fullPath; 
        public string FullPath 
        {
            get { return _fullPath; }
            set { _fullPath = value; }
        }

        /// <summary>
        /// A tilde-separated name. StaffName reads its fourth field. The ribbon may append "~" plus
        /// an extension to it, then uses the result both as the download URL suffix and as the
        /// local file name.
        /// </summary>
        private string _hdxFilename; 
        public string HdxFilename //the filename on ESQ server
        {
            get { return _hdxFilename; }
            set { _hdxFilename = value; }
        }

        /// <summary>
        /// Returns the text between the third and fourth '~', so the name needs at least four
        /// tildes. For example, "a~b~c~d~e" gives indexes 1, 3, 5 and 7, and Substring(6, 1)
        /// returns "d". A null HdxFilename throws.
        /// </summary>
        public string StaffName
        {
            get {

                int idxFilename = _hdxFilename.IndexOf("~", 0);
                int idxTemplate = _hdxFilename.IndexOf("~", idxFilename+1);
                int idxLAdmin = _hdxFilename.IndexOf("~", idxTemplate+1);
                int idxTMP = _hdxFilename.IndexOf("~", idxLAdmin+1);
                return _hdxFilename.Substring(idxLAdmin + 1, idxTMP - idxLAdmin -1);
            }
        }


        private string _isPrivate;
        public string IsPrivate
        {
            get { return _isPrivate; }
            set { _isPrivate = value; }
        }

        private string _staffGuid;
        public string StaffGuid
        {
            get { return _staffGuid; }
            set { _staffGuid = value;}
        }

        private long _lastUpdateTimestamp;
        public long LastUpdateTimestamp
        {
            get { return _lastUpdateTimestamp; }
            set { _lastUpdateTimestamp = value; }
        }

        /// <summary>
        /// Passes the stored long to Utils.GetLocalDateTimeFromMilSeconds and formats the resulting
        /// DateTime with its default ToString, so the text follows the current culture.
        /// </summary>
        public string LastUpdateTimestampString
        {
            get { return Utils.GetLocalDateTimeFromMilSeconds(_lastUpdateTimestamp).ToString(); }
        }

        private string _associatedMatterName;
        public string AssociatedMatterName
        {
            get { return _associatedMatterName; }
            set { _associatedMatterName = value; }
        }

        private string _associatedMatterGuid;
        public string AssociatedMatterGuid
        {
            get { return _associatedMatterGuid; }
            set { _associatedMatterGuid = value; }
        }

        /// <summary>
        /// Starts as "mat" and keeps that value unless a caller assigns another.
        /// </summary>
        private string _associatedLinkTable = "mat";
        public string AssociatedLinkTable
        {
            get { return _associatedLinkTable; }
            set { _associatedLinkTable = value; }
        }

        private string _fileDescription;      // the description(name) of a file belongs to a matter
        public string FileDescription
        {   
            get { return _fileDescription; }
            // The getter returns the escaped text, not what was assigned. For example, "O'Brien &
            // Co" is stored as "O''Brien   Co", with the quote doubled and the ampersand turned
            // into a third space. Assigning null throws on the first Replace.
            set { 
                _fileDescription = value;
                _fileDescription = _fileDescription.Replace("'", "''"); //if the file description has another single quote inside, then single quote is legal in URL        
                _fileDescription = _fileDescription.Replace("&", " ");   // if the file description has & inside it,  you have to replace with space otherwise the web service can't parse
            }
        }

        private string _attachmentGUID;
        public string AttachmentGUID
        {
            get { return _attachmentGUID; }
            set { _attachmentGUID = value; }
        }

        /// <summary>
        /// Stays MinValue until it is set. Both ribbon open handlers set it to DateTime.Now after
        /// their download step.
        /// </summary>
        private DateTime _startTime = DateTime.MinValue;  //the time user started edit it
        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        private DateTime _endTime;   // the time user finished edit

        public DateTime EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        private string _docTypeGUID;
        public string DocTypeGUID
        {
            get { return _docTypeGUID; }
            set { _docTypeGUID = value; }
        }

        private string _docSubtypeGUID;
        public String DocSubtypeGUID
        {
            get { return _docSubtypeGUID; }
            set { _docSubtypeGUID = value; }
        }

        /// <summary>
        /// The two upload paths read this flag in opposite ways. In a matter upload, true triggers
        /// the "looks like a template" prompt. In a template upload, true suppresses the "doesn't
        /// look like a template" prompt.
        /// </summary>
        private bool _isTemplate;
        public bool IsTemplate
        {
            get { return _isTemplate; }
            set { _isTemplate = value; }
        }

        private ArrayList _versionList;   // a list of File Version objects
        public ArrayList VersionList
        {
            get { return _versionList; }
            set { _versionList = value; }
        }

        private string _batesStamp;
        public string BatesStamp
        {
            get { return _batesStamp; }
            set { _batesStamp = value; }
        }

        private long _checkinTimestamp;
        public long CheckinTimestamp
        {
            get { return _checkinTimestamp; }
            set { _checkinTimestamp = value; }
        }

        /// <summary>
        /// Converts the check-in milliseconds the same way as LastUpdateTimestampString.
        /// </summary>
        public string CheckinTimestampString
        {
            get { return Utils.GetLocalDateTimeFromMilSeconds(_checkinTimestamp).ToString(); }
        }

        private string _revisionAttachmentGuid;
        public string RevisionAttachmentGuid
        {
            get { return _revisionAttachmentGuid; }
            set { _revisionAttachmentGuid = value; }
        }

        private string _revisionAttachemntName;
        public string RevisionAttachemntName
        {
            get { return _revisionAttachemntName; }
            set { _revisionAttachemntName = value; }
        }

        /// <summary>
        /// Converting the object to a string yields only Filename, which is null until assigned.
        /// </summary>
        public override string ToString()
        {
            return Filename;
        }

        private string _versionDetail;

        public string VersionDetail     // only used for getting ESQ data
        {
            get { return _versionDetail; }
        }
    }
}
