using System;
using System.Collections.Generic;

using CMS.Business.Util;
using CMS.Business.Search;

namespace CMS.Business.Doc
{
    /// <summary>
    /// Indexer class for wordperfect documents
    /// </summary>
    [Serializable]
    public class WordperfectDocumentSearchIndexer : IFileIndexer
    {
        private List<string> _extensions = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="WordperfectDocumentSearchIndexer"/> class.
        /// </summary>
        public WordperfectDocumentSearchIndexer()
        {
            // Repeats the field initializer; the list holds only ".wpd".
            _extensions = new List<string>();
            _extensions.Add(".wpd");
        }

        #region IFileIndexer Members

        /// <summary>
        /// Gets the supported extensions.
        /// </summary>
        /// <returns>
        /// The supported extensions.
        /// </returns>
        public List<string> SupportedExtensions
        {
            get
            {
                // Returns the live list, so callers that add to it change this indexer.
                return _extensions;
            }
        }

        /// <summary>
        /// Gets the page count.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>The page count.</returns>
        public int GetPageCount(string filePath)
        {
            // The whole text is returned as a single page.
            return 1;
        }

        /// <summary>
        /// Gets the content.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="documentName">Name of the document.</param>
        /// <param name="altered">Left unchanged.</param>
        /// <returns>
        /// The content.
        /// </returns>
        public string GetContent(string filePath, string documentName, ref bool altered)
        {
            // Runs the external wpd2text tool, not the PerfectScript wrapper.
            return new LibWPDExtractTextWrapper().GetText(filePath);
        }

        #endregion

    }
}
