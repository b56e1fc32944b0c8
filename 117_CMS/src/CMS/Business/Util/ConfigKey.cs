/*
 * Field attribute that records a configuration key name and an optional default value string.
 */
using System;

namespace CMS.Business.Util
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ConfigKey : Attribute
    {
        private string name;
        public string defaultValue;

        public ConfigKey(string name)
        {
            this.name = name;
        }
    }
}
