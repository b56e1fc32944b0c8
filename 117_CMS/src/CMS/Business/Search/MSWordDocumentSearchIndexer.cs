using System;
using System.Collections.Generic;
using CMS.Business.Util;

namespace CMS.Business.Search
{
    /// <summary>
    /// Text extractor for word processing formats that Aspose.Words can load, including RTF and
    /// OpenDocument text.
    /// </summary>
    [Serializable]
    public class MSWordDocumentSearchIndexer : IFileIndexer
    {
        private List<string> _extensions = new List<string>();
        public MSWordDocumentSearchIndexer()
        {
            _extensions = new List<string>();
            _extensions.Add(".doc");
            _extensions.Add(".dot");
            _extensions.Add(".docx");
            _extensions.Add(".dotx");
            _extensions.Add(".dotm");
            _extensions.Add(".docm");
            _extensions.Add(".rtf");
            _extensions.Add(".odt");
            _extensions.Add(".ott");
        }

        #region IFileIndexer Members

        public List<string> SupportedExtensions 
        {
            get
            {
                return _extensions;
            }
        }

        /// <summary>
        /// Get the page count for this word document.
        /// </summary>        
        public int GetPageCount(string  filePath)
        {
            
            try
            {
                Aspose.Words.Document doc = new Aspose.Words.Document(filePath);
                // Loading errors are logged and give a page count of 0, so 0 cannot be told apart
                // from a file that could not be read.
                return doc == null ? 0 : doc.PageCount;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return 0;
            }
        }

        /// <summary>
        /// Reads the content from this word document and returns it as text.
        /// </summary>
        /// <param name="filePath">The full path on the file system to get the content from.</param>
        /// <param name="documentName">The name of the document we are extracting the content for.</param>
        /// <returns></returns>
        public string GetContent(string filePath, string documentName, ref bool altered)
        {
            try
            {
                Aspose.Words.Document doc = new Aspose.Words.Document(filePath);
                if (doc == null)
                {
                    CMSLogger.Logger.Warn("FileDocument.SearchContent - document cannot be null.");
                    return string.Empty;
                }
                // The whole document is turned into plain text for indexing. The altered flag is
                // never set.
                string retVal = doc.ToString(Aspose.Words.SaveFormat.Text);
                return retVal;
            }
            catch (Exception exception)
            {

                CMSLogger.Logger.Error(String.Format("Failed to extract content for '{0}' and path... {1}", documentName, filePath), exception);
                // Unlike GetPageCount, this method logs the error and rethrows it, so a broken
                // file is reported to the indexer.
                throw;
            }
        }

        #endregion IFileIndexer Members
    }
}
