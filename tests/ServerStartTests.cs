using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using CMS.Business.DataDriven.Case;
using CMS.Business.Exceptions;
using CMS.Business.Process;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Data.Case;
using Xunit;

namespace Program.Tests
{
    // The CMS server's start (CMSServer/): the program runs under Mono from a copy of its folder with its
    // config on free ports, and is reached through SessionResolver as the desktop reaches it; its database is the
    // SQL Server stand-in (stubs/SqlServer), started as the README starts it, or nothing.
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

        static string FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
            listener.Stop();
            return port;
        }

        // A copy of a program's build folder (but what its runs left there) in a new folder, its config's values replaced.
        static string CopyProgram(string project, string config, params string[] replacements)
        {
            string bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../..", project, "bin/Debug/net48"));
            string dir = Path.Combine(Path.GetTempPath(), "cmsserver-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(bin, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".pdb") && !f.EndsWith(".log") && !f.Contains(".sqlite")))
            {
                string copy = Path.Combine(dir, file.Substring(bin.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            string configFile = Path.Combine(dir, config);
            string text = File.ReadAllText(configFile);
            for (int i = 0; i < replacements.Length; i += 2)
                text = text.Replace(replacements[i], replacements[i + 1]);
            File.WriteAllText(configFile, text);
            return dir;
        }

        static string WaitForLog(string file, string line)
        {
            for (int i = 0; i < 180 && !ReadLog(file).Contains(line); i++)
                Thread.Sleep(1000);
            return ReadLog(file);
        }

        static void Stop(Process process, string dir)
        {
            process.Kill();
            process.WaitForExit();
            Directory.Delete(dir, true);
        }

        static T Resolve<T>(string port, string name)
        {
            RegisterChannel();
            CMSConfigurationSettings.AppSettings["cms.domain"] = "CMS";
            return (T)SessionResolver.Resolve(typeof(T), "localhost", port, name);
        }

        // The client channel through which this process reaches the started server.
        internal static void RegisterChannel()
        {
            if (ChannelServices.GetChannel("server-start") == null)
                ChannelServices.RegisterChannel(new TcpClientChannel("server-start", null), false);
        }

        // The stand-in (on a new database made from CMSServer/Schema.sql) and the server on it, each from a copy of its
        // folder on free ports, as the README starts them; stopped when disposed. The server's log when it started.
        internal static IDisposable StartOnStandIn(out string port, out string log)
        {
            string sqlPort = FreePort();
            port = FreePort();
            string sqlDir = CopyProgram("stubs/SqlServer", "SqlServer.exe.config", "\"1433\"", "\"" + sqlPort + "\"");
            string schema = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../CMSServer/Schema.sql"));
            Process sql = Process.Start(new ProcessStartInfo("mono", "SqlServer.exe \"" + schema + "\"") { WorkingDirectory = sqlDir, UseShellExecute = false, RedirectStandardOutput = true });
            sql.BeginOutputReadLine();
            string dir = CopyProgram("CMSServer", "CMSServer.exe.config", "\"8090\"", "\"" + port + "\"", "localhost,1433;", "localhost," + sqlPort + ";");
            Process server = Process.Start(new ProcessStartInfo("mono", "CMSServer.exe") { WorkingDirectory = dir, UseShellExecute = false, EnvironmentVariables = { ["MONO_IOMAP"] = "all" } });
            log = WaitForLog(Path.Combine(dir, "CMSServer.log"), "Process Manager started successfully");
            return new DesktopJobsTests.Restore(() =>
            {
                Stop(server, dir);
                Stop(sql, sqlDir);
            });
        }

        // A case's history, as the server's data session makes its table ready on the stand-in's new database, keeps a second
        // entry of the same case beside the first.
        [Fact]
        public void ACaseKeepsEachEntryOfItsHistory()
        {
            string sqlPort = FreePort();
            string sqlDir = CopyProgram("stubs/SqlServer", "SqlServer.exe.config", "\"1433\"", "\"" + sqlPort + "\"");
            string schema = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../CMSServer/Schema.sql"));
            Process sql = Process.Start(new ProcessStartInfo("mono", "SqlServer.exe \"" + schema + "\"") { WorkingDirectory = sqlDir, UseShellExecute = false, RedirectStandardOutput = true });
            sql.BeginOutputReadLine();
            FieldInfo connection = typeof(ConnectionManager).GetField("connectionString", BindingFlags.Instance | BindingFlags.NonPublic);
            FieldInfo initialised = typeof(ConnectionManager).GetField("initialised", BindingFlags.Instance | BindingFlags.NonPublic);
            object before = connection.GetValue(ConnectionManager.GetInstance()), wasInitialised = initialised.GetValue(ConnectionManager.GetInstance());
            try
            {
                CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(ServerStartTests)));
                ConnectionManager.GetInstance().InitialiseWithConnectionString("Data Source=localhost," + sqlPort + ";Initial Catalog=CMS;User ID=cms;Password=cms;Connect Timeout=5");
                var history = new CaseHistorySqlDataSession();
                history.Create(new CaseHistoryInfo(CaseHistoryInfo.Operations.CREATED) { CaseId = 1 });
                history.Create(new CaseHistoryInfo(CaseHistoryInfo.Operations.NOTE) { CaseId = 1 });
                Assert.Equal(2, history.FindByCaseID(1).Count);
            }
            finally
            {
                connection.SetValue(ConnectionManager.GetInstance(), before);
                initialised.SetValue(ConnectionManager.GetInstance(), wasInitialised);
                UidGenerater unused;
                ((System.Collections.Concurrent.ConcurrentDictionary<string, UidGenerater>)typeof(UidGenerater).GetField("instanceDict", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).TryRemove("uid", out unused);
                Stop(sql, sqlDir);
            }
        }

        // With no database the server publishes its process sessions, pings its master and then waits at the database
        // connection, as ConnectionManager does, before any component session is published.
        [Fact]
        public void TheServerPublishesItsProcessSessionsAndWaitsForTheDatabase()
        {
            string port = FreePort();
            string dir = CopyProgram("CMSServer", "CMSServer.exe.config", "\"8090\"", "\"" + port + "\"", "localhost,1433;", "localhost," + FreePort() + ";");
            Process server = Process.Start(new ProcessStartInfo("mono", "CMSServer.exe") { WorkingDirectory = dir, UseShellExecute = false });
            try
            {
                string log = WaitForLog(Path.Combine(dir, "CMSServer.log"), "Retrying database connection");
                Assert.Contains("URI: CMS.MasterProcessMgmtSession", log);
                Assert.Contains("URI: CMS.CMSServerProcessMgmtSession", log);
                Assert.Contains("Successfully pinged master process mgmt session", log);
                Assert.Contains("Failed initial connection to database", log);
                Assert.DoesNotContain("URI: CMS.UserMgmtSession", log);

                var process = Resolve<IProcessMgmtSession>(port, ProcessConstants.CMS_SERVER_PROCESS_MGMT_SESSION);
                Assert.True(process.Ping());
                Assert.Equal(ServerStatus.Starting, process.ServerStatus);
                Assert.Null(Resolve<IMasterProcessMgmtSession>(port, ProcessConstants.MASTER_PROCESS_MGT_SESSION).GetRegisteredServices());
            }
            finally
            {
                Stop(server, dir);
            }
        }

        // On the stand-in's new database (made from CMSServer/Schema.sql) the start runs its upgrades, publishes its
        // component sessions and reaches Normal; a logon through SessionResolver is then refused by the licence check.
        [Fact]
        public void TheServerStartsOnTheStandInDatabaseAndALogonIsRefusedByTheLicenceCheck()
        {
            string port, log;
            using (StartOnStandIn(out port, out log))
            {
                Assert.Contains("Established an initial connection to the database", log);
                Assert.Contains("Running standalone upgrade", log);
                Assert.Contains("URI: CMS.UserMgmtSession", log);
                Assert.Contains("Process Manager started successfully", log);

                Assert.Equal(ServerStatus.Normal, Resolve<IProcessMgmtSession>(port, ProcessConstants.CMS_SERVER_PROCESS_MGMT_SESSION).ServerStatus);
                var users = Resolve<IUserMgmtSession>(port, UserMgmtSessionName.NAME);
                Assert.Equal("admin", users.GetUserByID(1).Name);
                var refusal = Assert.Throws<NoLicenseLogonException>(() => users.Logon("admin", "admin", Environment.MachineName, "Program.Tests"));
                Assert.Equal("No valid licence is installed on the server.", refusal.Message);
            }
        }
    }
}
