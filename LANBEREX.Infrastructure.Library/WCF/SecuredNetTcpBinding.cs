/*
 * A NetTcpBinding that starts with no security and raised message and reader quotas, with one
 * property that chooses between no security and Windows transport security.
 */
using System.ServiceModel;

namespace LANBEREX.Infrastructure.Library.WCF
{
    /// <summary>
    /// The net.tcp binding of the application services, with large message quotas; SecurityMode
    /// switches between no channel security and Windows (SSPI) transport security.
    /// </summary>
    public class SecuredNetTcpBinding : NetTcpBinding
    {
        private ServiceSecurityMode securityMode;

        public SecuredNetTcpBinding()
            : base(System.ServiceModel.SecurityMode.None)
        {
            // The int.MaxValue quotas let messages, strings and arrays reach about 2 GB, while
            // MaxDepth still caps XML nesting at 128 levels.
            this.MaxReceivedMessageSize = int.MaxValue;
            this.MaxBufferPoolSize = int.MaxValue;
            this.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            this.ReaderQuotas.MaxArrayLength = int.MaxValue;
            this.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            this.ReaderQuotas.MaxDepth = 128;
        }

        public ServiceSecurityMode SecurityMode
        {
            get
            {
                return this.securityMode;
            }
            set
            {
                this.securityMode = value;
                if (value == ServiceSecurityMode.Sspi)
                {
                    this.Security.Mode = System.ServiceModel.SecurityMode.Transport;
                    this.Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;
                }
                else
                {
                    // Any value but Sspi turns security off. A Windows credential type set earlier
                    // stays in place but has no effect while Mode is None.
                    this.Security.Mode = System.ServiceModel.SecurityMode.None;
                }
            }
        }
    }
}
