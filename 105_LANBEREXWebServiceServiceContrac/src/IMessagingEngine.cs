using System.ServiceModel;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.WebService.ServiceContracts.Exceptions;

namespace LANBEREX.WebService.ServiceContracts {
    /// <summary>
    /// MessagingEngine interface.
    /// </summary>
    /// <remarks>
    /// A Messaging Engine knows how to send a single message of a certain type.
    /// </remarks>
    public interface IMessagingEngine {

        /// <summary>
        /// Gets an unique name identifying an implementation.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Method to send a email message.
        /// </summary>
        /// <param name="message">The Email message.</param>
        /// <returns>The MessageStatusInfo.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        MessageStatusInfo SendMail(EMailMessage message);

        /// <summary>
        /// Method to send a email message with specific SMTP settings.
        /// </summary>
        /// <param name="message">The Email message.</param>
        /// <param name="config">The SMTP configuration.</param>
        /// <returns>The MessageStatusInfo.</returns>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        MessageStatusInfo SendMailWithSpecificSettings(EMailMessage message, SMTPConfig config);

        /// <summary>
        /// Method to send a test email.
        /// </summary>
        /// <param name="recipient">Email Address of recipient.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        void SendTestEmail(string recipient);
    }
}
