/*
 * Attribute, usable only on properties, that adds nothing to SettingAttribute.
 */
using System;
using System.Configuration;

namespace LANBEREX.Infrastructure.Interface.Configuration {
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ClientScopedSettingAttribute : SettingAttribute { }
}
