/*
 * Adds accounting extension-site names to the inherited BusinessCore set; the values are plain
 * strings, one has a UI: prefix, and several pair a ribbon with its groups.
 */
namespace LANBEREX.SmartClient.Accounting.Interface.Constants
{
    public class UIExtensionSiteNames : LANBEREX.SmartClient.BusinessCore.Interface.Constants.UIExtensionSiteNames
    {
        public const string TestRibbonGroups = "TestRibbon_Groups";
        public const string TestRibbonAccountingGroup = "TestRibbon_AccountingGroup";

        public const string ManagementRibbonEmployeesGroup = "ManagementRibbon_EmployeesGroup";
        public const string ManagementRibbonIntegrationsGroup = "ManagementRibbon_IntegrationGroup";

        public const string BillingPaymentsRibbonPage = "Accounting.BillingPayments.PageGroups";

        public const string OfficeRibbonGroups = "OfficeRibbon_Groups";
        public const string TrustRibbonGroups = "TrustRibbon_Groups";

        /// <summary>
        /// These two are static fields, not constants, so they are read at run time and cannot
        /// appear where a compile-time constant is required, such as attribute arguments.
        /// </summary>
        public static string OfficeTrustTransferGroups = "OfficeTrustTransfer_Groups";
        public static string TrustOfficeTransferGroups = "TrustOfficeTransfer_Groups";

        public const string WorkItemEntryPageGroups = "UI:WorkItemEntryPageGroups";
    }
}
