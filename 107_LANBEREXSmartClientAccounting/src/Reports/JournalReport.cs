using System;
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    /// <summary>The journal and period a transaction journal report lists.</summary>
    public class JournalReportParameter
    {
        public string JournalName { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }
    }

    /// <summary>The transaction journal in its plainest form: the journals and period, then a line a transaction.</summary>
    public class JournalReport : BusinessCoreListReport
    {
        public JournalReport()
            : base("Transaction Journal", "TransactionDate", "ReferenceNumber", "Description", "OtherEntityName", "Amount")
        {
        }

        public void SetData(JournalReportParameter parameter, IList<FormattedTransaction> transactions)
        {
            Subtitle = string.Format("{0}  {1:d} - {2:d}", parameter.JournalName, parameter.FromDate, parameter.ToDate);
            SetRows(transactions, null);
        }
    }
}
