/*
 * String keys that name cached lookups, mostly one per BusinessCoreService result shape, such as
 * full or simple matters, clients, employees and entities.
 */
namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// Constants to define the names of the cache keys.
	/// </summary>
	public class LookUpCacheKey
	{
		/// <summary>
		/// Unlike the others, this key is prefixed with the constants namespace instead of a
		/// service name.
		/// </summary>
		public const string PropertyName = "LANBEREX.BusinessCore.Interface.Constants::PropertyName";
		/// <summary>
		/// Full and simple variants of the same record use distinct keys, so their cached entries
		/// stay separate.
		/// </summary>
		public const string Matter = "LANBEREX.BusinessCoreService::GetMatter";
		public const string MatterSimple = "LANBEREX.BusinessCoreService::MatterSimpleAggregate";
		public const string MatterReport = "LANBEREX.BuinsessCoreService::MatterReportAggregate";
		public const string Client = "LANBEREX.BusinessCoreService::GetClient";
		public const string Employee = "LANBEREX.BusinessCoreService::GetEmployee";
		public const string User = "LANBEREX.BusinessCoreService::UserAggregate";

		public const string EmployeeSimple = "LANBEREX.BusinessCoreService::EmployeeSimpleAggregate";
		public const string Entity = "LANBEREX.BusinessCoreService::GetEntity";

		public const string EntitySimple = "LANBEREX.BusinessCoreService::EntitySimpleAggregate";
		public const string ClientSimple = "LANBEREX.BusinessCoreService::ClientSimpleAggregate";
		/// <summary>
		/// Prefixed with a profile service name instead of BusinessCoreService.
		/// </summary>
		public const string SecurityEntity = "LANBEREX.ProfileService::SecurityEntityAggregate";
	}
}
