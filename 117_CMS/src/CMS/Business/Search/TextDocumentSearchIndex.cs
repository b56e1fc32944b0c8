/*
 * Indexes plain-text and markup files by returning their whole content unchanged, for .txt, .log,
 * .xml, .html, .xhtml and .mhtml; each such file counts as one page.
 */
using System;
using System.Collections.Generic;
using Aspose.Words;
using System.IO;
using CMS.Business.Util;

namespace CMS.Business.Search
{
    [Serializable]
    public class TextDocumentSearchIndex : IFileIndexer
    {
        private List<string> _extensions = new List<string>();

        public TextDocumentSearchIndex()
        {
            _extensions = new List<string>();
            _extensions.Add(".txt");
            _extensions.Add(".log");
            _extensions.Add(".xml");
            _extensions.Add(".html");
            _extensions.Add(".xhtml");
            _extensions.Add(".mhtml");
        }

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
            try
            {
                // StreamReader detects a byte order mark and otherwise reads as UTF-8, so markup
                // tags are indexed as part of the text.
                StreamReader sr = new StreamReader(filePath);
                string content = sr.ReadToEnd();
                sr.Close();
                return content;
            }
            catch (Exception ex)
            {
                // Read failures are logged and produce empty text.
                CMSLogger.Logger.Error(ex);
                return string.Empty;
            }
        }
    }
}
