/*
 * Holds the program's settings as string key/value pairs and reads them back as typed values.
 * CMSConfigurationSettings is a static front over one shared CMSConfigurationProperties instance.
 * That instance is built on first use from the application's own config, or by InitWithConfigFile
 * from a main file plus an override file. Values can then be changed by server settings or by
 * reloading single keys. While loading, path tokens such as %INSTALLPATH% in each value are
 * replaced with real folders. Changed keys are tracked so SaveDirty can write only those back to
 * the override file, or to the application's config file if there is no override.
 */
using CMS.Business.Configuration;
using CMS.Business.User;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace CMS.Config
{
    /// <summary>
    /// Manage of configuration settings for the program
    /// </summary>
    public class CMSConfigurationSettings
    {
		/// <summary>
		/// Uses the config file passed in.
		/// </summary>
		/// <param name="configFile"></param>
		public static void InitWithConfigFile(string configFile, string overrideFile)
		{
			// Replaces any instance already held, so values cached earlier, and keys marked dirty
			// but not saved, are dropped. To take effect from the start, it must run before the
			// first read of AppSettings.
			appSettings = new CMSConfigurationProperties(configFile, overrideFile);
		}

		/// <summary>
		/// The configuration settings, loaded on first use.
		/// </summary>
        public static CMSConfigurationProperties AppSettings
        {
            get
            {
				// When InitWithConfigFile has not run, the first read loads the application's own
				// config through ConfigurationManager. Every later read returns that same
				// instance.
				if (appSettings == null)
				{
					appSettings = new CMSConfigurationProperties();
				}

                return appSettings;
            }
        }

        public static CMSRemoteConfigurationProperties RemoteAppSettings
        {
            get
            {
                // Created empty on first read. LoadRemoteConfig fills AppSettings, not this
                // object.
                if (remoteAppSettings == null)
                {
                    remoteAppSettings = new CMSRemoteConfigurationProperties();
                }

                return remoteAppSettings;
            }
        }

        public static TimeSpan RegexTimeout
        {
            get
            {
                // The value is read as whole seconds. A missing, empty or non-integer setting
                // gives the 10-second default, so "30" gives a 30-second timeout.
                return new TimeSpan(0,0,GetConfigInt("cms.regex.timeout.seconds", 10));
            }
        }

        /// <summary>
        /// Force a particular key to be read from the file instead of using the cache version.
        /// </summary>
        /// <param name="key"></param>
        public static void ReloadKeyFromFile(string key)
        {
            // The section is refreshed first so ConfigurationManager reads the file again instead
            // of returning its cached copy. The value is stored as read, without token
            // substitution. Because the indexer ignores null, a key missing from the file leaves
            // the cached value in place. Otherwise the key is marked dirty.
            ConfigurationManager.RefreshSection("appSettings");
            AppSettings[key] = ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// Loads the remote config from the server and caches the settings locally so that future
        /// calls only need to refer to the cached values.
        /// </summary>
        /// <param name="userInfo">The current user's credentials.</param>
        public static void LoadRemoteConfig(IUserInfo userInfo)
        {
            try
            {
                string installPath = System.Configuration.ConfigurationManager.AppSettings["cms.install.path"];
                string dataRoot = System.Configuration.ConfigurationManager.AppSettings["cms.data.root"];
                // The data root is expanded before it goes into the token map, so the text put in
                // for %DATAROOT% has no %INSTALLPATH% left in it. Example: data root
                // "%INSTALLPATH%\data" with install path "C:\CMS" becomes "C:\CMS\data".
                if (dataRoot != null && dataRoot.Contains(CMSConfigurationProperties.INSTALL_PATH_KEY))
                {
                    dataRoot = dataRoot.Replace(CMSConfigurationProperties.INSTALL_PATH_KEY, installPath);
                }

                Dictionary<string, string> specialFolders = new Dictionary<string, string>();
                specialFolders.Add(CMSConfigurationProperties.LOCAL_APP_DATA_KEY, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
                specialFolders.Add(CMSConfigurationProperties.APP_DATA_KEY, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
                specialFolders.Add(CMSConfigurationProperties.MY_DOCUMENTS, Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                specialFolders.Add(CMSConfigurationProperties.INSTALL_PATH_KEY, installPath);
                specialFolders.Add(CMSConfigurationProperties.DATA_ROOT_KEY, dataRoot);

                // The server settings depend on the user's credentials. Each server value then
                // goes through the same token substitution as values read from files.
                Dictionary<string, string> servSettings =  ConfigurationMgmtSessionSingleton.Session.GetConfiguration(userInfo);

                foreach (string key in servSettings.Keys)
                {
                    string value = servSettings[key];
                    foreach (string specialfolder in specialFolders.Keys)
                    {
                        // Example: the server value "%DATAROOT%\logs", with the data root above,
                        // becomes "C:\CMS\data\logs". Null or empty values are stored unchanged.
                        if (!string.IsNullOrEmpty(value) && value.Contains(specialfolder))
                        {
                            value = value.Replace(specialfolder, specialFolders[specialfolder]);
                        }
                    }

                    // Goes through the indexer, so each server key is marked dirty and a later
                    // SaveDirty writes it to file. A null server value is skipped.
                    AppSettings[key] = value;
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and not rethrown. Keys applied before the failure keep
                // their new values; later keys keep the values they had.
                Business.Util.CMSLogger.Logger.Error(ex);
            }
        }
        /// <summary>
        /// There are no instances; every member of this class is static.
        /// </summary>
        private CMSConfigurationSettings() { }

        public static bool GetConfigBoolean(string configKey, bool defaultValue = false)
        {
            var value = AppSettings[configKey];
            // The indexer returns string.Empty for a missing key, so missing and empty keys both
            // give the default.
            if (string.IsNullOrEmpty(value))
                return defaultValue;

            var config = defaultValue;

            try
            {
                // bool.Parse accepts "true" or "false" in any letter case, with surrounding
                // spaces. Example: "True" gives true, while "yes" or "1" throws, and the default
                // is kept.
                config = bool.Parse(value);
            }
            catch (Exception) { }
            
            return config;
        }

        public static int GetConfigInt(string configKey, int defaultValue)
        {
            var value = AppSettings[configKey];
            // Missing or empty gives the default, as for the other typed getters.
            if (string.IsNullOrEmpty(value))
                return defaultValue;

            var config = defaultValue;

            try
            {
                // Text that is not an integer, or a number outside the int range such as
                // "3000000000", throws and the default is returned. GetConfigLong accepts that
                // value.
                config = int.Parse(value);
            }
            catch (Exception) { }

            return config;
        }

        public static long GetConfigLong(string configKey, long defaultValue)
        {
            var value = AppSettings[configKey];
            if (string.IsNullOrEmpty(value))
                return defaultValue;

            var config = defaultValue;

            try
            {
                // Non-numeric text, or text beyond the long range, leaves the default.
                config = long.Parse(value);
            }
            catch (Exception) { }

            return config;
        }

        public static double GetConfigDouble(string configKey, double defaultValue)
        {
            // A missing or empty key gives the default. An unparseable value also gives the
            // default, through the catch below.
            var value = AppSettings[configKey];
            if (string.IsNullOrEmpty(value))
                return defaultValue;

            var config = defaultValue;

            try
            {
                // The value is read with the invariant culture, so the dot is the decimal
                // separator on every machine.
                config = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception) { }

            return config;
        }

        public static string GetConfigString(string configKey, string defaultValue = "")
        {
            var value = AppSettings[configKey];
            // Missing and empty values cannot be told apart: both give defaultValue, which is ""
            // unless the caller passes one.
            if (string.IsNullOrEmpty(value))
                return defaultValue;

            return value;
        }

        #region private static variables
        /// <summary>
        /// The shared settings instance. It is set by InitWithConfigFile or lazily by AppSettings.
        /// </summary>
        private static CMSConfigurationProperties appSettings;
        /// <summary>
        /// Filled only lazily by RemoteAppSettings.
        /// </summary>
        private static CMSRemoteConfigurationProperties remoteAppSettings;
        #endregion
    }


    /// <summary>
    /// Keeps every setting in one Hashtable of key to string. The constructors load it; the
    /// indexer, LoadRemoteConfig and ReloadKeyFromFile change it; SaveDirty and SaveKey write it to
    /// disk. The %...% statics are the path tokens replaced during loading. PORT, HOSTNAME and
    /// DOCUMENT_PROXY are keys that the override file cannot replace.
    /// </summary>
    public class CMSConfigurationProperties
    {
        /// <summary>
        /// Installation Path 
        /// </summary>
        public static string INSTALL_PATH_KEY = "%INSTALLPATH%";
        /// <summary>
        /// Local Application Data Path
        /// </summary>
        public static string LOCAL_APP_DATA_KEY = "%LOCALAPPDATA%";
        /// <summary>
        /// My Documents Path
        /// </summary>
        public static string MY_DOCUMENTS = "%MYDOCUMENTS%";
        /// <summary>
        /// Application Data Path
        /// </summary>
        public static string APP_DATA_KEY = "%APPDATA%";
        /// <summary>
        /// Data Root Path
        /// </summary>
        public static string DATA_ROOT_KEY = "%DATAROOT%";
        /// <summary>
        /// Port Key
        /// </summary>
        public static string PORT = "cms.port";
        /// <summary>
        /// Hostname key
        /// </summary>
        public static string HOSTNAME = "cms.hostname";
        /// <summary>
        /// Site id key
        /// </summary>
        public static string DOCUMENT_PROXY = "cms.site.id";

        /// <summary>
        /// The keys that have been changed and need to be saved
        /// </summary>
        private List<string> dirtyKeys = new List<string>();
        /// <summary>
        /// The cache behind the indexer. Lookups are case-sensitive, since Hashtable compares keys
        /// with default string equality.
        /// </summary>
        private System.Collections.Hashtable attributes = null;

        /// <summary>
        /// Null or empty means writes go to the application's config file instead.
        /// </summary>
        private string _overrideFile = null;

        public CMSConfigurationProperties()
        {
            // Unlike LoadKeys, this path also knows the %DATAROOT% token. The data root is
            // expanded against the install path first, for the same reason as in LoadRemoteConfig.
            attributes = new System.Collections.Hashtable();
            string installPath = System.Configuration.ConfigurationManager.AppSettings["cms.install.path"];
            string dataRoot = System.Configuration.ConfigurationManager.AppSettings["cms.data.root"];
            if (dataRoot != null && dataRoot.Contains(INSTALL_PATH_KEY))
            {
                dataRoot = dataRoot.Replace(INSTALL_PATH_KEY, installPath);
            }

            Dictionary<string, string> specialFolders = new Dictionary<string, string>();
            specialFolders.Add(CMSConfigurationProperties.LOCAL_APP_DATA_KEY, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            specialFolders.Add(APP_DATA_KEY, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            specialFolders.Add(MY_DOCUMENTS, Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            specialFolders.Add(INSTALL_PATH_KEY, installPath);
            specialFolders.Add(DATA_ROOT_KEY, dataRoot);

            // Each app setting is copied into the cache with every known token replaced. A value
            // with no tokens is stored as read.
            foreach (var key in System.Configuration.ConfigurationManager.AppSettings.AllKeys)
            {
                var value = System.Configuration.ConfigurationManager.AppSettings[key];
                foreach (string specialfolder in specialFolders.Keys)
                {
                    if (!string.IsNullOrEmpty(value) && value.Contains(specialfolder))
                    {
                        value = value.Replace(specialfolder, specialFolders[specialfolder]);
                    }
                }

                attributes[key] = value;
            }
        }

        public CMSConfigurationProperties(string configFile, string overrideFile)
        {
            attributes = new System.Collections.Hashtable();
            // Kept so SaveDirty, SaveKey and ReloadKeyFromFile write to and read from the override
            // file.
            _overrideFile = overrideFile;

            var map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = configFile;
            var configuration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);

            // The default install path is the directory of the executing assembly. A
            // cms.install.path entry in the main file replaces it, and that path is then used for
            // %INSTALLPATH% in both files.
            var installPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var installPathElement = configuration.AppSettings.Settings["cms.install.path"];
            if (installPathElement != null)
                installPath = installPathElement.Value;
            // The main file loads first, into an empty cache, so all of its keys are taken. The
            // override file then overwrites matching keys.
            LoadKeys(configFile, installPath);

            if (!string.IsNullOrEmpty(_overrideFile))
            {
                // A missing override file, and its folder, are created first so that it can be
                // loaded now and saved to later.
                if (!File.Exists(_overrideFile))
                {
                    var dir = Path.GetDirectoryName(_overrideFile);
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }

                    XMLConfigFileManager.CreateNewConfigFile(_overrideFile);
                }

                try
                {
                    // Values from this file replace those from the main file, except for the three
                    // keys that LoadKeys refuses to replace.
                    LoadKeys(_overrideFile, installPath);
                }
                catch (Exception)
                {
                    // If loading fails, the override file is deleted and replaced with a new one
                    // from XMLConfigFileManager. The main file's values remain in the cache.
                    if (File.Exists(_overrideFile))
                    {
                        //delete it and re-create it
                        File.Delete(_overrideFile);
                        XMLConfigFileManager.CreateNewConfigFile(_overrideFile);
                    }
                }
            }
        }

        /// <summary>
        /// Load the keys from the config file into the attributes collection
        /// </summary>
        /// <param name="configFile">The file to load from</param>
        /// <param name="installPath">The install path of the CMS (replaces %INSTALLPATH% if found)</param>
        private void LoadKeys(string configFile, string installPath)
        {
            var map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = configFile;

            var configuration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);

            // Only four tokens are known here. %DATAROOT% is not replaced in values read through
            // this method.
            Dictionary<string, string> specialFolders = new Dictionary<string, string>();
            specialFolders.Add(LOCAL_APP_DATA_KEY, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            specialFolders.Add(APP_DATA_KEY, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            specialFolders.Add(MY_DOCUMENTS, Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            specialFolders.Add(INSTALL_PATH_KEY, installPath);

            foreach (string key in configuration.AppSettings.Settings.AllKeys)
            {
                // The key name is compared ignoring case, but the cache lookup uses the exact
                // constant. Example: when the main file has already set cms.port, the override
                // file's cms.port is skipped, so the main file's port, hostname and site id win.
                if ((string.Compare(key, PORT, true) == 0 && attributes.ContainsKey(PORT))
                    || (string.Compare(key, HOSTNAME, true) == 0 && attributes.ContainsKey(HOSTNAME))
                    || (string.Compare(key, DOCUMENT_PROXY, true) == 0 && attributes.ContainsKey(DOCUMENT_PROXY)))
                {
                    continue;
                }

                var value = configuration.AppSettings.Settings[key].Value;

                foreach (string specialfolder in specialFolders.Keys)
                {
                    if (!string.IsNullOrEmpty(value) && value.Contains(specialfolder))
                    {
                        value = value.Replace(specialfolder, specialFolders[specialfolder]);
                    }
                }

                // A later file overwrites any earlier value for the same key.
                attributes[key] = value;
            }
        }

        private void VerifyDirectoryExists(string directory)
        {
            try
            {
                // Creates the folder if it is missing. Any failure to create it is ignored, so the
                // caller gets no error.
                if (!Directory.Exists(directory))
                {
                    DirectoryInfo info = new DirectoryInfo(directory);
                    info.Create();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Index based accessor to allow the Config Setting to be accessed
        /// by its key
        /// </summary>
        public string this[string key]
        {
            get
            {
                // A missing key returns string.Empty rather than null. The typed getters rely on
                // this to fall back to their defaults.
                if (attributes.ContainsKey(key))
                {
                    return (string)attributes[key];
                }
                else
                {
                    return string.Empty;
                }
            }
            set 
            {
                if (value == null)
                    return; // Don't add values into our config file if they are not set.
                
                // A key appears in the list at most once. Setting a key to the value it already
                // has still marks it dirty.
                if (!dirtyKeys.Contains(key))
                {
                    dirtyKeys.Add(key);
                }

                attributes[key] = value; 
            }
        }

        /// <summary>
        /// Save the 'dirty' (changed) properties into the XML config file
        /// </summary>
        /// <returns></returns>
        public bool SaveDirty()
        {
            // With nothing dirty, it returns true without opening any file.
            if (dirtyKeys.Count == 0)
            {
                return true;
            }

            try
            {
                string file = null;
                // The target is the override file if there is one, otherwise the running
                // application's config file.
                if (!string.IsNullOrEmpty(_overrideFile))
                {
                    file = _overrideFile;
                }
                else
                {
                    file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                }

                // Clears attributes such as read-only so the file can be written.
                File.SetAttributes(file, FileAttributes.Normal);

                XMLConfigFileManager doc = new XMLConfigFileManager(file);
                foreach (string key in dirtyKeys)
                {
                    doc.UpdateKey(key, (string)attributes[key]);
                }

                dirtyKeys.Clear();
                doc.Save();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets a key and saves it immediately to file
        /// </summary>
        /// <param name="keyName">The key to save</param>
        /// <param name="keyValue">The value to be saved</param>
        public bool SaveKey(string keyName, string keyValue)
        {
            try
            {
                string file = null;
                // Writes one key straight to file. It does not use or change the dirty list, so a
                // dirty key keeps its place there.
                if (!string.IsNullOrEmpty(_overrideFile))
                {
                    file = _overrideFile;
                }
                else
                {
                    file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                }

                File.SetAttributes(file, FileAttributes.Normal);

                XMLConfigFileManager doc = new XMLConfigFileManager(file);
                doc.UpdateKey(keyName, keyValue);
                doc.Save();

                // The cache is updated only after the save succeeds. On failure it returns false
                // and the cached value is left as it was.
                attributes[keyName] = keyValue;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reloads the key from file only.
        /// </summary>
        /// <param name="keyName">the key to reload</param>
        /// <returns>the value</returns>
        public string ReloadKeyFromFile(string keyName)
        {
            try
            {
                string file = null;
                if (!string.IsNullOrEmpty(_overrideFile))
                {
                    file = _overrideFile;
                }
                else
                {
                    file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                }

                XMLConfigFileManager doc = new XMLConfigFileManager(file);
                string value = doc.GetValue(keyName);
                // Only a non-empty value from file replaces the cached one, and it is not marked
                // dirty. An empty or missing value leaves the cache as it is.
                if (!string.IsNullOrEmpty(value))
                {
                    attributes[keyName] = value;
                }
                return value;
            }
            catch (Exception)
            {
                // Any failure, such as an unreadable file, returns string.Empty and leaves the
                // cache unchanged.
                return string.Empty;
            }
        }
        /// <summary>
        /// Get all the underlying attributes
        /// </summary>
        public System.Collections.Hashtable Keys { get { return attributes; } }
    }

}
