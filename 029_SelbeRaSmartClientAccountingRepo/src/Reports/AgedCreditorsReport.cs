using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Aged Creditors Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each creditor row.</summary>
    public class AgedCreditorsReport : AccountingListReport
    {
        public AgedCreditorsReport()
            : base("Aged Creditors Report")
        {
        }

        public void SetData(AgedCreditorsReportData criteria, bool data)
        {
            SetRows(data);
        }
    }
}
