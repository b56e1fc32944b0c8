using System.Collections.Generic;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>The cost centre analysis's rows, as its controller builds them from the general ledger summaries.</summary>
    public class UICostCentreReportData
    {
        public List<UICostCentreReportRow> Rows { get; set; }
    }

    /// <summary>An account's amount in a cost centre.</summary>
    public class UICostCentreReportRow
    {
        public CCAccount Account { get; set; }
        public decimal? Amount { get; set; }
        public CCAccountCategory Category { get; set; }
        public CCCostCentre CostCentre { get; set; }
    }

    /// <summary>An account: its code and name, and the key it sorts by within its category.</summary>
    public class CCAccount
    {
        public string Name { get; set; }
        public string SortKey { get; set; }
    }

    /// <summary>An account category: its name and the key the categories sort by.</summary>
    public class CCAccountCategory
    {
        public string Name { get; set; }
        public string SortKey { get; set; }
    }

    public class CCCostCentre
    {
        public string Name { get; set; }
    }
}
