using IxmeVex.Accounting.Ireland.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;
using SelbeRa.SmartClient.Accounting.Report.Views;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// The VAT report's parameters: the supplies list's (journal, period, reporting method, billing
    /// period), as the Irish service's criteria.
    /// </summary>
    [SmartPart]
    public class MiverioGSTSupplyListReportParameterView : GSTSupplyListReportParameterView
    {
        public new OutsourceGSTReportingCriteria GetCriteria()
        {
            var criteria = base.GetCriteria();
            return new OutsourceGSTReportingCriteria
            {
                JournalID = criteria.JournalID,
                PeriodStart = criteria.PeriodStart,
                PeriodEnd = criteria.PeriodEnd,
                AccrualBasis = criteria.AccrualBasis,
                BillingPeriod = criteria.BillingPeriod
            };
        }
    }
}
