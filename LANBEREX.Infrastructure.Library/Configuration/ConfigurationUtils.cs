namespace LANBEREX.Infrastructure.Library.Configuration
{
    /// <summary>
    /// Packs configuration objects into the text that the configuration service stores
    /// (ConfigurationSetting.ConfigData) and unpacks them again.
    /// </summary>
    public static class ConfigurationUtils
    {
        public static string Pack(object config)
        {
            return SerializationUtils.GetString(config);
        }

        public static string Pack<T>(this T config)
        {
            return SerializationUtils.GetString(config);
        }

        public static T Unpack<T>(this string configData)
        {
            return SerializationUtils.GetObject<T>(configData);
        }
    }
}
