/*
 * Extracts searchable text from email files with Aspose.Email for the .mht, .msg and .eml
 * extensions it advertises. GetContent loads the message and joins sender, recipients, subject and
 * body into one space-separated string, returning an empty string after logging any failure.
 * GetPageCount treats every email as one page.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Aspose.Email;
using System.IO;

namespace CMS.Business.Search
{
    [Serializable]
    public class EmailSearchIndex : IFileIndexer
    {
        private List<string> _extensions = new List<string>();

        /// <summary>
        /// SupportedExtensions hands out this list itself, so callers that modify it change what
        /// this indexer reports.
        /// </summary>
        public EmailSearchIndex()
        {
            _extensions = new List<string>();
            _extensions.Add(".mht");
            _extensions.Add(".msg");
            _extensions.Add(".eml");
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
                string search = string.Empty;
                //try to get format from extension
                MessageFormat format = MessageFormat.Msg;

                switch (Path.GetExtension(documentName))
                {
                    case ".mht":
                        format = MessageFormat.Mht;
                        break;
                    case ".msg":
                        format = MessageFormat.Msg;
                        break;
                    case ".eml":
                        format = MessageFormat.Eml;
                        break;
                }

                if (format == null)
                {
                    Util.CMSLogger.Logger.Warn( "FileDocument.SearchContent - format cannot be null.");
                    return string.Empty;
                }

                MailMessage msg = MailMessage.Load(filePath, new MsgLoadOptions());

                if (msg == null)
                {
                    Util.CMSLogger.Logger.Warn( "FileDocument.SearchContent - msg cannot be null.");
                    return string.Empty;
                }

                StringBuilder sb = new StringBuilder();

                // Only the first sender's address is used, so a message with several From entries
                // contributes one.
                if (msg.From != null && msg.From.Count > 0)
                {
                    sb.Append(msg.From[0].Address);
                    sb.Append(" ");
                }

                if (msg.To != null)
                {
                    // The whole To collection is added through its string form.
                    sb.Append(msg.To.ToString());
                    sb.Append(" ");
                }

                // The subject is appended unconditionally; a null subject adds nothing but the
                // following space.
                sb.Append(msg.Subject);
                sb.Append(" ");

                // HTML messages contribute HtmlBodyText rather than the raw Body.
                if (msg.IsBodyHtml)
                {
                    sb.Append(msg.HtmlBodyText);
                }
                else
                {
                    sb.Append(msg.Body);
                }

                msg.Dispose();

                search = sb.ToString();

                return search;
            }
            catch (Exception ex)
            {
                // Any load or parse failure is logged and yields empty text rather than
                // propagating.
                Util.CMSLogger.Logger.Error(ex);
                return string.Empty;
            }
        }


    }
}
