// Stand-in for Word's interop types: Application, Documents, Selection, Options. Only the members
// the add-in calls; a document is its file's text.
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        private readonly Documents documents;
        private readonly Selection selection;
        private readonly Options options = new Options();
        private Document activeDocument;

        public Application()
        {
            documents = new Documents(this);
            selection = new Selection(this);
        }

        public Documents Documents { get { return documents; } }
        public Selection Selection { get { return selection; } }
        public Options Options { get { return options; } }

        /// <summary>The last opened document; null when none is open (Word would throw).</summary>
        public Document ActiveDocument
        {
            get { return activeDocument; }
            internal set { activeDocument = value; }
        }
    }

    public class Documents
    {
        private readonly Application application;
        private readonly List<Document> list = new List<Document>();

        internal Documents(Application application)
        {
            this.application = application;
        }

        public int Count { get { return list.Count; } }

        /// <summary>Reads the file (relative names against the current directory), makes it the
        /// active document with the caret at 0. A path already open is re-read in its place.</summary>
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly,
            ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate,
            ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate,
            ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            // The other arguments (ReadOnly, Visible, Format and the rest) are ignored and the
            // file is read as plain text, whereas Word honours them and parses the document's
            // format.
            string fullName = Path.GetFullPath((string)FileName);
            Document document = new Document(fullName, File.ReadAllText(fullName));
            int index = list.FindIndex(d => d.FullName == fullName);
            if (index >= 0) list[index] = document; else list.Add(document);
            application.ActiveDocument = document;
            application.Selection.Start = 0;
            application.Selection.End = 0;
            return document;
        }
    }

    public class Selection
    {
        private readonly Application application;
        private int start;
        private int end;

        internal Selection(Application application)
        {
            this.application = application;
        }

        /// <summary>Positions in the active document's text.</summary>
        public int Start { get { return start; } set { start = value; } }
        /// <summary>
        /// Start and End are stored as given, so Start can pass End or the text's length; Word
        /// instead moves End up to a Start set beyond it.
        /// </summary>
        public int End { get { return end; } set { end = value; } }

        public WdSelectionType Type
        {
            get
            {
                if (application.ActiveDocument == null) return WdSelectionType.wdNoSelection;
                return start == end ? WdSelectionType.wdSelectionIP : WdSelectionType.wdSelectionNormal;
            }
        }

        /// <summary>Replaces the selected text with Text; the caret ends right after it.</summary>
        public void TypeText(string Text)
        {
            Document document = application.ActiveDocument;
            if (document == null) throw new COMException("This command is not available because no document is open.");
            string text = document.Text;
            int from = System.Math.Max(0, System.Math.Min(start, text.Length));
            int to = System.Math.Max(from, System.Math.Min(end, text.Length));
            // Options.Overtype is not consulted, whereas Word's TypeText overwrites the following
            // characters when Overtype is on.
            document.Text = text.Substring(0, from) + Text + text.Substring(to);
            start = end = from + Text.Length;
        }
    }

    public class Options
    {
        private bool overtype;

        public bool Overtype { get { return overtype; } set { overtype = value; } }
    }

    public enum WdSaveFormat
    {
        wdFormatDocument = 0,
        wdFormatDocumentDefault = 16,
        wdFormatOpenDocumentText = 23
    }

    public enum WdSelectionType
    {
        wdNoSelection = 0,
        wdSelectionIP = 1,
        wdSelectionNormal = 2
    }
}
