/*
 * String keys for dashboard widgets, each in the form Name.Scope with a scope of Personal,
 * Department or Firm. Constant names don't always carry the scope; Debtors, for example, holds
 * "Debtors.Firm". Being const, the values are compiled into any assembly that uses them.
 */
namespace LANBEREX.SmartClient.Accounting.Constants
{
    public static class DashboardWidgetID
    {
        public const string BillingHistoryPersonal = "BillingHistory.Personal";

        public const string BillingHistoryDepartment = "BillingHistory.Department";

        public const string BillingHistoryFirm = "BillingHistory.Firm";

        public const string ChargeableHistoryPersonal = "ChargeableHistory.Personal";

        public const string ChargeablePersonal = "Chargeable.Personal";

        public const string BillingPersonal = "Billing.Personal";

        public const string FeesByCategoryFirm = "FeesByCategory.Firm";

        public const string FeesByDepartment = "FeesByDepartment.Firm";

        public const string StagedBillingTrackerFirm = "StagedBillingTracker.Firm";

        public const string Debtors = "Debtors.Firm";

        public const string PrescribedTransaction = "PrescribedTransaction.Firm";
    }
}
