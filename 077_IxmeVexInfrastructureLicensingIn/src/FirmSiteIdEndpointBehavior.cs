using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Security;

namespace IxmeVex.Infrastructure.Licensing.Interface
{
    /// <summary>
    /// Endpoint behavior that passes a FirmSiteID with each message.
    /// </summary>
    public class FirmSiteIdEndpointBehavior : IEndpointBehavior, IClientMessageInspector, IDispatchMessageInspector
    {

        /// <summary>
        /// The header name and namespace are shared by the client side (BeforeSendRequest) and the
        /// server side (GetFirmSiteID), so both must match exactly or the server cannot find the
        /// header.
        /// </summary>
        private const string FirmSiteIdHeader = "FirmSiteID";
        private const string HeaderNS = "urn:licensing-infrastructure-pevolve:firm-site-id-endpoint-behavior";
        /// <summary>
        /// This is static, so one value serves every instance and channel in the process. The last
        /// call to SpecifyFirmSiteID applies to all later requests.
        /// </summary>
        private static Guid _firmSiteId;

        #region IEndpointBehavior Members

        /// <summary>
        /// Do nothing.
        /// </summary>
        /// <param name="endpoint">the endpoint</param>
        /// <param name="bindingParameters">the parameters</param>
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        /// <summary>
        /// Do nothing
        /// </summary>
        /// <param name="endpoint">the endpoint</param>
        /// <param name="clientRuntime">the runtime</param>
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        /// <summary>
        /// Do nothing.
        /// </summary>
        /// <param name="endpoint">the endpoint</param>
        /// <param name="endpointDispatcher">the dispatcher</param>
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        /// <summary>
        /// Do nothing.
        /// </summary>
        /// <param name="endpoint">the endpoint</param>
        public void Validate(ServiceEndpoint endpoint)
        {
        }

        #endregion

        #region IClientMessageInspector Members

        /// <summary>
        /// Do nothing.
        /// </summary>
        /// <param name="reply">the reply message</param>
        /// <param name="correlationState">state of the correlation</param>
        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        /// <summary>
        /// Add a message header to the message.
        /// </summary>
        /// <param name="request">the request</param>
        /// <param name="channel">the channel</param>
        /// <returns>the message with the header added</returns>
        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            // Guid.Empty means no ID has been specified, so no header is added. On the server,
            // GetFirmSiteID then faults with "Cannot determine Firm Site ID".
            if (_firmSiteId != Guid.Empty)
            {
                var header = MessageHeader.CreateHeader(FirmSiteIdHeader, HeaderNS, _firmSiteId);
                request.Headers.Add(header);
            }
            // No correlation state is needed because AfterReceiveReply does nothing with it.
            return null;

        }

        #endregion

        #region IDispatchMessageInspector Members

        /// <summary>
        /// Do nothing.
        /// </summary>
        /// <param name="request">request being filtered</param>
        /// <param name="channel">channel being used</param>
        /// <param name="instanceContext">the instance</param>
        /// <returns>null</returns>
        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {

            return null;

        }

        /// <summary>
        /// Do nothing.
        /// </summary>
        /// <param name="reply"></param>
        /// <param name="correlationState"></param>
        public void BeforeSendReply(ref Message reply, object correlationState)
        {
        }

        #endregion

        /// <summary>
        /// Returns firm site ID from the incoming headers.
        /// </summary>
        /// <returns>a Guid</returns>
        public static Guid GetFirmSiteID()
        {
            // This only works inside a service operation, where OperationContext.Current is set.
            // Called elsewhere, Current is null.
            var index = OperationContext.Current.IncomingMessageHeaders.FindHeader(FirmSiteIdHeader, HeaderNS);
            // FindHeader returns -1 when no header with this name and namespace is present.
            if (index != -1)
            {
                var siteId = OperationContext.Current.IncomingMessageHeaders.GetHeader<Guid>(index);
                // A header that carries Guid.Empty is rejected separately from a missing header,
                // so the two cases give different fault messages.
                if (siteId == Guid.Empty) throw FaultUtils.CreateFaultException(new AuthenticationFault("Firm Site ID not specified"));
                return siteId;
            }
            throw FaultUtils.CreateFaultException(new AuthenticationFault("Cannot determine Firm Site ID"));
        }

        /// <summary>
        /// Sets firm site id to be used in this channel
        /// </summary>
        /// <param name="value">firm site id</param>
        public static void SpecifyFirmSiteID(Guid value)
        {
            // Passing Guid.Empty stops the header from being sent on later requests.
            _firmSiteId = value;
        }
    }
}
