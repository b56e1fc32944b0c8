using System.ServiceModel;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.WebService.ServiceContracts.Exceptions;

namespace LANBEREX.WebService.ServiceContracts {

    /// <summary>
    /// Contract for sending e-mail through registered messaging engines. It mirrors the send
    /// operations of IMessagingEngine and adds RegisterMessagingEngine, so a new send operation on
    /// the engine needs a matching one here.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IMessagingService
    {

        /// <summary>
        /// Method to register messaging engine.
        /// </summary>
        /// <param name="engine">The IMessagingEngine object.</param>
        [OperationContract]
        [DataContractSerializerBehavior]
        [FaultContract(typeof(BusinessCoreFault))]
        void RegisterMessagingEngine(IMessagingEngine engine);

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
