/*
 * Holds the identity and header fields of one Exchange e-mail: MessageId from IExchangeEmailOid,
 * Uri from IExchangeOid, and Subject, To and From. Every field starts as an empty string rather
 * than null, and the setters store values as given without checks.
 */
using System;

namespace CMS.Business.Exchange
{
    public class ExchangeEmailItem : IExchangeEmailOid
    {
        #region Private

        private string _messageId = string.Empty;
        private string _uri = string.Empty;
        private string _subject = string.Empty;
        private string _to = string.Empty;
        private string _from = string.Empty;

        #endregion

        #region IExchangeEmailOid Members
        public string MessageId
        {
            get { return _messageId; }
            set { _messageId = value; }
        }
        #endregion

        #region IExchangeOid Members

        public string Uri
        {
            get { return _uri; }
            set { _uri = value; }
        }

        #endregion

        #region Item Properties

        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        /// <summary>
        /// To and From are each held as a single string in whatever form the caller supplies.
        /// </summary>
        public string To
        {
            get { return _to; }
            set { _to = value; }
        }

        public string From
        {
            get { return _from; }
            set { _from = value; }
        }

        #endregion
    }
}
