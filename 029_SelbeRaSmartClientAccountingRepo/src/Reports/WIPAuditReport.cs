using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The Time Movement Report in its plainest form (see <see cref="AccountingListReport"/>): a line for each audit entry.</summary>
    public class WIPAuditReport : AccountingListReport
    {
        public WIPAuditReport()
            : base("Time Movement Report")
        {
        }

        public void SetData(AuditEntryCriteria criteria, AuditEntryData data)
        {
            SetRows(data);
        }
    }
}
