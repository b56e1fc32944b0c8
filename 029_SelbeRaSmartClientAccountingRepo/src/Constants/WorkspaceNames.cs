/*
 * Adds two workspace names to the inherited set; the string of each constant matches its field
 * name.
 */
namespace SelbeRa.SmartClient.Accounting.Report.Constants
{
    public class WorkspaceNames : LANBEREX.SmartClient.Infrastructure.Interface.Constants.WorkspaceNames
    {
        public const string SupplierDetailsWorkspace = "SupplierDetailsWorkspace";
        public const string WorkItemEntryContextWorkspace = "WorkItemEntryContextWorkspace";
    }
}
