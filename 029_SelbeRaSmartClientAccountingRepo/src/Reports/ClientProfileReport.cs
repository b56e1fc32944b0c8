using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Client Profile Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each client row.</summary>
    public class ClientProfileReport : AccountingListReport
    {
        public ClientProfileReport()
            : base("Client Profile Report")
        {
        }

        public void SetData(ClientProfileReportCriteria criteria, ClientProfileReportData data)
        {
            SetRows(data);
        }
    }
}
