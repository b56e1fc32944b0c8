using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Consolidated Tax Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each tax entry.</summary>
    public class ConsolidatedTaxReport : AccountingListReport
    {
        public ConsolidatedTaxReport()
            : base("Consolidated Tax Report")
        {
        }

        public void SetData(GSTReportingCriteria criteria, UIConsolidatedTaxReportData data)
        {
            SetRows(data);
        }
    }
}
