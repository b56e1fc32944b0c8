using System;
using System.ComponentModel;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Describes an enum member by the key of its localised text; the description is the key.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalDescriptionAttribute : DescriptionAttribute
    {
        public LocalDescriptionAttribute(string key)
            : base(key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }
}
