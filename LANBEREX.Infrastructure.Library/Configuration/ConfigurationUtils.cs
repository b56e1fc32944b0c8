namespace LANBEREX.Infrastructure.Library.Configuration
{
    /// <summary>
    /// Packs configuration objects into the text that the configuration service stores
    /// (ConfigurationSetting.ConfigData) and unpacks them again; protects the passwords they hold.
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

        /// <summary>
        /// A password as the stored settings keep it (the SMTP settings' passwords): protected with
        /// the machine's data protection key, as Base64 text; the settings never hold it in clear.
        /// </summary>
        public static string EncryptPassword(this string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return password;
            }
            byte[] protectedBytes = System.Security.Cryptography.ProtectedData.Protect(
                System.Text.Encoding.UTF8.GetBytes(password), null, System.Security.Cryptography.DataProtectionScope.LocalMachine);
            return System.Convert.ToBase64String(protectedBytes);
        }
    }
}
