using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Disbursement Action Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each disbursement.</summary>
    public class DisbursementActionReport : AccountingListReport
    {
        public DisbursementActionReport()
            : base("Disbursement Action Report")
        {
        }

        public void SetData(DisbursementsReportCriteria criteria, DisbursementsReportData data)
        {
            SetRows(data);
        }
    }
}
