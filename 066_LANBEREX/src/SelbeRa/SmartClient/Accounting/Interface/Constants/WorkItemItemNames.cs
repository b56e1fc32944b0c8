/*
 * Holds the key string for the accounting configuration work item entry.
 */
namespace SelbeRa.SmartClient.Accounting.Interface.Constants
{
	public class WorkItemItemNames
	{
		public const string AccountingConfig = "WorkItemItemNames.AccountingConfig";
	}
}
