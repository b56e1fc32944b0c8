/*
 * Serializable email request made of from, to, subject, message and attachment documents, each
 * defaulting to an empty string or an empty list.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Doc;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class EmailActivityRequestData
    {
        private string from = string.Empty;
        public string From
        {
            get { return from; }
            set { from = value; }
        }

        private string to = string.Empty;
        public string To
        {
            get { return to; }
            set { to = value; }
        }

        private string subject = string.Empty;
        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        private string message = string.Empty;
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        /// <summary>
        /// Starts as an empty list, so a default instance serializes with an empty attachment
        /// field.
        /// </summary>
        private List<IDocumentInfo> attachments = new List<IDocumentInfo>();
        public List<IDocumentInfo> Attachments
        {
            get { return attachments; }
            set { attachments = value; }
        }

        public EmailActivityRequestData()
        {
        }

        /// <summary>
        /// Stores each argument as given, so the defaults do not apply;
        /// ActivityRequestDataEmailFactory.Serialize enumerates Attachments, so the list must not
        /// be null there.
        /// </summary>
        public EmailActivityRequestData(string from, string to, string subject, string message, List<IDocumentInfo> attachments)
        {
            this.from = from;
            this.to = to;
            this.subject = subject;
            this.message = message;
            this.attachments = attachments;
        }
    }
}
