/*
 * Holds one configuration entry as a key, value and tag, fixed by the constructor and read back
 * through getter-only properties.
 */
using System;

namespace CMS.Business.Configuration {
    [Serializable]
    public class ConfigurationKey : IConfigKey {
        private string _key = string.Empty;
        private string _value = string.Empty;
        private string _tag = string.Empty;

        /// <summary>
        /// Values are stored as given, so a null argument replaces the empty-string default.
        /// </summary>
        public ConfigurationKey(string key, string value, string tag) {
            this._key = key;
            this._value = value;
            this._tag = tag;
        }

        public string Key { get => _key; }

        public string Value { get => _value; }

        public string Tag { get => _tag; }
    }
}
