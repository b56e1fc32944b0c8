using System.ServiceModel;
using System.ServiceModel.Channels;

namespace LANBEREX.Infrastructure.Library.WCF
{
    /// <summary>
    /// The channel factory of the service proxies, for a binding (e.g. a SecuredNetTcpBinding)
    /// and an endpoint address.
    /// </summary>
    public class SecuredChannelFactory<TChannel> : ChannelFactory<TChannel>
    {
        public SecuredChannelFactory(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }
    }
}
