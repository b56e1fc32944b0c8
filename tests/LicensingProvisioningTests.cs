/*
 * Runs the provisioning service against an in-memory configuration store and a recording licensed
 * service, with no server answering, and checks which licence the service is handed. Each test
 * writes the site settings file, starts the service through IServiceLifeCycle, registers the
 * licensed service and waits on its change counter. The service is stopped in a finally block, so
 * a failed assertion still stops it. LicensedService counts OnChanged calls with a semaphore, so a
 * test waits for an exact number of notifications rather than sleeping.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Threading;
using IxmeVex.Infrastructure.Licensing.Interface;
using IxmeVex.Infrastructure.Licensing.Provisioning;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.Service.Infrastructure.Interface;
using Xunit;

namespace Program.Tests
{
    // 089: the on-premises licence provisioning with no licensing server here (its address, the
    // StatusServiceUri setting in App.config, is a port of this machine that nothing listens on).
    public class LicensingProvisioningTests
    {
        /// <summary>
        /// Used both as the registered provider name and as the key in the cached licence
        /// dictionary.
        /// </summary>
        const string ServiceName = "Accounting";

        // The licensed service: records the licences the provisioning hands it.
        class LicensedService : ILicensedService
        {
            /// <summary>
            /// GetGraceLicense returns this value as it is; null stands for a service with no grace
            /// licence.
            /// </summary>
            public LicenseDataSet Grace;
            public readonly List<LicenseDataSet> Changed = new List<LicenseDataSet>();
            public LicenseDataSet Expired;
            public readonly ManualResetEventSlim ExpiredSignal = new ManualResetEventSlim();
            /// <summary>
            /// Each OnChanged call releases one count, and WaitForChanges takes one count per
            /// expected change.
            /// </summary>
            readonly SemaphoreSlim changes = new SemaphoreSlim(0);

            public void OnChanged(LicenseDataSet license)
            {
                lock (Changed) Changed.Add(license);
                changes.Release();
            }

            public void OnExpired(LicenseDataSet license)
            {
                Expired = license;
                ExpiredSignal.Set();
            }

            public LicenseDataSet GetGraceLicense() => Grace;

            /// <summary>
            /// Each expected change has its own 20 second limit, so waiting for two changes can
            /// take up to 40 seconds. The method returns false at the first timeout. Counts already
            /// taken are consumed, so a later call waits only for new changes.
            /// </summary>
            public bool WaitForChanges(int count)
            {
                for (var i = 0; i < count; i++)
                {
                    if (!changes.Wait(TimeSpan.FromSeconds(20))) return false;
                }
                return true;
            }
        }

        // The server's configuration store, where the provisioning keeps its licence cache.
        class ConfigurationStore : IConfigurationService
        {
            public readonly Dictionary<string, string> Data = new Dictionary<string, string>();

            public ConfigurationSetting GetConfig(ConfigScopeType scope, string configName, string context, long? userId)
            {
                // The key is scope, name and context joined with no separator; userId is ignored.
                // For example, the global scope, the LocalCache name and "Global" form one key. A
                // missing key gives null rather than an exception.
                lock (Data) return Data.TryGetValue(scope + configName + context, out var data) ? new ConfigurationSetting { ConfigData = data } : null;
            }

            public ConfigurationSetting SaveConfig(ConfigScopeType scope, string configName, string context, string configData, long? userId)
            {
                lock (Data) Data[scope + configName + context] = configData;
                return new ConfigurationSetting { ConfigData = configData };
            }

            /// <summary>
            /// A call to any of these members fails the test with NotSupportedException.
            /// </summary>
            public ConfigurationSetting[] GetAllConfig(ConfigScopeType[] scopes, long? userId) => throw new NotSupportedException();
            public ConfigurationSetting[] FindConfigs(ConfigScopeType scope, string configName, string context, long? userId) => throw new NotSupportedException();
            public string GetSqlDbConnectionString() => throw new NotSupportedException();
            public void DeleteConfig(ConfigScopeType scope, string configName, string context, long? userId) => throw new NotSupportedException();
        }

        /// <summary>
        /// The Config folder sits beside the test program's own configuration file.
        /// </summary>
        static readonly string ConfigFolder = Path.Combine(Path.GetDirectoryName(
            ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath), "Config");

        /// <summary>
        /// SiteID and Timestamp are new on each call, so Timestamp tells licences apart. Each
        /// licence was issued a day ago and expires daysLeft days from now, so a negative value
        /// gives an already expired licence.
        /// </summary>
        static LicenseDataSet License(int daysLeft) => new LicenseDataSet
        {
            SiteID = Guid.NewGuid(), ServiceName = ServiceName, IssuedOn = DateTime.UtcNow.AddDays(-1),
            ExpiresOn = DateTime.UtcNow.AddDays(daysLeft), Timestamp = Guid.NewGuid().ToByteArray()
        };

        // The site's provisioning settings (Config\ProvisioningSettings.xml beside the program's config). The
        // services of earlier tests may still be reading it, so the write is tried again for a while.
        static void WriteSiteSettings(Guid siteId)
        {
            Directory.CreateDirectory(ConfigFolder);
            // Tries at most 51 times, 100 ms apart. Once attempt reaches 50 the filter no longer
            // matches, and the IOException propagates.
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    File.WriteAllText(Path.Combine(ConfigFolder, "ProvisioningSettings.xml"),
                        SerializationUtils.GetString(new ProvisioningServerInfo { Name = "Test site", SiteID = siteId }));
                    return;
                }
                catch (IOException) when (attempt < 50)
                {
                    Thread.Sleep(100);
                }
            }
        }

        // What the service gets after registering and the first check: the cached licence when there is
        // one, else its own grace licence (none when it has none); an expired one is reported expired.
        [Theory]
        [InlineData(false, false, 30, "grace", false)]
        [InlineData(false, false, -1, "grace", true)]
        [InlineData(false, false, null, null, false)]
        [InlineData(true, true, 30, "cached", false)]
        public void ServiceGetsTheCachedOrGraceLicenceWhenNoServerAnswers(bool siteIdSet, bool cached, int? graceDaysLeft, string expected, bool expired)
        {
            // Guid.Empty stands for a site whose ID is not set.
            WriteSiteSettings(siteIdSet ? Guid.NewGuid() : Guid.Empty);

            var store = new ConfigurationStore();
            var cachedLicense = License(10);
            if (cached)
            {
                // Stores a packed dictionary from service name to licence under global scope, in
                // the same store the provisioning service reads.
                store.SaveConfig(ConfigScopeType.GlobalScope, "IxmeVex.Infrastructure.Licensing.LocalCache", "Global",
                    LANBEREX.Infrastructure.Library.Configuration.ConfigurationUtils.Pack(new Dictionary<string, LicenseDataSet> { { ServiceName, cachedLicense } }), null);
            }

            var service = new LicensedService { Grace = graceDaysLeft.HasValue ? License(graceDaysLeft.Value) : null };
            var provisioning = new ProvisioningService { ConfigurationService = store };
            var lifeCycle = (IServiceLifeCycle)provisioning;
            // Started before RegisterProvider.
            lifeCycle.Start();
            try
            {
                provisioning.RegisterProvider(ServiceName, service);

                // Two changes are expected: first the grace licence, or null when there is none,
                // then the licence after the first check.
                Assert.True(service.WaitForChanges(2));
                // Assert.Same also passes when both values are null, as in the row with no grace
                // licence.
                Assert.Same(service.Grace, service.Changed[0]);
                var license = service.Changed[1];
                // Timestamps are compared because the cached licence may come back as a different
                // object. The null-conditional covers the rows with no grace licence.
                Assert.Equal(expected == "grace" ? service.Grace?.Timestamp : expected == "cached" ? cachedLicense.Timestamp : null, license?.Timestamp);
                // Waits up to 20 s when expiry is expected. Otherwise it allows 500 ms for no
                // expiry to be reported.
                Assert.Equal(expired, service.ExpiredSignal.Wait(expired ? 20000 : 500));
                Assert.Same(expired ? license : null, service.Expired);
            }
            finally
            {
                lifeCycle.Stop();
            }
        }

        // The server console's "CheckLicense" command checks the licences again at once.
        [Fact]
        public void ConsoleCheckLicenseCommandChecksAgain()
        {
            WriteSiteSettings(Guid.Empty);
            var service = new LicensedService { Grace = License(30) };
            var provisioning = new ProvisioningService { ConfigurationService = new ConfigurationStore() };
            var lifeCycle = (IServiceLifeCycle)provisioning;
            var console = (IConsoleModule)provisioning;
            lifeCycle.Start();
            try
            {
                provisioning.RegisterProvider(ServiceName, service);
                Assert.True(service.WaitForChanges(2));

                // An unknown command returns -1 and puts the refusal text in the out parameter.
                Assert.Equal(-1, console.Process(new[] { "Restart" }, out var refused));
                Assert.Equal("Unrecognised command", refused);
                // CheckLicense returns 0, and one more change is expected after the two from
                // registration.
                Assert.Equal(0, console.Process(new[] { "CheckLicense" }, out _));
                Assert.True(service.WaitForChanges(1));
            }
            finally
            {
                lifeCycle.Stop();
            }
        }
    }
}
