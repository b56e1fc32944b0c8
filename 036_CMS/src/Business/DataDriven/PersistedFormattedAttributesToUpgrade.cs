/*
 * Records, per data-driven model, a list of attribute names for the formatted-attribute upgrade,
 * plus the last info ID completed, in the remote configuration. Names are gathered in memory
 * through AddAttributesForModel and written only when PersistAll runs; the read, remove and
 * last-ID methods go straight to configuration. Keys are "cms.formatted.attributes." plus the
 * model name with spaces removed. The progress marker adds ".lastid" to that key, and name lists
 * are stored joined with ';'.
 */
using CMS.Business.Configuration;
using CMS.Business.Util;
using System.Collections.Generic;
using System.Linq;


namespace CMS.Business.DataDriven
{
    /// <summary>Persists that the formatted attribute needs to be set to the complete value.</summary>
    internal class PersistedFormattedAttributesToUpgrade
    {
        private const string CONFIGURATION_KEY_PREFIX = "cms.formatted.attributes.";
        private const string CONFIGURATION_ID_MODEL = "lastid";
        private const string SPLITTER = ";";
        private const string SCOPE_SERVER = "server";

        /// <summary>
        /// Created lazily by Instance. The pending names live only as long as this object, and each
        /// configuration method resolves the remote configuration session anew.
        /// </summary>
        private static PersistedFormattedAttributesToUpgrade _instance;
        private Dictionary<string, List<string>> _attributesForModel = new Dictionary<string, List<string>>();

        private PersistedFormattedAttributesToUpgrade() { }

        public static PersistedFormattedAttributesToUpgrade Instance
        {
            get
            {
                if(_instance == null)
                {
                    _instance = new PersistedFormattedAttributesToUpgrade();
                }
                return _instance;
            }           
        }

        /// <summary>
        /// The first list given for a model is stored by reference, and later calls append to that
        /// same list, so the caller's list grows too. Duplicates are kept here.
        /// </summary>
        public void AddAttributesForModel(string modelName, List<string> attributeNames)
        {
            if(!_attributesForModel.ContainsKey(modelName))
            {
                _attributesForModel.Add(modelName, attributeNames);
            }
            else
            {
                _attributesForModel[modelName].AddRange(attributeNames);
            }
        }

        /// <summary>
        /// A model without a key gets one created with server scope, written as the pending names
        /// joined as they are. Otherwise the stored names keep their order and only names not yet
        /// present are appended. Example: stored "A;B" with pending [B, C] becomes "A;B;C". The
        /// pending dictionary is not cleared, so a later call merges the same names again.
        /// </summary>
        public void PersistAll()
        {
            //persist into the configuration values, preserving existing element: new attributes must be added to it
            IRemoteConfiguration remoteConfig = SessionResolver.Resolve<IRemoteConfiguration>(ConfigurationMgmtSessionName.NAME);

            foreach (KeyValuePair<string, List<string>> pair in _attributesForModel)
            {
                string key = CONFIGURATION_KEY_PREFIX + pair.Key.Replace(" ", string.Empty);
                IConfigKey configKey = remoteConfig.ReadKey(key);

                if (configKey == null)
                {
                    string attributes = string.Join(SPLITTER, pair.Value.ToArray());
                    remoteConfig.CreateOrUpdateKey(key, attributes, SCOPE_SERVER, true);
                }
                else
                {
                    // RemoveEmptyEntries drops blanks, so an empty stored value reads as no names.
                    List<string> existingAttributes = configKey.Value.Split(new string[] { SPLITTER }, System.StringSplitOptions.RemoveEmptyEntries).ToList();

                    //only add attributes that aren't there already
                    foreach (string s in pair.Value)
                    {
                        if (!existingAttributes.Contains(s))
                        {
                            existingAttributes.Add(s);
                        }
                    }

                    string attributes = string.Join(SPLITTER, existingAttributes.ToArray());
                    remoteConfig.UpdateKey(key, attributes);
                }
            }
        }

        /// <summary>
        /// Reads straight from configuration, so names added but not yet persisted are not
        /// returned.
        /// </summary>
        public List<string> GetAttributesForModel(string modelName)
        {
            IRemoteConfiguration remoteConfig = SessionResolver.Resolve<IRemoteConfiguration>(ConfigurationMgmtSessionName.NAME);
            string key = CONFIGURATION_KEY_PREFIX + modelName.Replace(" ", string.Empty);
            IConfigKey configKey = remoteConfig.ReadKey(key);

            if (configKey == null)
            {
                // A missing key means nothing is recorded, and the result is an empty list rather
                // than null.
                return new List<string>(0);
            }
            return configKey.Value.Split(new string[] { SPLITTER }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        }
        /// <summary>
        /// List.Remove takes out the first occurrence of each given name, and names that are absent
        /// are ignored. A missing key is not created, while an existing key is rewritten even when
        /// nothing was removed.
        /// </summary>
        public void RemoveAttributesForModel(string modelName, List<string> attributeNamesToRemove)
        {
            IRemoteConfiguration remoteConfig = SessionResolver.Resolve<IRemoteConfiguration>(ConfigurationMgmtSessionName.NAME);
            string key = CONFIGURATION_KEY_PREFIX + modelName.Replace(" ", string.Empty);
            IConfigKey configKey = remoteConfig.ReadKey(key);

            if (configKey == null)
            {
                return;
            }
            List<string> existingAttributes = configKey.Value.Split(new string[] { SPLITTER }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
            foreach(string attributeName in attributeNamesToRemove)
            {
                existingAttributes.Remove(attributeName);
            }
            string attributes = string.Join(SPLITTER, existingAttributes.ToArray());
            remoteConfig.UpdateKey(key, attributes);
        }
        /// <summary>
        /// -1 means no progress is recorded, both when the key is missing and when its value is not
        /// an integer.
        /// </summary>
        public int GetLastIdCompleted(string modelName)
        {
            IRemoteConfiguration remoteConfig = SessionResolver.Resolve<IRemoteConfiguration>(ConfigurationMgmtSessionName.NAME);
            string key = CONFIGURATION_KEY_PREFIX + modelName.Replace(" ", string.Empty) + "." + CONFIGURATION_ID_MODEL;
            IConfigKey configKey = remoteConfig.ReadKey(key);

            if (configKey == null)
            {
                return -1;
            }
            else
            {
                int lastInfoIdDone = -1;
                bool success = int.TryParse(configKey.Value, out lastInfoIdDone);
                if(success)
                {
                    return lastInfoIdDone;
                }
                else
                {
                    return -1;
                }
            }
        }
        /// <summary>
        /// Creates the key with server scope on first use and overwrites its value afterwards.
        /// </summary>
        public void SetLastIdCompleted(string modelName, int id)
        {
            IRemoteConfiguration remoteConfig = SessionResolver.Resolve<IRemoteConfiguration>(ConfigurationMgmtSessionName.NAME);
            string key = CONFIGURATION_KEY_PREFIX + modelName.Replace(" ", string.Empty) + "." + CONFIGURATION_ID_MODEL;
            IConfigKey configKey = remoteConfig.ReadKey(key);

            if (configKey == null)
            {
                remoteConfig.CreateOrUpdateKey(key, id.ToString(), SCOPE_SERVER, true);
            }
            else
            {
                remoteConfig.UpdateKey(key, id.ToString());
            }
        }
    }
}
