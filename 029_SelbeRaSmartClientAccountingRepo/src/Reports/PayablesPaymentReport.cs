using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Purchases Payment Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each purchase paid.</summary>
    public class PayablesPaymentReport : AccountingListReport
    {
        public PayablesPaymentReport()
            : base("Purchases Payment Report")
        {
        }

        public void SetData(DisbursementsReportCriteria criteria, DisbursementsReportData data)
        {
            SetRows(data);
        }
    }
}
