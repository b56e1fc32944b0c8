/*
 * Holds the fully qualified type names of a matter cover view and a matter work item as string
 * constants.
 */
namespace IxmeVex.Accounting.Ireland.Client.Constants
{
    public class SmartPartNames
    {
        public const string MatterCoverView = "IxmeVex.Accounting.Ireland.Client.Views.MatterCoverView";
        public const string AccountingMatterWorkItem = "IxmeVex.Accounting.Ireland.Client.WorkItems.AccountingMatterWorkItem";
    }
}
