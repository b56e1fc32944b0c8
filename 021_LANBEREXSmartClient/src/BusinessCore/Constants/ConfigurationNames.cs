namespace LANBEREX.SmartClient.BusinessCore.Constants
{
    /// <summary>
    /// Names of configuration entries that this module reads or writes.
    /// </summary>
    public class ConfigurationNames 
    {
        /// <summary>
        /// Used for the configuration of the recently used matters.
        /// </summary>
        public const string RecentlyUsedMatters = "config://LANBEREX.SmartClient.BusinessCore.Configurations.RecentlyUsedMatters";
    }
}
