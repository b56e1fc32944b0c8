/*
 * Service lookup names that extend the infrastructure's ServiceNames, so both sets are reachable
 * through this class. The values mix dotted names, lowercase slugs and session names. A constant
 * here with the same name as a base one would hide it.
 */
namespace IxmeVex.Jalravel.Interface.Constants
{
    public class ServiceNames : LANBEREX.Infrastructure.Interface.Constants.ServiceNames
    {
        public const string JalravelService = "Jalravel.TalneVia.Service";
        public const string IntegrationService = "jalravel-integration";

        public const string DashboardService = "dashboard";

        public const string RulesService = "Alert.Service";

        public const string UserMgmtSession = "UserMgmtSession";
        public const string MasterProcessMgmtSession = "MasterProcessMgmtSession";
        public const string ConfigurationMgmtSession = "ConfigurationMgmtSession";
    }
}
