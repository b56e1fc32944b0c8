using System;
using System.Text.RegularExpressions;

using CMS.Config;

namespace CMS.Business.Doc
{
    /// <summary>
    /// Class generates unique copy file names
    /// Example
    /// MyDoc.xls
    /// ->copy 1- > MyDoc - Copy.xls
    /// ->copy 2- > MyDoc - Copy (2).xls
    /// ->copy 3- > MyDoc - Copy (3).xls
    /// </summary>
    public class WindowsDocumentCopyNameGenerator : IDocumentCopyNameGenerator
    {
        private const string RE_FIRST_COPY = @"- Copy";
        /// <summary>
        /// Matches "- Copy (n)" with any digits, including an empty pair of parentheses, which
        /// int.Parse would reject.
        /// </summary>
        private const string RE_NUMBERED_COPY = @"- Copy \(\d*\)";

        private static Regex _firstCopyRegex = new Regex(WindowsDocumentCopyNameGenerator.RE_FIRST_COPY,
                RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);

        private static Regex _numberedCopyRegex = new Regex(WindowsDocumentCopyNameGenerator.RE_NUMBERED_COPY,
                RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);

        /// <summary>
        /// Appends the copy.
        /// </summary>
        /// <param name="documentName">Name of the document.</param>
        /// <returns>The name with the copy appended.</returns>
        private static string AppendCopy(string documentName)
        {
            return String.Format("{0} - Copy{1}", FileSystemLayer.GetFileNameWithoutExtension(documentName), FileSystemLayer.GetExtension(documentName));
        }

        /// <summary>
        /// Appends the first numbered copy.
        /// </summary>
        /// <param name="docName">Name of the document.</param>
        /// <returns>The name with the first numbered copy appended.</returns>
        private static string AppendFirstNumberedCopy(string docName)
        {
            // Uses the case-sensitive static Regex, unlike the ignore-case field; only the last
            // match is replaced.
            MatchCollection matches = Regex.Matches(docName, RE_FIRST_COPY);

            // Assumes at least one match; the caller only passes names that AppendCopy has just
            // produced.
            int index = matches[matches.Count - 1].Index;

            //only replace last - cmp -
            return WindowsDocumentCopyNameGenerator._firstCopyRegex.Replace(docName, String.Format("- Copy (2)"), 1, index);
        }

        /// <summary>
        /// Appends the numbered copy.
        /// </summary>
        /// <param name="docName">Name of the document.</param>
        /// <returns>The numbered copy name.</returns>
        private static string AppendNumberedCopy(string docName)
        {
            MatchCollection matches = WindowsDocumentCopyNameGenerator._numberedCopyRegex.Matches(docName);

            // Takes the first numbered match; for "Doc - Copy (3).xls" the number 3 becomes 4.
            string docCopyString = matches[0].Value;

            string copyNumberText = docCopyString.Substring(docCopyString.IndexOf('(') + 1, docCopyString.IndexOf(')') - docCopyString.IndexOf('(') - 1);

            int docNum = int.Parse(copyNumberText);

            int newDocNum = ++docNum;

            return WindowsDocumentCopyNameGenerator._numberedCopyRegex.Replace(docName, String.Format("- Copy ({0})", newDocNum), 1, 0);
        }

        #region IDocumentCopyNameGenerator Members

        /// <summary>
        /// Generates a copy name
        /// </summary>
        /// <param name="copyDocumentName">the source document name</param>
        /// <param name="toFolderId">the target folder id</param>
        /// <returns>the updated copy name</returns>
        public string GenerateCopyName(string copyDocumentName, int toFolderId)
        {
            // if the file does not exist in the cache, return the name
            if (!DocumentMgmtSessionSingleton.MasterSession.ContainsDocument(toFolderId, copyDocumentName))
            {
                return copyDocumentName;
            }

            string docName = copyDocumentName;

            // The test is made on the incoming name, before " - Copy" is appended.
            Match match = WindowsDocumentCopyNameGenerator._numberedCopyRegex.Match(copyDocumentName);

            // first click, append document 'name - copy'
            docName = AppendCopy(docName);

            // continue until not in file
            if (DocumentMgmtSessionSingleton.MasterSession.ContainsDocument(toFolderId, docName))
            {
                if (match.Success)
                {
                    docName = AppendNumberedCopy(docName);
                }
                else
                {
                    docName = AppendFirstNumberedCopy(docName);
                }

                // Increments the number until the folder has no document with that name; each
                // lookup goes to the session cache.
                while (DocumentMgmtSessionSingleton.MasterSession.ContainsDocument(toFolderId, docName))
                {
                    docName = AppendNumberedCopy(docName);
                }
            }

            return docName;
        }

        #endregion
    }
}
