/*
 * Search indexer for .wpd files that reports every document as a single page and gets its text
 * from the wpd2text-based extractor.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Util;

namespace CMS.Business.Doc
{
    [Serializable]
    public class WordperfectDocumentSearchIndexer : CMS.Business.Search.IFileIndexer
    {
        List<string> _extensions = new List<string>();

        public WordperfectDocumentSearchIndexer()
        {
            _extensions = new List<string>();
            _extensions.Add(".wpd");
        }

        #region IFileIndexer Members

        public List<string> SupportedExtensions
        {
            get { return _extensions; }
        }

        public int GetPageCount(string filePath)
        {
            return 1;
        }

        public string GetContent(string filePath, string documentName, ref bool altered)
        {
            // Each call creates a new extractor, and empty text comes back when the converter
            // executable is missing.
            return new LibWPDExtractTextWrapper().GetText(filePath);
        }

        #endregion

    }
}
