using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace LANBEREX.SmartClient.Infrastructure.Library
{
    /// <summary>This machine's network addresses.</summary>
    public static class NetUtils
    {
        /// <summary>The addresses of the network interfaces that are up.</summary>
        public static IPAddress[] GetInterfaces()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(ni => ni.OperationalStatus == OperationalStatus.Up)
                .SelectMany(ni => ni.GetIPProperties().UnicastAddresses.Select(a => a.Address))
                .ToArray();
        }
    }
}
