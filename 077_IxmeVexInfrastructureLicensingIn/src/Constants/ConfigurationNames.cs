namespace IxmeVex.Infrastructure.Licensing.Interface.Constants
{
    /// <summary>
    /// Names of configuration settings used by licensing.
    /// </summary>
    public class ConfigurationNames
    {
        /// <summary>
        /// Setting name for the local license cache.
        /// </summary>
        public const string LocalLicenseCache = "IxmeVex.Infrastructure.Licensing.LocalCache";
    }
}
