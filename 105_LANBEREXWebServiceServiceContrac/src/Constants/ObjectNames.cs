/*
 * Constants that name service objects by string key, one per service plus a template entry.
 */
namespace LANBEREX.WebService.ServiceContracts.Constants
{
    using System;

	/// <summary>
	/// Obsolete with the error flag set to true, so any reference to this class or its constants
	/// fails compilation rather than only raising a warning.
	/// </summary>
	[Obsolete("Spring objects no longer in use", true)]
	public class ObjectNames
	{
		public const string AuthenticationService   =       "authenticationService";
		public const string BusinessCoreService     =       "businessCoreService";
        public const string AccountingService       =       "accountingService";
		public const string ReportService           =       "reportService";
		public const string ConfigurationService    =       "configurationService";
		public const string ProfileService          =       "profileService";
		public const string RepositoryService       =       "repositoryService";
        public const string AuditLogService         =       "auditLogService";
        public const string ServiceTemplate         =       "serviceTemplate";

    }
}
