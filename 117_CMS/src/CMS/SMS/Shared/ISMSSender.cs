using System.Collections.Generic;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.SMS.Shared
{
    /// <summary>
    /// Sends text messages through a provider and reports credits and receipt status.
    /// </summary>
    public interface ISMSSender
    {
        /// <summary>
        /// Sends an SMS message via a provider
        /// </summary>
        /// <param name="recipients">The list of recipients for the SMS to send to</param>
        /// <param name="message">The message that you wish to send to the external users</param>
        /// <param name="userInfo">The user sending the message for logging purposes</param>
        /// <returns>The result of the SMS message sent.</returns>
        List<SMSSendingResult> SendSMS(List<SMSRecipient> recipients, string message, IUserInfo userInfo);

        /// <summary>
        /// Gets the credits remaining with the SMS provider
        /// </summary>
        /// <returns>The remaining credits</returns>
        double GetRemainingCredits();

        /// <summary>
        /// Retrieves the receipt status of an SMS job. Status' listed below. 
        /// SMSRESULT_OK - OK
        /// SMSSTATUS_FAILED - Failed
        /// SMSSTATUS_SENT - Sent
        /// SMSSTATUS_DELIVERED - Delivered
        /// SMSSTATUS_STORED - Stored
        /// SMSSTATUS_BUFFERED - Buffered
        /// SMSSTATUS_EXPIRED - Expried
        /// SMSSTATUS_PENDING - Pending
        /// SMSSTATUS_REJECTED - Rejected
        /// SMSSTATUS_UNDELIVERABLE - Undeliverable
        /// SMSSTATUS_ERROR - Error
        /// SMSSTATUS_VALIDITYPERIODEXPIRED - Failed
        /// </summary>
        /// <param name="internalSMSId">ID of the SMS in OE</param>
        /// <returns>SMS JobStats</returns>
        string GetReceiptStatus(string internalSMSId);

        /// <summary>
        /// Determines if the SMS Provider has been configured for use
        /// </summary>
        /// <returns>True if configured, otherwise false</returns>
        bool IsConfigured { get; }
    }
}
