using CMS.Business.DataDriven;

namespace CMS.SMS.Shared
{
    /// <summary>
    /// Represents a single sms message sent to a reciient
    /// </summary>
    public class SMSSentMessageDetails
    {
        /// <summary>
        /// Contstructor
        /// </summary>
        /// <param name="smsMessage">The sms message that has been sent</param>
        /// <param name="recipientInfo">The recipient information descrioter</param>
        /// <param name="recipientNumber">the recipeint number that the message was sent to</param>
        public SMSSentMessageDetails(SMSMessage smsMessage, IDDInfoDescriptor recipientInfo, string recipientNumber, bool sentSuccessfully, IDDInfoDescriptor rootInfo)
        {
            // Several of these details can share one SMSMessage, one per recipient number, each
            // with its own success flag.
            this.SMSMessage = smsMessage;
            this.RecipientInfo = recipientInfo;
            this.RecipientNumber = recipientNumber;
            this.SentSuccessfully = sentSuccessfully;
            // RootInfo is the model all sent messages are grouped under, such as a case or client.
            // It may differ from RecipientInfo.
            RootInfo = rootInfo;
        }

        /// <summary>
        /// The sms message that has been sent
        /// </summary>
        public SMSMessage SMSMessage { get; private set; }
        /// <summary>
        /// The recipient information descriptor used to determine what 
        /// type of information the message was ssent to and was associated with
        /// </summary>
        public IDDInfoDescriptor RecipientInfo { get; private set; }
        /// <summary>
        /// The root model to associate all of the sent messages with
        /// </summary>
        public IDDInfoDescriptor RootInfo { get; private set; }
        /// <summary>
        /// The  number that the sms was sent to
        /// </summary>
        public string RecipientNumber { get; private set; }
        /// <summary>
        /// Wether or not it was sent successfully
        /// </summary>
        public bool SentSuccessfully { get; private set; }
    }
}
