using System;
using System.Diagnostics;
using System.Threading;
using LANBEREX.Infrastructure.Interface.Services;

namespace LANBEREX.Infrastructure.Library.EntLib
{
    /// <summary>
    /// A trace listener that sends what is traced to the application server's remote logging service, once a
    /// module has set that service.
    /// </summary>
    public class ServerTraceListener : TraceListener
    {
        public static IRemoteLoggingService RemoteLoggingService { get; set; }

        public override void Write(string message)
        {
            Send(message);
        }

        public override void WriteLine(string message)
        {
            Send(message);
        }

        private static void Send(string message)
        {
            IRemoteLoggingService service = RemoteLoggingService;
            if (service == null)
            {
                return;
            }
            service.LogMessage(Thread.CurrentPrincipal.Identity.Name, Process.GetCurrentProcess().ProcessName,
                Environment.MachineName, AppDomain.CurrentDomain.FriendlyName, Environment.OSVersion.ToString(), message);
        }
    }
}
