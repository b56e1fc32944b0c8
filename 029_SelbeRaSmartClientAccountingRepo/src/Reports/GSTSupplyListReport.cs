using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Tax Supplies List in its plainest form (see <see cref="AccountingListReport"/>): a line for each supply.</summary>
    public class GSTSupplyListReport : AccountingListReport
    {
        public GSTSupplyListReport()
            : base("Tax Supplies List")
        {
        }

        public void SetData(GSTReportingCriteria criteria, GSTSupplyListData data)
        {
            SetRows(data);
        }
    }
}
