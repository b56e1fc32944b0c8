/*
 * Singleton converter between EmailActivityRequestData and a five-field string separated by '¿':
 * from, to, subject, message, and attachment document ids joined by '-'. Serialize builds the
 * string from dataformat. Deserialize reads each field back by position through PartAt and loads
 * the attachments as full documents from the master document session.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CMS.Business.Doc;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ActivityRequestDataEmailFactory : IActivityRequestDataFactory
    {
        private static ActivityRequestDataEmailFactory instance = new ActivityRequestDataEmailFactory();
        public static ActivityRequestDataEmailFactory Instance
        {
            get { return instance; }
        }

        private const string dataformat = "{0}¿{1}¿{2}¿{3}¿{4}";
        private const char itemseperator = '¿';
        private const char attachmentseperator = '-';

        private ActivityRequestDataEmailFactory()
        {
        }

        /// <summary>
        /// A string with no '¿' is taken whole as the message, and the other fields keep their
        /// defaults; data must not be null, since IndexOf is called on it.
        /// </summary>
        public object Deserialize(string data)
        {
            EmailActivityRequestData d = new EmailActivityRequestData();
            if (data.IndexOf(itemseperator) == -1)
            {
                d.Message = data;
            }
            else
            {
                d.From = From(data);
                d.To = To(data);
                d.Subject = Subject(data);
                d.Message = Message(data);
                d.Attachments = Attachments(data);
            }
            return d;
        }

        public string Serialize(object data)
        {
            // Null or another type gives an empty string.
            EmailActivityRequestData d = data as EmailActivityRequestData;
            if (d == null)
            {
                return string.Empty;
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                // Attachment ids are joined with '-', the same character Documents splits on. For
                // example From "a", To "b", Subject "Hi", Message "Body" and attachments 7 and 9
                // give "a¿b¿Hi¿Body¿7-9". A field containing '¿' would shift every later field
                // when read back.
                foreach (IDocumentInfo i in d.Attachments)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append('-');
                    }
                    sb.Append(i.ID);
                }
                return string.Format(ActivityRequestDataEmailFactory.dataformat, d.From, d.To, d.Subject, d.Message, sb.ToString());
            }
        }

        private string From(string data)
        {
            return PartAt(data, 0);
        }

        private string To(string data)
        {
            return PartAt(data, 1);
        }

        private string Subject(string data)
        {
            return PartAt(data, 2);
        }

        private string Message(string data)
        {
            return PartAt(data, 3);
        }

        private List<IDocumentInfo> Attachments(string data)
        {
            return Documents(PartAt(data, 4));
        }

        /// <summary>
        /// Splits the whole string again on each call, and returns an empty string when the index
        /// is past the last part.
        /// </summary>
        private string PartAt(string data, int index)
        {
            if (string.IsNullOrEmpty(data))
            {
                return string.Empty;
            }
            else
            {
                string[] parts = data.Split(itemseperator);
                if (parts.Length <= index)
                {
                    return string.Empty;
                }
                else
                {
                    return parts[index];
                }
            }
        }

        /// <summary>
        /// Each id is parsed and fetched separately; parse failures, lookup exceptions and null
        /// documents are skipped, so missing attachments simply drop out of the list.
        /// </summary>
        private List<IDocumentInfo> Documents(string data)
        {
            List<IDocumentInfo> r = new List<IDocumentInfo>();

            if (string.IsNullOrEmpty(data))
            {
                return r;
            }
            else
            {
                string[] parts = data.Split(attachmentseperator);
                foreach (string i in parts)
                {
                    try
                    {
                        int id = Convert.ToInt32(i);
                        IDocumentInfo attachment = DocumentMgmtSessionSingleton.MasterSession.GetDocument(id);
                        if (attachment != null)
                        {
                            r.Add(attachment);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return r;
            }
        }
    }
}
