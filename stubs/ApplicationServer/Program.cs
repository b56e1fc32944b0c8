// Stand-in for the accounting application server (not in the tree, not rebuilt): the program that hosts its
// services on this machine until it is stopped.
using System;
using System.Configuration;
using System.Linq;
using System.Threading;

namespace ApplicationServer
{
    public static class Program
    {
        public static void Main()
        {
            var users = ConfigurationManager.AppSettings.AllKeys.Where(k => k.StartsWith("user:"))
                .ToDictionary(k => k.Substring("user:".Length), k => ConfigurationManager.AppSettings[k]);
            using (ApplicationServerHost host = ApplicationServerHost.Open(new Uri(ConfigurationManager.AppSettings["ServiceEndPoint"]), users))
            {
                Console.WriteLine("Application server stand-in listening at {0}", host.BaseAddress);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
