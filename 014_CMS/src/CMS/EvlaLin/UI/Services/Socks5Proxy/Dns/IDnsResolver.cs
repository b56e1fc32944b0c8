/*
 * Contract for resolving a host name to an IPAddress.
 */
using System.Net;

namespace CMS.EvlaLin.UI.Services.Socks5Proxy.Dns
{
    public interface IDnsResolver
    {
        IPAddress TryResolve(string hostname);
    }
}
