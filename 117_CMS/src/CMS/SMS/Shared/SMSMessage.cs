using System;

namespace CMS.SMS.Shared
{
    /// <summary>
    /// Represents a sent SMSMessage from the SMS Log
    /// </summary>
    [Serializable]
    public class SMSMessage : ISMSMessage
    {
        #region  public functions

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="id">Unique Id of the SMS in the database</param>
        /// <param name="providerID">The ID of the Provider</param>
        /// <param name="message">The Content of the Message</param>
        /// <param name="recipientList">A list of recipeints delimited by (;)</param>
        /// <param name="receiptStatus">Success or not string</param>
        /// <param name="userId">User Id of the user that sent the message</param>
        /// <param name="username">Frienndly Name of the user that sent the message</param>
        /// <param name="sentTime">Date and Time the message was sent</param>
        public SMSMessage(int id, string providerID, string message, string recipientList, string receiptStatus, int userId, string username, DateTime sentTime)
        {
            // All values are set once here and exposed through private setters, so an instance
            // never changes after construction.
            ID = id;
            ProviderID = providerID;
            Message = message;
            // RecipientList is kept as one string with (;) between recipients; it is not split
            // into a list here.
            RecipientList = recipientList;
            // ReceiptStatus is free text as returned for the send, not a parsed success flag.
            ReceiptStatus = receiptStatus;
            SentByUserId = userId;
            SentByFriendlyName = username;
            SentTime = sentTime;
        }

        #endregion

        #region public properties

        /// <summary>
        /// The SMSMessage ID counter
        /// </summary>
        public int ID { get; private set; }
        /// <summary>
        /// The message Provider UID
        /// </summary>
        public string ProviderID { get; private set; }
        /// <summary>
        /// The contents of the message sent
        /// </summary>
        public string Message { get; private set; }
        /// <summary>
        /// The list of recevers delimited by (;)
        /// </summary>
        public string RecipientList { get; private set; }
        /// <summary>
        /// The status of the contact i.e. success or failure
        /// </summary>
        public string ReceiptStatus { get; private set; }
        /// <summary>
        /// The User Id of the user who sent the message
        /// </summary>
        public int SentByUserId { get; private set; }
        /// <summary>
        /// The Friendly name of the user who sent the message
        /// </summary>
        public string SentByFriendlyName { get; private set; }
        /// <summary>
        /// The Date and Time the message was sent
        /// </summary>
        public DateTime SentTime { get; private set; }
        #endregion
    }
}
