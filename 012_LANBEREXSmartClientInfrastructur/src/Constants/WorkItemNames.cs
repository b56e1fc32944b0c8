/*
 * Names of the option and dashboard work items.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.Constants
{
	public class WorkItemNames
	{
        public const string OptionWorkItem = "OptionWorkItem";
        public const string DashboardWorkItem = "DashboardWorkItem";
	}
}
