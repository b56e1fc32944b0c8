using System;

namespace CMS.SMS.Shared
{
    /// <summary>
    /// Represents a single SMS message sent from the OE system
    /// </summary>
    public interface ISMSMessage
    {
        /// <summary>
        /// The Local Database ID of the SMS message
        /// </summary>
        int ID { get; }

        /// <summary>
        /// The ID of the SMS message used by the provider
        /// </summary>
        string ProviderID { get; }

        /// <summary>
        /// The message that was sent
        /// </summary>
        string Message { get; }

        /// <summary>
        /// A comma separated list of recipients with plus separated records of
        /// [TELEPHONENUMBER]+[USERID]+[FRIENDLYNAME]
        /// </summary>
        string RecipientList { get; }

        /// <summary>
        /// The ID of the user that send the SMS message
        /// </summary>
        int SentByUserId { get;}

        /// <summary>
        /// The delivery receipt status for the SMS
        /// </summary>
        string ReceiptStatus { get; }

        /// <summary>
        /// The friendly name of the user that sent the SMS
        /// </summary>
        string SentByFriendlyName { get; }

        /// <summary>
        /// The time that the SMS messages initially got sent from the server
        /// </summary>
        DateTime SentTime { get; }
    }
}
