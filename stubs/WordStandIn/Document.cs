// Stand-in for Word's interop types: Document, Range, Find. Only the members the add-in calls;
// a document is its file's text.
using System;
using System.IO;

namespace Microsoft.Office.Interop.Word
{
    public class Document
    {
        private string fullName;
        private string text;
        private int saveFormat;

        internal Document(string fullName, string text)
        {
            this.fullName = fullName;
            this.text = text;
            // SaveFormat comes from the extension alone (23 for .odt, 16 otherwise), where Word
            // reports the format the file actually has.
            saveFormat = (int)(string.Equals(Path.GetExtension(fullName), ".odt", StringComparison.OrdinalIgnoreCase)
                ? WdSaveFormat.wdFormatOpenDocumentText : WdSaveFormat.wdFormatDocumentDefault);
        }

        public string Name { get { return Path.GetFileName(fullName); } }
        public string FullName { get { return fullName; } }
        public int SaveFormat { get { return saveFormat; } }
        public Range Content { get { return new Range(this); } }

        /// <summary>The document's whole text (for the host and tests).</summary>
        public string Text { get { return text; } set { text = value; } }

        public void Save()
        {
            // Only the plain text is written, whatever SaveFormat holds, unlike Word, which writes
            // the file in that format.
            File.WriteAllText(fullName, text);
        }

        /// <summary>Writes the text under FileName (relative to this document's folder); a
        /// WdSaveFormat or int FileFormat sets SaveFormat, Missing keeps it.</summary>
        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments,
            ref object Password, ref object AddToRecentFiles, ref object WritePassword,
            ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat,
            ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding,
            ref object AddBiDiMarks)
        {
            string newName = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(fullName), (string)FileName));
            File.WriteAllText(newName, text);
            fullName = newName;
            if (FileFormat is WdSaveFormat || FileFormat is int) saveFormat = Convert.ToInt32(FileFormat);
        }
    }

    public class Range
    {
        private readonly Document document;

        internal Range(Document document)
        {
            this.document = document;
        }

        public Find Find { get { return new Find(document); } }
    }

    public class Find
    {
        private readonly Document document;

        internal Find(Document document)
        {
            this.document = document;
        }

        public void ClearFormatting()
        {
        }

        /// <summary>True when the document's text holds FindText (ordinal); other arguments are ignored.</summary>
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord,
            ref object MatchWildcards, ref object MatchSoundsLike, ref object MatchAllWordForms,
            ref object Forward, ref object Wrap, ref object Format, ref object ReplaceWith,
            ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl)
        {
            string findText = FindText as string;
            return findText != null && document.Text.IndexOf(findText, StringComparison.Ordinal) >= 0;
        }
    }
}
