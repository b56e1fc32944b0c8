
namespace LANBEREX.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Constants of well-known permission names.
    /// </summary>
    public class PermissionNames
    {
        /// <summary>
        /// Permission name for run-time report access
        /// </summary>
        [EnumInfoAttribute("Report Access")]
        public const string ReportPermission = "Infrastructure.PermissionNames.GeneralReportPermission";

        /// <summary>
        /// Permission name for security management.
        /// </summary>
        [EnumInfoAttribute("Security Management")]
        public const string ManageSecurity = "Infrastructure.PermissionNames.ManageSecurity";
    }
}
