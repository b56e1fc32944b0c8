namespace LANBEREX.SmartClient.Infrastructure.Interface.Constants
{
    public class ConfigurationNames
    {
        /// <summary>
        /// Key under which the infrastructure configuration is looked up.
        /// </summary>
        public const string InfrastructureConfig = "config://LANBEREX.SmartClient.Infrastructure/InfrastructureConfig";
    }
}
