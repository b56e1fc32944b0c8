using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using CMS.Business.Process;
using CMS.Business.Util;
using CMS.Config;
using Xunit;

namespace Program.Tests
{
    // The CMS server's start (CMSServer/): the program runs under Mono from a copy of its folder with its
    // config on a free port, and is reached through SessionResolver as the desktop reaches it.
    [Collection("CMS settings")]
    public class ServerStartTests
    {
        static string ReadLog(string file)
        {
            if (!File.Exists(file))
                return string.Empty;
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        // No SQL Server is here: the server publishes its process sessions, pings its master and then waits at
        // the database connection, as ConnectionManager does, before any component session is published.
        [Fact]
        public void TheServerPublishesItsProcessSessionsAndWaitsForTheDatabase()
        {
            string bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../CMSServer/bin/Debug/net48"));
            string dir = Path.Combine(Path.GetTempPath(), "cmsserver-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string file in Directory.GetFiles(bin, "*.dll").Concat(new[] { Path.Combine(bin, "CMSServer.exe"), Path.Combine(bin, "CMSServer.exe.config") }))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
            listener.Stop();
            string configFile = Path.Combine(dir, "CMSServer.exe.config");
            File.WriteAllText(configFile, File.ReadAllText(configFile).Replace("\"8090\"", "\"" + port + "\""));

            if (ChannelServices.GetChannel("server-start") == null)
                ChannelServices.RegisterChannel(new TcpClientChannel("server-start", null), false);
            CMSConfigurationSettings.AppSettings["cms.domain"] = "CMS";

            Process server = Process.Start(new ProcessStartInfo("mono", "CMSServer.exe") { WorkingDirectory = dir, UseShellExecute = false });
            try
            {
                string logFile = Path.Combine(dir, "CMSServer.log");
                for (int i = 0; i < 120 && !ReadLog(logFile).Contains("Retrying database connection"); i++)
                    Thread.Sleep(1000);
                string log = ReadLog(logFile);
                Assert.Contains("URI: CMS.MasterProcessMgmtSession", log);
                Assert.Contains("URI: CMS.CMSServerProcessMgmtSession", log);
                Assert.Contains("Successfully pinged master process mgmt session", log);
                Assert.Contains("Failed initial connection to database", log);
                Assert.DoesNotContain("URI: CMS.UserMgmtSession", log);

                var process = (IProcessMgmtSession)SessionResolver.Resolve(typeof(IProcessMgmtSession), "localhost", port, ProcessConstants.CMS_SERVER_PROCESS_MGMT_SESSION);
                Assert.True(process.Ping());
                Assert.Equal(ServerStatus.Starting, process.ServerStatus);
                var master = (IMasterProcessMgmtSession)SessionResolver.Resolve(typeof(IMasterProcessMgmtSession), "localhost", port, ProcessConstants.MASTER_PROCESS_MGT_SESSION);
                Assert.Null(master.GetRegisteredServices());
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
                Directory.Delete(dir, true);
            }
        }
    }
}
