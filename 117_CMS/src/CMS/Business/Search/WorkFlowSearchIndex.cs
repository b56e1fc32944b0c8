/*
 * Extracts searchable text from .xoml workflow files by reading them as XML and collecting the
 * Description and Title attribute values of elements. Each distinct value is added once, in
 * first-seen order, separated by spaces. A workflow counts as one page, and any failure gives
 * empty text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Aspose.Words;
using System.Xml;
using System.IO;

namespace CMS.Business.Search
{
    [Serializable]
    public class WorkFlowSearchIndex : IFileIndexer
    {
        private List<string> _extensions = new List<string>();

        public WorkFlowSearchIndex()
        {
            _extensions = new List<string>();
            _extensions.Add(".xoml");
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
            // Shared between Description and Title values, so a Title equal to an earlier
            // Description is not added again.
            List<string> dedup = new List<string>();

            try
            {
                // Both readers are disposed when the using blocks exit, including when the return
                // below is taken.
                using (StreamReader streamReader = new StreamReader(filePath, Encoding.UTF8))
                using (XmlTextReader reader = new XmlTextReader(streamReader))
                {
                // With no resolver the reader does not fetch external DTDs or entities referenced
                // by the file.
                reader.XmlResolver = null;
                StringBuilder sb = new StringBuilder();

                bool start = false;

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        string val = reader.GetAttribute("x:Name");
                        if (!string.IsNullOrEmpty(val) && !start)
                        {
                            start = true;
                        }

                        string descr = reader.GetAttribute("Description");
                        // For example, two elements both described as "Approve" add "Approve "
                        // only once.
                        if (!string.IsNullOrEmpty(descr) && !dedup.Contains(descr))
                        {
                            sb.Append(descr);
                            sb.Append(" ");
                            dedup.Add(descr);
                        }

                        string title = reader.GetAttribute("Title");
                        if (!string.IsNullOrEmpty(title) && !dedup.Contains(title))
                        {
                            sb.Append(title);
                            sb.Append(" ");
                            dedup.Add(title);
                        }
                    }
                }

                string retVal = sb.ToString();

                return retVal;
                }
            }
            catch (Exception ex)
            {
                Util.CMSLogger.Logger.Error(ex);
                return string.Empty;
            }
        }
    }
}
