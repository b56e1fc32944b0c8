using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using System.Threading;
using CMS.Business.Archive.Util;
using CMS.Business.Security;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Remoting.Shared;
using CMS.Remoting.Util;
using CMS.Security.Shared;
using CMS.Util;
using Xunit;

namespace Program.Tests
{
    /// <summary>A server session that tells who called it, as the server sessions read it.</summary>
    public class WhoAmIMgmtSession : MarshalByRefObject
    {
        public int CallerId() { return UserLogonContextHelper.LoggedOnUserId; }
    }

    // 117, 026, 027, 031, 008 and CMSRemotingSharedLibrary: the business core that runs without SQL Server
    // (settings, index-queue hours, session lookup and publishing through the sink providers, access lists, formulas,
    // compression, encryption and password hashes).
    [Collection("CMS settings")]
    public class BusinessCoreTests
    {
        static readonly object configLock = new object();
        static string settingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BusinessCore.config");
        static int port;

        static BusinessCoreTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(BusinessCoreTests)));
        }

        // The settings of a process on this machine, with a free port and an override file, loaded once.
        static void LoadSettings()
        {
            lock (configLock)
            {
                if (port != 0)
                    return;
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                string overrideFile = Path.Combine(Path.GetTempPath(), "core13-" + Guid.NewGuid(), "override.config");
                Directory.CreateDirectory(Path.GetDirectoryName(overrideFile));
                File.WriteAllText(overrideFile, "<configuration><appSettings><add key=\"cms.port\" value=\"1\" />"
                    + "<add key=\"cms.indexqueue.process.busy\" value=\"45\" /></appSettings></configuration>");
                string main = File.ReadAllText(settingsFile).Replace("\"cms.port\" value=\"0\"", "\"cms.port\" value=\"" + port + "\"");
                string mainFile = Path.Combine(Path.GetDirectoryName(overrideFile), "main.config");
                File.WriteAllText(mainFile, main);
                CMSConfigurationSettings.InitWithConfigFile(mainFile, overrideFile);
                SessionTable.Instance.Table = new Dictionary<string, string>();
            }
        }

        [Fact]
        public void SettingsFileIsReadAndTheOverrideFileWinsButNotForThePort()
        {
            LoadSettings();
            Assert.Equal(45, CMSConfigurationSettings.GetConfigInt("cms.indexqueue.process.busy", 0));
            Assert.Equal(port, CMSConfigurationSettings.GetConfigInt("cms.port", 0));
            Assert.DoesNotContain("%INSTALLPATH%", CMSConfigurationSettings.GetConfigString("cms.data.root", ""));
            Assert.True(CMSConfigurationSettings.GetConfigBoolean("cms.debug.formulas", true));
            Assert.Equal("fallback", CMSConfigurationSettings.GetConfigString("cms.not.there", "fallback"));
        }

        // Settings files write decimals with a dot, as the code's own defaults do.
        [Fact]
        public void ADecimalSettingIsReadAlikeOnAMachineThatWritesDecimalsWithAComma()
        {
            CMSConfigurationSettings.AppSettings["cms.max.search.properties.percentage"] = "0.8";
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal(0.8, CMSConfigurationSettings.GetConfigDouble("cms.max.search.properties.percentage", 0.25));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void IndexQueueWorksInItsQuietHoursOrOnUrgentItems()
        {
            LoadSettings();
            var state = CMS.Business.Search.SearchQueueConfigState.Instance;
            state.Load();
            Assert.Equal(45, state.QueueAmountBusy);
            int hour = DateTime.Now.Hour;
            state.QuietStart = hour;
            state.QuietEnd = hour + 1;
            Assert.True(state.InOptimalTimeRange());
            state.QuietStart = (hour + 1) % 24;
            state.QuietEnd = hour;
            Assert.False(state.InOptimalTimeRange(state.BuzyMaxPriority + 1));
            Assert.True(state.InOptimalTimeRange(state.BuzyMaxPriority));
            state.Load();
        }

        [Fact]
        public void ResolvedSessionRunsAsTheCallersLogonContextThroughTheSinks()
        {
            LoadSettings();
            string remoting = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BusinessCoreRemoting.config"));
            string remotingFile = Path.Combine(Path.GetTempPath(), "core13-remoting-" + Guid.NewGuid() + ".config");
            File.WriteAllText(remotingFile, remoting.Replace("port=\"0\"", "port=\"" + port + "\""));
            RemotingConfiguration.Configure(remotingFile, false);
            SessionResolver.RegisterAndPublish(typeof(WhoAmIMgmtSession), "CMS.WhoAmIMgmtSession", WellKnownObjectMode.Singleton);

            IPrincipal before = Thread.CurrentPrincipal;
            try
            {
                var session = SessionResolver.Resolve<WhoAmIMgmtSession>("WhoAmIMgmtSession");
                Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("nobody"), new string[0]);
                Assert.Equal(InfoBase.INVALID_ID, session.CallerId());
                Thread.CurrentPrincipal = new UserLogonContext(new UserLogonIdentity("jsmith", "session-1", 42), new string[0], "tests");
                Assert.Equal(42, session.CallerId());
            }
            finally
            {
                Thread.CurrentPrincipal = before;
            }
        }

        [Fact]
        public void AdminContextReusesTheActiveServiceSession()
        {
            UserSessions.ActiveSessions["core13-admin"] = new UserLogonSession { UserName = "Admin", SessionId = "core13-admin", UserId = 7 };
            UserLogonContext context = new AdminUserLogonContext().CreateContext("tests", "core13-admin");
            Assert.Equal(7, context.UserId);
            Assert.Equal("Admin", context.Identity.Name);
        }

        static UserInfo UserWithRoles(params int[] roleIds)
        {
            var user = new UserInfo();
            foreach (int id in roleIds)
                user.UserRoles.Add(new UserRoleInfo(id, "role" + id, "", 0));
            return user;
        }

        [Fact]
        public void AccessListGrantsOnlyTheOperationsOfTheUsersRoles()
        {
            var acl = new AccessControlList(new List<AccessControlEntry>
            {
                new AccessControlEntry(1, new[] { CrudTypes.READ, CrudTypes.UPDATE }),
                new AccessControlEntry(2, new[] { CrudTypes.DELETE }),
            });
            Assert.True(AccessControlListController.HasPermission(UserWithRoles(1), "Cases", acl, new[] { CrudTypes.READ, CrudTypes.UPDATE }));
            Assert.False(AccessControlListController.HasPermission(UserWithRoles(1), "Cases", acl, new[] { CrudTypes.READ, CrudTypes.DELETE }));
            Assert.True(AccessControlListController.HasPermission(UserWithRoles(1, 2), "Cases", acl, new[] { CrudTypes.READ, CrudTypes.DELETE }));
            Assert.False(AccessControlListController.HasPermission(UserWithRoles(3), "Cases", acl, new[] { CrudTypes.READ }));
            Assert.Throws<CMS.Business.Exceptions.NotAuthorizedException>(() =>
                AccessControlListController.Check(UserWithRoles(3), "Cases", acl, new[] { CrudTypes.READ }));
            Assert.True(AccessControlListController.HasPermission(UserWithRoles(3), "Cases", new AccessControlList(new List<AccessControlEntry>()), new[] { CrudTypes.DELETE }));
        }

        [Fact]
        public void FormulaIsCalculated()
        {
            Assert.Equal("14", CalculationEngine.Instance.CalculateText("2*(3+4)"));
        }

        [Fact]
        public void NumbersInNamesSortByValue()
        {
            var names = new List<string> { "Item 10", "item 9", "Item 1" };
            names.Sort(new NaturalSortComparer());
            Assert.Equal(new[] { "Item 1", "item 9", "Item 10" }, names);
        }

        [Fact]
        public void DocumentAndSerialisedObjectSurviveCompression()
        {
            string folder = Path.Combine(Path.GetTempPath(), "core13-zip-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(folder, "out"));
            File.WriteAllText(Path.Combine(folder, "letter.txt"), "Dear Sir");
            byte[] zipped;
            ZipUtil.CompressRead(out zipped, folder, "letter.txt");
            ZipUtil.DecompressWrite(zipped, Path.Combine(folder, "out"));
            Assert.Equal("Dear Sir", File.ReadAllText(Path.Combine(folder, "out", "letter.txt")));

            var value = new List<string> { "a", "b" };
            Assert.Equal(value, ZipUtil.DecompressSerialisedBytes<List<string>>(ZipUtil.SerialiseAndCompressToBytes(value)));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void TruncatedArchiveIsNotImported()
        {
            string folder = Path.Combine(Path.GetTempPath(), "core13-zip-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(folder, "out"));
            File.WriteAllText(Path.Combine(folder, "letter.txt"), "Dear Sir");
            byte[] zipped;
            ZipUtil.CompressRead(out zipped, folder, "letter.txt");
            Array.Resize(ref zipped, 45);
            Assert.ThrowsAny<Exception>(() => ZipUtil.DecompressWrite(zipped, Path.Combine(folder, "out")));
            Assert.False(File.Exists(Path.Combine(folder, "out", "letter.txt")));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void EncryptedTextComesBackOnlyWithItsKey()
        {
            string secret = SimpleEncrypt.Encrypt("local store", "key-1");
            Assert.NotEqual("local store", secret);
            Assert.Equal("local store", SimpleEncrypt.Decrypt(secret, "key-1"));
            Assert.NotEqual("local store", SimpleEncrypt.Decrypt(secret, "key-2"));
        }

        [Fact]
        public void PasswordHashDependsOnTheSalt()
        {
            Guid salt = Guid.NewGuid();
            Assert.Equal(PasswordAuthenticationUtil.ComputeSaltedHash("secret", salt), PasswordAuthenticationUtil.ComputeSaltedHash("secret", salt));
            Assert.NotEqual(PasswordAuthenticationUtil.ComputeSaltedHash("secret", salt), PasswordAuthenticationUtil.ComputeSaltedHash("secret", Guid.NewGuid()));
            Assert.NotEqual(PasswordAuthenticationUtil.ComputeSaltedHash("secret", salt), PasswordAuthenticationUtil.ComputeSaltedHash("Secret", salt));
        }
    }
}
