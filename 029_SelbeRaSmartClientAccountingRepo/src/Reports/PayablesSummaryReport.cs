using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Purchases Summary Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each supplier summary.</summary>
    public class PayablesSummaryReport : AccountingListReport
    {
        public PayablesSummaryReport()
            : base("Purchases Summary Report")
        {
        }

        public void SetData(DisbursementsReportCriteria criteria, UIDisbursementsReportData data)
        {
            SetRows(data);
        }
    }
}
