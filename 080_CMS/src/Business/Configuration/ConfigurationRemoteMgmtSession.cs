/*
 * Serves configuration keys on the server side, holding them in two places: the in-memory
 * CMSConfigurationSettings.AppSettings.Keys map and the ConfigurationDataTier store. At startup it
 * copies keys tagged "server" from the store into memory. Later writes always update memory, and
 * then either the store or AppSettings.SaveKey, depending on the caller. Typed reads go through
 * CMSConfigurationSettings with a caller default, while ReadKey and GetConfiguration query the
 * data tier directly. Failures are logged and rethrown as CMSException, and the domain description
 * is loaded once through ServerDomainManager and cached.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Exceptions;
using CMS.Business.Process;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Data.Configuration;
using CMS.Domain;

namespace CMS.Business.Configuration
{
    /// <summary>
    /// Server side access to the configuration keys.
    /// </summary>
    public class ConfigurationRemoteMgmtSession : AMgmtSession, IRemoteConfiguration, ICoreComponent
    {
        /// <summary>
        /// Cached domain description; stays null until GetDomainConfig first succeeds.
        /// </summary>
        private IDomain _domainConfig = null;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ConfigurationRemoteMgmtSession() { }

        /// <summary>
        /// Get the Name.
        /// </summary>
        public override string Name
        {
            get { return ConfigurationMgmtSessionName.NAME; }
        }

        /// <summary>
        /// This method is called by the process to initialize the component.
        /// 
        /// Loads the server tagged configuration keys into the application settings.
        /// </summary>
        public override bool ComponentStartupPhase1()
        {
            // Store values win: each server-tagged key from the data tier replaces any value
            // already in memory under that key, and keys not yet present are added, so later
            // GetConfig* reads see the stored value.
            ConfigurationDataTier dataTier = ConfigurationDataTier.Instance;
            List<IConfigKey> serverKeys = dataTier.ReadKeysByTag("server");
            foreach (IConfigKey key in serverKeys)
            {
                if (CMSConfigurationSettings.AppSettings.Keys.ContainsKey(key.Key))
                    CMSConfigurationSettings.AppSettings.Keys[key.Key] = key.Value;
                else
                    CMSConfigurationSettings.AppSettings.Keys.Add(key.Key, key.Value);
            }
            return true;
        }

        #region IRemoteConfiguration Members

        public IDomain GetDomainConfig()
        {
            // The lang file is read on the first call only; if ServerDomainManager throws, for
            // example because the file is absent, the field stays null and the next call tries
            // again.
            if (_domainConfig == null)
            {
                ServerDomainManager manager = new ServerDomainManager();
                _domainConfig = manager.GetDomainConfig();
            }

            return _domainConfig;
        }

        public IConfigKey ReadKey(string key)
        {
            try
            {
                // Data-tier failures are logged and wrapped with the key name; a null result is
                // taken by CreateOrUpdateKey to mean the key is not stored yet.
                return CMS.Data.Configuration.ConfigurationDataTier.Instance.ReadKey(key);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("Failed to read config key " + key, ex);
            }
        }

        public void CreateOrUpdateKey(string key, string value, string tag, bool saveToDb = true)
        {
            try
            {
                // Memory is set before any store write, so if the later write throws, the process
                // keeps the new value while the store keeps the old one.
                CMSConfigurationSettings.AppSettings.Keys[key] = value;

                if (saveToDb)
                {
                    // Insert-or-update: a missing key is created with a fresh id from UidGenerater
                    // and the given tag, while an existing key goes through UpdateKey, where the
                    // tag argument is not passed on and memory is set a second time.
                    if (ReadKey(key) == null)
                    {
                        CMS.Data.Configuration.ConfigurationDataTier.Instance.CreateKey(UidGenerater.Instance.Next, key, value, tag);
                    }
                    else
                    {
                        UpdateKey(key, value);
                    }
                }
                else
                {
                    // With saveToDb false the data tier is not touched, and the value is persisted
                    // only through AppSettings.SaveKey.
                    CMSConfigurationSettings.AppSettings.SaveKey(key, value);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // A CMSException thrown by ReadKey or UpdateKey inside this block is wrapped again
                // here, so callers may see a nested CMSException.
                throw new CMSException("Failed to create config key " + key, ex);
            }
        }

        public void UpdateKey(string key, string value)
        {
            try
            {
                // Store first, memory second: if the data tier throws, the in-memory entry keeps
                // its old value.
                CMS.Data.Configuration.ConfigurationDataTier.Instance.UpdateKey(key, value);
                CMSConfigurationSettings.AppSettings.Keys[key] = value;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("Failed to update config key " + key, ex);
            }
        }

        /// <summary>
        /// Gets the boolean value that is associated to the given
        /// key string.
        /// 
        /// </summary>
        /// <param name="configKey"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public bool GetConfigBoolean(String configKey, bool defaultValue)
        {
            // A null or empty key throws ArgumentNullException before the try, so it reaches the
            // caller unwrapped; GetConfigInt and GetConfigString follow the same rule.
            if (string.IsNullOrEmpty(configKey))
            {
                throw new System.ArgumentNullException();
            }

            try
            {
                // Default handling lives in CMSConfigurationSettings; any exception it throws is
                // logged and replaced by a CMSException that carries only a message, so the cause
                // appears only in the log.
                return CMSConfigurationSettings.GetConfigBoolean(configKey, defaultValue);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("Failed to GetConfigBoolean");
            }
            finally
            {
            }
        }

        /// <summary>
        /// Gets the int value that is associated to the given
        /// key string.
        /// 
        /// </summary>
        /// <param name="configKey"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public int GetConfigInt(String configKey, int defaultValue)
        {
            if (string.IsNullOrEmpty(configKey))
            {
                throw new System.ArgumentNullException();
            }

            try
            {
                // Same pattern as GetConfigBoolean, delegating to
                // CMSConfigurationSettings.GetConfigInt.
                return CMSConfigurationSettings.GetConfigInt(configKey, defaultValue);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("Failed to GetConfigInt");
            }
            finally
            {
            }
        }

        /// <summary>
        /// Gets the string value that is associated to the given
        /// key string.
        /// 
        /// </summary>
        /// <param name="configKey"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public string GetConfigString(String configKey, String defaultValue)
        {
            if (string.IsNullOrEmpty(configKey))
            {
                throw new System.ArgumentNullException();
            }

            try
            {
                // Same pattern again, delegating to CMSConfigurationSettings.GetConfigString.
                return CMSConfigurationSettings.GetConfigString(configKey, defaultValue);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw new CMSException("Failed to GetConfigString");
            }
            finally
            {
            }
        }

        /// <summary>
        /// Gets all configuration keys and their values.
        /// 
        /// </summary>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetConfiguration(IUserInfo userInfo)
        {
            try
            {
                // Reads the full key/value map from the data tier rather than from memory, so
                // values written through CreateOrUpdateKey with saveToDb false do not show up
                // here.
                return CMS.Data.Configuration.ConfigurationDataTier.Instance.GetConfiguration();
            }
            catch (Exception ex)
            {
                String exMsg = "Failed to retrieve configuration";
                CMSLogger.Logger.Error(exMsg, ex);
                throw new CMSException(exMsg);
            }
            finally
            {
            }
        }

        #endregion
    }
}
