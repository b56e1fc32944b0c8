/*
 * Keeps client configuration settings in two local stores (LocalApplication and LocalUser scopes)
 * and passes every other scope to a server configuration service, whose results it keeps in an
 * Enterprise Library cache for one minute. The constructor hashes the executing assembly's path
 * into a per-install folder name, seeds each per-install file from the shared IxmeVex file if
 * needed, and then loads both stores from XML. Get, find, save and delete calls choose a store or
 * the server by scope, using ConfigKey as the dictionary key and its string form as the cache key.
 * Local changes live only in memory until Dispose writes both stores back to disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Common.Logging;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.WebService.ServiceContracts;

namespace LANBEREX.SmartClient.Infrastructure.Module.Services
{
    public class ClientConfigurationService : IConfigurationService, IDisposable
    {
        private string configInstance;
        /// <summary>
        /// These shared-folder paths hold only until the constructor replaces them with per-install
        /// paths, so the load and save helpers always use the replaced values.
        /// </summary>
        private static string LocalConfigStoreFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "IxmeVex\\Client.Config.xml");
        private static string RoamingConfigStoreFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "IxmeVex\\Client.Config.xml");
        private static ILog Log = LogManager.GetLogger(typeof(ClientConfigurationService));
        /// <summary>
        /// Static, so every instance reads and writes the same two stores, and each new instance
        /// reloads them from disk.
        /// </summary>
        private static ConfigStore localConfigStore;
        private static ConfigStore roamingConfigStore;
        /// <summary>
        /// One serializer for ConfigStore, shared by the load and save paths.
        /// </summary>
        private static DataContractSerializer xs = new DataContractSerializer(typeof(ConfigStore));
        /// <summary>
        /// Holds only server-scope settings, with one-minute expirations, under ConfigKey strings.
        /// </summary>
        private ICacheManager configCache;

        private IConfigurationService _serverConfigSvc;

        /// <summary>
        /// The order matters: paths must be final and seeded before LoadConfigStore reads them, and
        /// the cache is created last.
        /// </summary>
        public ClientConfigurationService(IConfigurationService serverConfigSvc)
        {
            using (MD5 md5 = MD5.Create())
            {
                // Hashing the assembly location gives each install folder its own config
                // subfolder, so two copies run from different paths keep separate settings.
                byte[] hashBytes = md5.ComputeHash(Encoding.UTF8.GetBytes(Assembly.GetExecutingAssembly().Location));

                var sb = new StringBuilder();
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    // Each byte becomes two lowercase hex digits, so the 16-byte MD5 hash gives a
                    // 32-character folder name.
                    sb.Append(hashBytes[i].ToString("x2"));
                }
                configInstance = sb.ToString();
            }

            LocalConfigStoreFile =
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                             "IxmeVex\\" + configInstance + "\\Client.Config.xml");
            // Seeds the per-install local file from the shared LocalApplicationData file if only
            // the shared one exists.
            EnsureConfig(Environment.SpecialFolder.LocalApplicationData, LocalConfigStoreFile);

            RoamingConfigStoreFile =
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                             "IxmeVex\\" + configInstance + "\\Client.Config.xml");
            // Does the same for the roaming file, using the shared ApplicationData copy.
            EnsureConfig(Environment.SpecialFolder.ApplicationData, RoamingConfigStoreFile);

            _serverConfigSvc = serverConfigSvc;
            LoadConfigStore();
            CacheManagerFactory cacheManagerFactory = new CacheManagerFactory(ConfigurationSourceFactory.Create());
            configCache = cacheManagerFactory.CreateDefault();
        }


        /// <summary>
        /// If no local config exists then copy from global config.
        /// </summary>
        private void EnsureConfig(Environment.SpecialFolder aFolder, string configStoreFile)
        {
            // The shared file sits directly under IxmeVex, one level above the per-install
            // subfolder.
            string globalConfigStoreFile = Path.Combine(Environment.GetFolderPath(aFolder),
                            "IxmeVex\\Client.Config.xml");
            // An existing per-install file is never overwritten, and if neither file exists
            // nothing is created here, so the load step starts with an empty store.
            if (!File.Exists(configStoreFile) && File.Exists(globalConfigStoreFile))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(configStoreFile));
                File.Copy(globalConfigStoreFile, configStoreFile);
            }
        }

        /// <summary>
        /// Explicit implementation, so local changes reach disk only when the service is disposed
        /// through IDisposable.
        /// </summary>
        void IDisposable.Dispose()
        {
            SaveConfigStore();
        }

        #region cache refreshing

        /// <summary>
        /// Dropping every cached server setting makes the next GetConfig for a server scope go back
        /// to the server.
        /// </summary>
        [EventSubscription("event://LANBEREX.Infrastructure/CacheRefreshRequested")]
        public void OnCacheRefreshRequested(object sender, EventArgs<string> e)
        {
            configCache.Flush();
        }

        #endregion

        #region IConfigurationService Members

        /// <summary>
        /// Server scopes are fetched in one call and cached, while the local scopes come straight
        /// from the in-memory stores, so the result mixes both sources in that order.
        /// </summary>
        public ConfigurationSetting[] GetAllConfig(ConfigScopeType[] scopes, long? userId)
        {
            List<ConfigurationSetting> all = new List<ConfigurationSetting>();
            // Removes the two local scopes so the server is called only when at least one server
            // scope remains.
            ConfigScopeType[] serverScopes = scopes.Where(scope =>
                scope != ConfigScopeType.LocalApplication && scope != ConfigScopeType.LocalUser).ToArray();
            if (serverScopes.Length > 0)
            {
                ConfigurationSetting[] remoteConfigs;
                remoteConfigs = ServerConfigService.GetAllConfig(serverScopes, userId);
                foreach (ConfigurationSetting config in remoteConfigs)
                {
                    ConfigKey key = new ConfigKey((ConfigScopeType)config.Scope, config.ConfigName, config.Context, userId);
                    // Uses a one-minute sliding expiration, while GetConfig and SaveConfig use a
                    // one-minute absolute expiration for the same keys.
                    configCache.Add(key.ToString(), config, CacheItemPriority.Normal, null,
                        new SlidingTime(TimeSpan.FromMinutes(1)));
                    all.Add(config);
                }
            }
            if (scopes.Contains(ConfigScopeType.LocalApplication))
            {
                all.AddRange(localConfigStore.Data.Values);
            }
            if (scopes.Contains(ConfigScopeType.LocalUser))
            {
                all.AddRange(roamingConfigStore.Data.Values);
            }
            return all.ToArray();
        }

        /// <summary>
        /// Unlike GetConfig, the context may be null here, and a null context matches every context
        /// for the name.
        /// </summary>
        public ConfigurationSetting[] FindConfigs(ConfigScopeType scope, string configName, string context, long? userId)
        {
            if (string.IsNullOrEmpty(configName))
            {
                throw new ArgumentNullException("A configName must be specified.");
            }

            if (scope == ConfigScopeType.LocalApplication)
            {
                return (from kv in localConfigStore.Data
                        where kv.Key.ConfigName == configName && (context == null || kv.Key.Context == context)
                        select kv.Value).ToArray();
            }
            if (scope == ConfigScopeType.LocalUser)
            {
                return (from kv in roamingConfigStore.Data
                        where kv.Key.ConfigName == configName && (context == null || kv.Key.Context == context)
                        select kv.Value).ToArray();
            }
            // Server-scope searches skip the cache and go to the server each time.
            return ServerConfigService.FindConfigs(scope, configName, context, userId);
        }

        public ConfigurationSetting GetConfig(ConfigScopeType scope, string configName, string context, long? userId)
        {
            if (string.IsNullOrEmpty(context))
            {
                throw new ArgumentNullException("A context must be specified. It can be ContextNames.Global or a custom-defined string.");
            }
            // For any scope other than User the key drops userId, so a LocalApplication lookup
            // with userId 7 finds the same entry as one with no user.
            ConfigKey key = new ConfigKey(scope, configName, context, userId);
            ConfigurationSetting config = null;
            if (scope == ConfigScopeType.LocalApplication)
            {
                if (localConfigStore.Data.ContainsKey(key))
                {
                    config = localConfigStore.Data[key];
                }
            }
            else if (scope == ConfigScopeType.LocalUser)
            {
                if (roamingConfigStore.Data.ContainsKey(key))
                {
                    config = roamingConfigStore.Data[key];
                }
            }
            else
            {
                // The cache is checked first, so a server value can be up to a minute stale.
                config = configCache.GetData(key.ToString()) as ConfigurationSetting;
                if (config == null)
                {
                    config = ServerConfigService.GetConfig(scope, configName, context, userId);
                    // The result is cached whether or not the server returned a setting.
                    configCache.Add(key.ToString(), config, CacheItemPriority.Normal, null, new AbsoluteTime(TimeSpan.FromMinutes(1)));
                }
            }
            return config;
        }

        /// <summary>
        /// Local scopes update the in-memory store, and other scopes are written through the
        /// server; in both cases the result is then cached.
        /// </summary>
        public ConfigurationSetting SaveConfig(ConfigScopeType scope, string configName, string context, string configData, long? userId)
        {
            if (string.IsNullOrEmpty(context))
            {
                throw new ArgumentNullException("A context must be specified. It can be ContextNames.Global or a custom-defined string.");
            }

            ConfigKey key = new ConfigKey(scope, configName, context, userId);
            ConfigurationSetting config;
            ConfigStore configStore = null;
            if (scope == ConfigScopeType.LocalApplication)
            {
                configStore = localConfigStore;
            }
            else if (scope == ConfigScopeType.LocalUser)
            {
                configStore = roamingConfigStore;
            }
            if (configStore != null)
            {
                // A new key gets creation fields taken from the current thread principal and local
                // time, while an existing entry keeps its CreatedBy and CreatedOn.
                if (!configStore.Data.ContainsKey(key))
                {
                    config = new ConfigurationSetting
                    {
                        Scope = (short)key.Scope,
                        ConfigName = key.ConfigName,
                        Context = context,
                        UserID = key.UserID,
                        CreatedBy = Thread.CurrentPrincipal.Identity.Name,
                        CreatedOn = DateTime.Now
                    };
                }
                else
                {
                    config = configStore.Data[key];
                }
                config.ConfigData = configData;
                config.LastUpdatedBy = Thread.CurrentPrincipal.Identity.Name;
                config.LastUpdatedOn = DateTime.Now;
                // Assigning through the indexer adds or replaces the entry, and nothing is written
                // to disk until Dispose.
                configStore.Data[key] = config;
            }
            else
            {
                config = ServerConfigService.SaveConfig(key.Scope, key.ConfigName, context, configData, key.UserID);
            }
            // Local settings are cached here too, even though GetConfig reads local scopes only
            // from the stores.
            configCache.Add(key.ToString(), config, CacheItemPriority.Normal, null, new AbsoluteTime(TimeSpan.FromMinutes(1)));
            return config;
        }

        /// <summary>
        /// A missing local key is ignored, and for server scopes the cached copy is removed after
        /// the server delete.
        /// </summary>
        public void DeleteConfig(ConfigScopeType scope, string configName, string context, long? userId)
        {
            ConfigKey key = new ConfigKey(scope, configName, context, userId);
            ConfigStore configStore = null;
            if (scope == ConfigScopeType.LocalApplication)
            {
                configStore = localConfigStore;
            }
            else if (scope == ConfigScopeType.LocalUser)
            {
                configStore = roamingConfigStore;
            }
            if (configStore != null)
            {
                if (configStore.Data.ContainsKey(key))
                {
                    configStore.Data.Remove(key);
                }
            }
            else
            {
                ServerConfigService.DeleteConfig(key.Scope, key.ConfigName, context, key.UserID);
                configCache.Remove(key.ToString());
            }
        }

        #endregion

        #region Private Members

        private IConfigurationService ServerConfigService
        {
            get { return _serverConfigSvc; }
        }

        /// <summary>
        /// Called from the constructor after the paths are set, and it replaces both static stores.
        /// </summary>
        private static void LoadConfigStore()
        {
            localConfigStore = LoadConfigStore(LocalConfigStoreFile);
            roamingConfigStore = LoadConfigStore(RoamingConfigStoreFile);
        }

        /// <summary>
        /// Always returns a store: an empty one when the file is missing, too large or can't be
        /// read.
        /// </summary>
        private static ConfigStore LoadConfigStore(String configFilePath)
        {
            ConfigStore store = null;

            lock (configFilePath) // The config file may be accessed from multi-thread.
            {
                FileInfo fileInfo = new FileInfo(configFilePath);
                if (File.Exists(configFilePath))
                {
                    // The limit is 50 * 1024 * 1024 = 52,428,800 bytes; a larger file is not read
                    // at all.
                    if (fileInfo.Length > 50 * 1024 * 1024) // Size limit 50M
                    {
                        Log.Warn("Local configuration store exceeded 50MB, it will be backed up and a new config file created.");
                        try
                        {
                            // Backup names add the current tick count in hex, for example
                            // Client.Config.xml-8d9f2c3a1b4e5f6.bak, so repeated backups don't
                            // overwrite each other.
                            fileInfo.CopyTo(Path.Combine(fileInfo.DirectoryName, fileInfo.Name + string.Format("-{0}.bak", DateTime.Now.Ticks.ToString("x"))));
                        }
                        catch (Exception ex)
                        {
                            Log.Warn("Local configuration store cannot be backed up.", ex);
                        }
                        try
                        {
                            // Failures in the backup or delete steps are only logged, and the
                            // store still falls through to a new empty one.
                            fileInfo.Delete();
                        }
                        catch (Exception ex)
                        {
                            Log.Warn("Local configuration store cannot be deleted.", ex);
                        }
                    }
                    else
                    {
                        try
                        {
                            using (FileStream fs = new FileStream(configFilePath, FileMode.Open))
                            {
                                store = (ConfigStore)xs.ReadObject(fs);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any read or deserialization error leaves store null, so a broken
                            // file is replaced with an empty store on the next save.
                            Log.Warn("Cannot load local configuration store, it will be reinitialized.", ex);
                        }
                    }
                }
                if (store == null)
                {
                    store = new ConfigStore();
                }
            }
            return store;
        }

        private static void SaveConfigStore()
        {
            SaveConfigStore(localConfigStore, LocalConfigStoreFile);
            SaveConfigStore(roamingConfigStore, RoamingConfigStoreFile);
        }

        /// <summary>
        /// A null store is skipped, and the directory is created in case EnsureConfig found no
        /// shared file to copy.
        /// </summary>
        private static void SaveConfigStore(ConfigStore configStore, string configStoreFile)
        {
            if (configStore != null)
            {
                FileInfo fileInfo = new FileInfo(configStoreFile);
                if (!fileInfo.Directory.Exists)
                {
                    fileInfo.Directory.Create();
                }
                // FileMode.Create truncates any existing file, so the whole store is rewritten on
                // each save.
                using (Stream fs = new FileStream(configStoreFile, FileMode.Create))
                {
                    xs.WriteObject(fs, configStore);
                }
            }
        }

        #endregion

        /// <summary>
        /// Connection strings are not served by this client-side service.
        /// </summary>
        public string GetSqlDbConnectionString()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The serialized form of one local file: the settings dictionary plus the version string
        /// from when it was created.
        /// </summary>
        [DataContract]
        private class ConfigStore
        {

            public ConfigStore()
            {
                Initialize();
                // ToString(3) keeps major.minor.build, for example 2.1.0 for version 2.1.0.5.
                this.version = Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
            }

            public IDictionary<ConfigKey, ConfigurationSetting> Data
            {
                get
                {
                    return this.data;
                }
            }

            public string Version
            {
                get
                {
                    return version;
                }
            }

            /// <summary>
            /// DataContractSerializer does not run constructors, so this gives data a value before
            /// the members are read.
            /// </summary>
            [OnDeserializing]
            void OnDeserializing(StreamingContext sc)
            {
                Initialize();
            }

            void Initialize()
            {
                this.data = new Dictionary<ConfigKey, ConfigurationSetting>();
            }

            [DataMember]
            Dictionary<ConfigKey, ConfigurationSetting> data;

            [DataMember]
            String version;
        }

        /// <summary>
        /// Dictionary and cache key for a setting; equality and hashing both go through ToString,
        /// so two keys match exactly when their strings match.
        /// </summary>
        [DataContract]
        private class ConfigKey
        {
            public ConfigKey(ConfigScopeType scope, string configName, string context, long? userId)
            {
                this.Scope = scope;
                this.ConfigName = configName;
                this.Context = context;
                // Only the User scope keeps userId, so settings in every other scope are shared
                // across users.
                if (scope == ConfigScopeType.User)
                {
                    this.UserID = userId;
                }
                else
                {
                    this.UserID = null;
                }
            }

            [DataMember]
            public ConfigScopeType Scope
            {
                get;
                set;
            }

            [DataMember]
            public string ConfigName
            {
                get;
                set;
            }

            [DataMember]
            public string Context
            {
                get;
                set;
            }

            [DataMember]
            public long? UserID
            {
                get;
                set;
            }

            /// <summary>
            /// Comparing by string means keys built from the same scope, name, context and user are
            /// equal even when they are separate objects.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null || GetType() != obj.GetType())
                {
                    return false;
                }
                ConfigKey key = (ConfigKey)obj;
                return this.ToString() == key.ToString();
            }

            public override int GetHashCode()
            {
                return this.ToString().GetHashCode();
            }

            /// <summary>
            /// Scope User, name Layout, context Global and user 42 give "User|Layout|Global|42"; a
            /// null UserID leaves the last field empty, as in "LocalUser|Layout|Global|".
            /// </summary>
            public override string ToString()
            {
                return this.Scope.ToString() + "|" + this.ConfigName + "|" + this.Context + "|" + this.UserID.ToString();
            }
        }
    }
}
