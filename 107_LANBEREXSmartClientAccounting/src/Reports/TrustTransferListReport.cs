using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>
    /// A trust and office transfer's list: from trust to office the invoices paid (Targets), from
    /// office to trust the matters credited (Matters); only the one of the direction is set.
    /// </summary>
    public class TrustTransferListReportData
    {
        public bool TrustToOffice { get; set; }

        public FormattedAccount SourceAccount { get; set; }

        public FormattedAccount TargetAccount { get; set; }

        public long DivisionID { get; set; }

        public List<UITrustToOfficeTarget> Targets { get; set; }

        public List<UIMatterAccountSummary> Matters { get; set; }
    }

    /// <summary>The transfer list in its plainest form: the accounts, then a line an invoice paid or a matter credited.</summary>
    public class TrustTransferListReport : BusinessCoreListReport
    {
        public TrustTransferListReport()
            : base("Transfer List", "DisplayName", "AmountToPay", "AmountAllocated")
        {
        }

        public void SetData(TrustTransferListReportData data)
        {
            Subtitle = string.Format("{0} to {1}", data.SourceAccount == null ? null : data.SourceAccount.AccountName,
                data.TargetAccount == null ? null : data.TargetAccount.AccountName);
            SetRows(data.TrustToOffice ? data.Targets : data.Matters, null);
        }
    }
}
