using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Tax Acquisitions List in its plainest form (see <see cref="AccountingListReport"/>): a line for each acquisition.</summary>
    public class GSTAcquisitionListReport : AccountingListReport
    {
        public GSTAcquisitionListReport()
            : base("Tax Acquisitions List")
        {
        }

        public void SetData(GSTReportingCriteria criteria, GSTAcquisitionListData data)
        {
            SetRows(data);
        }
    }
}
