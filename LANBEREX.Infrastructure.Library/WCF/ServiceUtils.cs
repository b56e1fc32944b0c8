using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace LANBEREX.Infrastructure.Library.WCF
{
    /// <summary>
    /// The bindings the clients use for the application services.
    /// </summary>
    public static class ServiceUtils
    {
        /// <summary>
        /// net.tcp without channel security, with large quotas.
        /// </summary>
        public static Binding GetDefaultBinding()
        {
            return new SecuredNetTcpBinding();
        }

        /// <summary>
        /// The default binding, for signing in.
        /// </summary>
        public static Binding GetAuthenticationBinding()
        {
            return new SecuredNetTcpBinding();
        }

        /// <summary>
        /// The default binding with streamed transfer and long timeouts, for downloading update
        /// packages.
        /// </summary>
        public static Binding GetApplicationUpdaterBinding()
        {
            return new SecuredNetTcpBinding
            {
                TransferMode = TransferMode.Streamed,
                SendTimeout = TimeSpan.FromMinutes(30),
                ReceiveTimeout = TimeSpan.FromMinutes(30)
            };
        }
    }
}
