using CMS.Business;

namespace CMS.SMS.Shared
{
    /// <summary>
    /// Historic record of sent messages.
    /// </summary>
    public interface ISMSMgmtSession
    {
        /// <summary>
        /// Gets a list of the SMS Messages that have been sent historically
        /// </summary>
        /// <param name="from">The index to start from</param>
        /// <param name="to">The index to end at</param>
        /// <returns>A collection of SMS messages in an iterated collection for data pumping</returns>
        IPagedCollection<ISMSMessage> GetSMSMessages(int from, int to);

        /// <summary>
        /// Logs the SMS message that was sent
        /// </summary>
        /// <param name="smsMessage">The SMS message that was sent</param>
        void LogSentSMS(ISMSMessage smsMessage);
    }
}
