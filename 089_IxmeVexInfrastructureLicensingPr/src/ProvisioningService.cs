/*
 * Keeps a registry of licensed service providers and keeps each one supplied with a license. A
 * dedicated thread does this once a day or whenever it is signalled: it fetches every provider's
 * license from the status service, caches changes in global configuration, and pushes the result
 * to the provider. When the fetch fails it falls back to the cached or grace license. A separate
 * background task posts status telemetry at an interval the server can change, and the server's
 * reply can also trigger a license check. The AutoResetEvent _licensingCheckHandle is the shared
 * wake-up signal, set by registration, console commands, server instructions and Stop. Start loads
 * the license cache before launching the thread, because every license update indexes that cache.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using System.Diagnostics;
using System.Net.Http;
using System.Reflection;
using System.Security.Permissions;
using System.Security.Principal;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.Infrastructure.Library.Unity;
using LANBEREX.Infrastructure.Security;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.Service.Infrastructure.Interface;
using Common.Logging;
using Unity;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using IxmeVex.Infrastructure.Licensing.Interface;
using IxmeVex.Infrastructure.Licensing.Provisioning.Properties;

namespace IxmeVex.Infrastructure.Licensing.Provisioning
{
    /// <summary>
    /// With a single instance and multiple concurrency, one object serves all calls in parallel,
    /// which is why the provider registry is locked.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public class ProvisioningService : IProvisioningService, IServiceLifeCycle, IConsoleModule
    {
        /// <summary>
        /// Both config names are combined with the folder of the executable's config file, so they
        /// do not depend on the working directory.
        /// </summary>
        private const string LicensingConfigFile = "Config\\LicensingSettings.xml";
        private const string ProvisioningConfigFile = "Config\\ProvisioningSettings.xml";
        /// <summary>
        /// Starts at the configured number of minutes (for example, 15 gives 900 s).
        /// ProcessInstructions replaces it when the server sends FutureIntervalInSecs.
        /// </summary>
        private TimeSpan _statusReportInterval = TimeSpan.FromMinutes(Settings.Default.StatusCheckIntervalMins);
        /// <summary>
        /// One day: the longest the license thread sleeps between passes when nothing signals it.
        /// </summary>
        private readonly TimeSpan ProvisioningCheckInterval = new TimeSpan(1, 0, 0, 0);

        #region Dependencies/Injected Properties

        [Dependency]
        public IConfigurationService ConfigurationService { get; set; }

        [Dependency]
        public ManagedContainer ManagedContainer { get; set; }

        [Dependency]
        public IEventBroker EventBroker { get; set; }

        #endregion

        /// <summary>
        /// Keyed by service name, and guarded by locking the dictionary itself, because
        /// registrations arrive on service call threads while the license thread enumerates it.
        /// </summary>
        private IDictionary<string, ILicensedService> _licensedServices;
        /// <summary>
        /// Stays null until Start calls LoadLocalLicenseCache. It is persisted as one packed blob
        /// through ConfigurationService.
        /// </summary>
        private IDictionary<string, LicenseDataSet> _localLicenseCache;
        /// <summary>
        /// Auto-reset: each Set releases one wait and then resets, so several Sets made while a
        /// pass is running collapse into one extra pass.
        /// </summary>
        private AutoResetEvent _licensingCheckHandle;

        /// <summary>
        /// Cancelled by Stop, which ends the status loop and interrupts its interval wait.
        /// </summary>
        private CancellationTokenSource _cancelTokenSrc = new CancellationTokenSource();

        private static ILog Log = LogManager.GetLogger(typeof(ProvisioningService));

        public ProvisioningService()
        {
            _licensingCheckHandle = new AutoResetEvent(false);
            _licensedServices = new Dictionary<string, ILicensedService>();
        }

        #region IProvisioningService Members
        public ProvisioningServerInfo GetSiteInfo()
        {
            return GetClientInfo();
        }

        public LicenseDataSet Request(string serviceName)
        {
            return new LicenseDataSet();
        }

        /// <summary>
        /// A provider registered twice under the same name replaces the earlier one.
        /// </summary>
        public void RegisterProvider(string serviceName, ILicensedService provider)
        {

            Guard.ArgumentNotNull(serviceName, "serviceName");
            Guard.ArgumentNotNull(provider, "provider");

            lock (_licensedServices)
            {
                _licensedServices[serviceName] = provider;
            }

            // The grace license is pushed at once, so the provider can run before the first server
            // check. The call is made outside the lock so that provider code never holds the
            // registry lock.
            provider.OnChanged(provider.GetGraceLicense());

            // Without this, a newly registered provider would wait up to a day for its first real
            // license.
            _licensingCheckHandle.Set(); // Wake up thread and check license immediately.
        }

        public void NotifyEvent(string serviceName, string category, string message)
        {
            NotifyEvent(serviceName, category, message, null);
        }

        /// <summary>
        /// The log line is written synchronously. Both HTTP calls then run on a thread-pool task,
        /// so the caller never waits on the network, and any exception there is only logged. No
        /// event or version report is sent while the site ID is empty.
        /// </summary>
        public void NotifyEvent(string serviceName, string category, string message, string data)
        {
            Log.Info($"License Provisioning Event: {serviceName} ({category}) {message}");

            Task.Run(async () =>
            {
                try
                {
                    var clientInfo = GetClientInfo();
                    if (clientInfo.SiteID == Guid.Empty)
                    {
                        return;
                    }

                    using (var client = new HttpClient())
                    {
                        client.BaseAddress = new Uri(Settings.Default.StatusServiceUri);
                        client.DefaultRequestHeaders.Accept.Clear();
                        client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

                        // The relative path is resolved against the configured base URI. For site
                        // S and service "Foo" it becomes licensing/S/Foo.
                        await client.PostAsJsonAsync("licensing/" + clientInfo.SiteID + "/" + serviceName, new
                        {
                            SiteId = clientInfo.SiteID,
                            EventCategory = category,
                            EventMessage = message,
                            EventData = data
                        });
                    }

                    // A second request reports this component's version information with every
                    // event.
                    using (var client = new HttpClient())
                    {
                        client.BaseAddress = new Uri(Settings.Default.StatusServiceUri);
                        client.DefaultRequestHeaders.Accept.Clear();
                        client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

                        // The informational version comes from the entry assembly and falls back
                        // to an empty string when that attribute is absent.
                        var attrs = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false) as AssemblyInformationalVersionAttribute[];
                        var friendlyVersion = attrs != null && attrs.Length > 0 ? attrs[0].InformationalVersion : string.Empty;

                        // The file and assembly versions, unlike the informational one, are taken
                        // from this executing assembly.
                        var fileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion.ToString();
                        var assemblyVersion =
                            Assembly.GetExecutingAssembly().GetName().Version.ToString();

                        await client.PutAsJsonAsync("site/" + clientInfo.SiteID + "/version", new
                        {
                            SiteId = clientInfo.SiteID,
                            AssemblyVersion = assemblyVersion,
                            FileVersion = fileVersion,
                            FriendlyVersion = friendlyVersion
                        });
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Failed to report event to Licensing server: " + ex.ToString());
                }
            });
        }

        #endregion

        /// <summary>
        /// The site ID is read once, before the loop, so later edits to the provisioning file are
        /// not seen until the loop is restarted.
        /// </summary>
        private void RunStatusCheck()
        {
            var clientInfo = GetClientInfo();
            if (clientInfo.SiteID == Guid.Empty)
            {
                Log.Warn("Site ID not specified, no service status telemetry will be reported");
                return;
            }

            while (!_cancelTokenSrc.IsCancellationRequested)
            {
                try
                {
                    // Exceptions are swallowed here so that one failed cycle cannot end the
                    // reporting loop.
                    CollectAndPostStatus(clientInfo);
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Waiting on the token's handle rather than sleeping lets Stop's Cancel wake
                    // the loop at once. The interval is re-read on every pass, so a
                    // server-supplied interval applies from the next wait.
                    _cancelTokenSrc.Token.WaitHandle.WaitOne(_statusReportInterval);
                }
            }
        }

        /// <summary>
        /// Builds one JSON object with an Application section, one section per status subscriber
        /// and a PowerShell section, then posts it. Each gathering stage has its own try, so a
        /// failure in one stage still lets the remaining data be posted.
        /// </summary>
        private void CollectAndPostStatus(ProvisioningServerInfo clientInfo)
        {
            var data = new Newtonsoft.Json.Linq.JObject();

            // Every post must have a SiteId and it's version
            var attrs = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false) as AssemblyInformationalVersionAttribute[];
            var friendlyVersion = attrs != null && attrs.Length > 0 ? attrs[0].InformationalVersion : string.Empty;

            data["Application"] = new Newtonsoft.Json.Linq.JObject
            {
                { "Version", Assembly.GetExecutingAssembly().GetName().Version.ToString() },
                { "FileVersion", FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion.ToString() },
                { "FriendlyVersion", friendlyVersion }
            };

            // Get 3rd auditing data
            try
            {
                var eventArgs = new ServiceStatusEventArgs();
                // Subscribers fill eventArgs.Data during this synchronous fire, and each non-null
                // entry becomes a top-level section named by its key.
                EventBroker.Fire(this, "event://IxmeVex.Infrastructure.Licensing.Interface.Constants.EventTopicNames.ServiceStatusCheck", eventArgs);

                foreach (var sie in eventArgs.Data)
                {
                    if (sie.Value == null)
                    {
                        continue;
                    }

                    var sd = new Newtonsoft.Json.Linq.JObject();
                    foreach (var item in sie.Value)
                    {
                        sd[item.Key] = item.Value;
                        // A value beginning with "@" is treated as embedded JSON; for example,
                        // "@[1,2]" becomes a JSON array. If parsing fails, the raw string assigned
                        // just above, "@" included, is kept.
                        if (!string.IsNullOrWhiteSpace(item.Value) && item.Value.StartsWith("@"))
                        {
                            try
                            {
                                sd[item.Key] = Newtonsoft.Json.Linq.JToken.Parse(item.Value.Substring(1));
                            }
                            catch
                            {
                            }
                        }
                    }

                    // A key equal to an earlier section, Application included, replaces that
                    // section.
                    data[sie.Key] = sd;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error collecting service status telemetry", ex);
            }

            // Run PowerShell to check bd viability
            try
            {
                using (PowerShell psInstance = PowerShell.Create())
                {
                    // The script is looked up beside this assembly, and its file name comes from
                    // settings.
                    string script = Path.Combine(new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName, Settings.Default.StatusPsScript);
                    string contents = File.ReadAllText(script);
                    psInstance.AddScript(contents);

                    // BinPath is passed as the folder of the executable's config file.
                    var path = Path.GetDirectoryName(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath);
                    psInstance.AddParameter("BinPath", path);

                    Log.DebugFormat("Running PowerShell telemetry script {0}", script);

                    // Only the first output object is used, and each of its properties is
                    // flattened to a string, or to null.
                    PSObject psObject = psInstance.Invoke().FirstOrDefault();
                    if (psObject != null)
                    {
                        var d = new Newtonsoft.Json.Linq.JObject();
                        data["PowerShell"] = d;
                        foreach (PSPropertyInfo property in psObject.Properties)
                        {
                            d[property.Name] = (property.Value != null ? property.Value.ToString() : null);
                        }
                    }
                    else
                    {
                        Log.ErrorFormat("PowerShell telemetry script {0} returned nothing", script);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error collecting service status telemetry from CheckService.ps1", ex);
            }

            // Serialise and POST back to management service
            try
            {
                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(Settings.Default.StatusServiceUri);
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

                    // Result blocks this background thread until the post completes, and transport
                    // errors surface as AggregateException in the outer catch.
                    var resp = client.PostAsJsonAsync($"status/{clientInfo.SiteID}", new StatusMessage
                    {
                        EventTime = DateTimeOffset.Now.ToString(),
                        MachineName = Environment.MachineName,
                        StatusData = JsonConvert.SerializeObject(data)
                    }).Result;

                    // A non-success status throws, so the instructions in the body are skipped and
                    // only the outer error is logged.
                    resp.EnsureSuccessStatusCode();

                    Log.Info("Service telemetry collected and posted");

                    InstructionsMessage instructions = null;
                    try
                    {
                        // An empty or mismatched body is logged and ignored, so a successful post
                        // without instructions changes nothing.
                        instructions = resp.Content.ReadAsAsync<InstructionsMessage>().Result;
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Failed to deserialize service instructions", ex);
                    }

                    if (instructions != null)
                    {
                        ProcessInstructions(instructions);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error posting service telemetry", ex);
            }
        }

        /// <summary>
        /// Applies server instructions. For example, FutureIntervalInSecs = 300 makes the next
        /// status waits 5 minutes, and RefreshLicense wakes the license thread. A value TimeSpan
        /// cannot hold is logged and the old interval is kept.
        /// </summary>
        private void ProcessInstructions(InstructionsMessage instructions)
        {
            if (instructions.FutureIntervalInSecs.HasValue)
            {
                try
                {
                    _statusReportInterval = TimeSpan.FromSeconds(instructions.FutureIntervalInSecs.Value);
                    Log.InfoFormat("Future status reports will take place in {0}s intervals", _statusReportInterval.TotalSeconds);
                }
                catch (Exception ex)
                {
                    Log.Error("Failed to set future status report interval", ex);
                }
            }

            if (instructions.RefreshLicense)
            {
                try
                {
                    _licensingCheckHandle.Set();
                    Log.InfoFormat("License check triggered");
                }
                catch (Exception ex)
                {
                    Log.Error("Failed to trigger license check", ex);
                }
            }
        }

        /// <summary>
        /// The do-while makes the first pass run as soon as the thread starts. Each provider is
        /// handled in its own try, so one failing service does not stop the others.
        /// </summary>
        private void RunLicensingCheck()
        {
            do
            {
                try
                {
                    IList<KeyValuePair<string, ILicensedService>> licensedServices;
                    lock (_licensedServices)
                    {
                        // The registry is copied under the lock so that registrations made during
                        // slow HTTP calls cannot break the enumeration.
                        licensedServices = _licensedServices.ToList();
                    }

                    // The provisioning file is read once per pass and shared by all providers in
                    // that pass.
                    ProvisioningServerInfo clientInfo = GetClientInfo();

                    foreach (KeyValuePair<string, ILicensedService> entry in licensedServices)
                    {
                        try
                        {
                            if (clientInfo.SiteID == Guid.Empty)
                            {
                                Log.Warn("Site ID not set, using grace license. Specify the client's site ID in 'Config\\ProvisioningSettings.xml'");
                                UseLocalCached(entry.Key, entry.Value);
                                continue;
                            }

                            // Determine validate license with lincensing service
                            using (var client = new HttpClient())
                            {
                                client.BaseAddress = new Uri(Settings.Default.StatusServiceUri);
                                client.DefaultRequestHeaders.Accept.Clear();
                                client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                                // This is a blocking GET of licensing/{site}/{service}; HTTP or
                                // JSON errors fall through to the cached fallback below.
                                var str = client.GetStringAsync($"licensing/{clientInfo.SiteID}/{entry.Key}").Result;
                                var license = JsonConvert.DeserializeObject<LicenseDataSet>(str);

                                UseUpdated(entry.Key, entry.Value, license);
                            }

                            // UseUpdated catches its own errors, so this event is sent even when
                            // the provider rejected the license.
                            NotifyEvent(entry.Key, "Info", string.Format("Provisioning license checked against Licensing server on {0:u}", DateTime.UtcNow));
                        }
                        catch (Exception ex)
                        {
                            Log.Error("Failed to retrieve updated license from Licensing server, using locally cache license.", ex);
                            UseLocalCached(entry.Key, entry.Value);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("License check unexpectedly failed", ex);
                }

                // Waits up to a day or until signalled. Stop sets the handle after raising
                // stopRequested, so the loop condition then ends the thread.
                _licensingCheckHandle.WaitOne(ProvisioningCheckInterval);
            } while (!stopRequested);
        }

        /// <summary>
        /// A license is cached and persisted only when nothing is cached yet or the timestamps
        /// differ. Otherwise the cached object is kept and sent. The provider always receives
        /// OnChanged, and OnExpired follows when ExpiresOn is at or before now in UTC.
        /// </summary>
        private void UseUpdated(string serviceName, ILicensedService service, LicenseDataSet license)
        {
            try
            {
                LicenseDataSet cachedLicense = null;
                if (_localLicenseCache.ContainsKey(serviceName))
                {
                    cachedLicense = _localLicenseCache[serviceName];
                }

                // If the cached and incoming timestamps are equal, the stored object is reused and
                // no configuration write happens.
                if (cachedLicense == null || !EntityUtils.TimestampEquals(cachedLicense.Timestamp, license.Timestamp))
                {
                    // cache data if we have new, or updated, licensing info
                    _localLicenseCache[serviceName] = license;

                    // swap references
                    cachedLicense = license;

                    SaveLocalLicenseCache();
                }

                try
                {
                    service.OnChanged(cachedLicense);
                }
                catch (Exception ex)
                {
                    NotifyEvent(serviceName, "Error", $"License failed to updated on {DateTime.UtcNow:u}.\n\n{ex}");
                    // The rethrow reaches the outer catch, so neither the success event nor the
                    // expiry check runs for this license.
                    throw;
                }

                NotifyEvent(serviceName, "Info", $"License successfully updated on {DateTime.UtcNow:u}");

                if (cachedLicense.ExpiresOn <= DateTime.UtcNow)
                {
                    NotifyEvent(serviceName, "Breach", $"License expired on {license.ExpiresOn:u}");
                    service.OnExpired(cachedLicense);
                }
            }
            catch (Exception ex)
            {
                Log.Error("License failed to update", ex);
            }
        }

        /// <summary>
        /// Routing the grace license through UseUpdated stores it in the cache when no entry exists
        /// yet. Later offline passes therefore reuse that stored grace license rather than asking
        /// the provider again.
        /// </summary>
        private void UseLocalCached(string serviceName, ILicensedService service)
        {
            LicenseDataSet cachedLicense;

            // attempt to use cache if we can't contact licensing server
            if (!_localLicenseCache.ContainsKey(serviceName))
            {
                cachedLicense = service.GetGraceLicense();
            }
            else
            {
                cachedLicense = _localLicenseCache[serviceName];
            }

            UseUpdated(serviceName, service, cachedLicense);
        }

        /// <summary>
        /// Reads the file with FileShare.ReadWrite and without the file lock, so an open writer
        /// does not block this read. On any failure it writes a default file, so the next read gets
        /// those defaults instead of failing again.
        /// </summary>
        private ProvisioningServerInfo GetClientInfo()
        {
            ProvisioningServerInfo serverInfo = null;
            var fileInfo =
                new FileInfo(Path
                    .Combine(new FileInfo(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)
                        .FilePath).DirectoryName, ProvisioningConfigFile));
            try
            {
                using (FileStream fs = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    serverInfo = SerializationUtils.GetObject<ProvisioningServerInfo>(
                        new StreamReader(fs).ReadToEnd());
                }
            }
            catch (Exception ex)
            {
                Log.Error("Invalid client license provisioning service configuration file, returning defaults.", ex);
                serverInfo = new ProvisioningServerInfo();
                try
                {
                    SaveClientInfo(serverInfo);
                }
                catch (Exception ex2)
                {
                    Log.Error("Cannot persist client license provisioning service configuration file.", ex2);
                }
            }

            return serverInfo;
        }

        /// <summary>
        /// FileMode.Create truncates the file. The static lock serialises this write with the other
        /// config file readers and writers.
        /// </summary>
        private void SaveClientInfo(ProvisioningServerInfo clientInfo)
        {
            //we need to be all over this one
            lock (_provisioningFileLock)
            {
                FileInfo fileInfo =
                    new FileInfo(Path.Combine(
                        new FileInfo(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath)
                            .DirectoryName, ProvisioningConfigFile));
                using (FileStream fileStream = fileInfo.Open(FileMode.Create))
                {
                    StreamWriter sw = new StreamWriter(fileStream);
                    sw.Write(SerializationUtils.GetString(clientInfo));
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Any read or parse failure returns a new default LicensingServerInfo, never null.
        /// </summary>
        private LicensingServerInfo GetServerInfo()
        {
            lock (_provisioningFileLock)
            {
                FileInfo fileInfo =
                    new FileInfo(Path.Combine(
                        new FileInfo(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath)
                            .DirectoryName, LicensingConfigFile));
                try
                {
                    using (StreamReader sr = fileInfo.OpenText())
                    {
                        return SerializationUtils.GetObject<LicensingServerInfo>(sr.ReadToEnd());
                    }
                }
                catch
                {
                    return new LicensingServerInfo();
                }
            }
        }

        private void SaveServerInfo(LicensingServerInfo serverInfo)
        {
            //we need to be all over this one
            lock (_provisioningFileLock)
            {
                FileInfo fileInfo =
                    new FileInfo(Path.Combine(
                        new FileInfo(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath)
                            .DirectoryName, LicensingConfigFile));
                FileIOPermission filePermissions = new FileIOPermission(FileIOPermissionAccess.Write, fileInfo.FullName);
                // If the code-access check fails, Demand throws SecurityException before the file
                // is opened and truncated.
                filePermissions.Demand();
                using (StreamWriter sw = new StreamWriter(fileInfo.Open(FileMode.Create)))
                {
                    sw.Write(SerializationUtils.GetString(serverInfo));
                }
            }
        }

        /// <summary>
        /// Only the first call loads anything. The empty dictionary is assigned first, so a missing
        /// entry or a failed unpack leaves an empty cache rather than null.
        /// </summary>
        void LoadLocalLicenseCache()
        {
            if (_localLicenseCache == null)
            {
                this._localLicenseCache = new Dictionary<string, LicenseDataSet>();
            
                var entity = ConfigurationService.GetConfig(ConfigScopeType.GlobalScope, "IxmeVex.Infrastructure.Licensing.LocalCache", "Global", null);
                if (entity != null)
                {
                    try
                    {
                        _localLicenseCache = ConfigurationUtils.Unpack<IDictionary<string, LicenseDataSet>>(entity.ConfigData);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// The whole dictionary is packed and saved under the same scope and key that
        /// LoadLocalLicenseCache reads.
        /// </summary>
        void SaveLocalLicenseCache()
        {
            if(_localLicenseCache == null)
                return;

            // The save runs while impersonating the system principal, and disposing the context
            // ends the impersonation.
            using (var impCtx = new ImpersonationContext(BDPrincipal.SystemPrincipal))
            {
                impCtx.Impersonate();

                this.ConfigurationService.SaveConfig(ConfigScopeType.GlobalScope, "IxmeVex.Infrastructure.Licensing.LocalCache", "Global", ConfigurationUtils.Pack(this._localLicenseCache), null);
            }
        }

        #region -- Internal collaboration type --

        /// <summary>
        /// Data contract deserialization does not run constructors, so OnDeserializing re-creates
        /// Licenses, which would otherwise stay null.
        /// </summary>
        [DataContract]
        class LocalLicenseCache
        {
            public LocalLicenseCache()
            {
                Initialise();
            }

            [DataMember]
            public IDictionary<string, LicenseDataSet> Licenses { get; set; }

            void Initialise()
            {
                Licenses = new Dictionary<string, LicenseDataSet>();
            }

            [OnDeserializing]
            void OnDeserializing(StreamingContext sc)
            {
                Initialise();
            }
        }

        #endregion


        #region IServiceLifeCycle Implementation

        /// <summary>
        /// The lock is static, so every instance shares it for both config files.
        /// </summary>
        private static object _provisioningFileLock = new object();

        /// <summary>
        /// Written by Stop and read by the license loop after each wait.
        /// </summary>
        private bool stopRequested;
        private Thread licensingCheckThread;

        void IServiceLifeCycle.Initialize()
        {
        }

        /// <summary>
        /// The cache must be loaded before the thread starts, because UseUpdated indexes
        /// _localLicenseCache directly. A failure to start the thread is rethrown, and the status
        /// task is then never started.
        /// </summary>
        void IServiceLifeCycle.Start()
        {
            LoadLocalLicenseCache();

            try
            {
                licensingCheckThread = new Thread(() => RunLicensingCheck());
                licensingCheckThread.Name = "LicensingCheckThread";
                licensingCheckThread.Start();
            }
            catch (Exception ex)
            {
                Log.Error("Failed to initiate license check process.", ex);
                throw;
            }

            // status reporting thread
            Task.Run(() => RunStatusCheck(), _cancelTokenSrc.Token);
        }

        /// <summary>
        /// The flag is raised before Set, so the woken license loop sees it and exits. The thread
        /// gets one second to finish its current pass before it is aborted.
        /// </summary>
        void IServiceLifeCycle.Stop()
        {
            stopRequested = true;
            _cancelTokenSrc.Cancel();

            if (_licensingCheckHandle != null)
            {
                _licensingCheckHandle.Set();
            }

            if (licensingCheckThread != null)
            {
                if (!licensingCheckThread.Join(1000))
                {
                    licensingCheckThread.Abort();
                }
            }
        }

        void IServiceLifeCycle.Uninitialize()
        {
        }

        #endregion

        #region IConsoleService Implementation

        string IConsoleModule.Name => "Provisioning";

        string IConsoleModule.Description => "On-Prem Provisioning Service";

        /// <summary>
        /// "CheckLicense" may appear anywhere in args. It triggers an immediate license pass and
        /// returns 0; anything else returns -1.
        /// </summary>
        int IConsoleModule.Process(string[] args, out string message)
        {
            if (args.Contains("CheckLicense"))
            {
                _licensingCheckHandle.Set();
                message = "License check initiated";
                return 0;
            }

            message = "Unrecognised command";
            return -1;
        }

        /// <summary>
        /// When "CheckLicense" is absent, the expected usage text is returned as the error message.
        /// </summary>
        bool IConsoleModule.AreArgsValid(string[] args, out string errorMessage)
        {
            if (!args.Contains("CheckLicense"))
            {
                errorMessage = "<CheckLicense>";
                return false;
            }

            errorMessage = null;
            return true;
        }

        #endregion

        #region Injected Dependencies

        [Dependency]
        public IDataContextFactory DataContextFactory { get; set; }

        [Dependency]
        public IMetricsService MetricsService { get; set; }

        #endregion
    }
}
