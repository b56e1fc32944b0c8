using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting {
    /// <summary>
    /// Single-level grouping choices for the matter profitability report, each labelled by
    /// EnumInfo; values follow declared order.
    /// </summary>
    public enum MatterProfitabilityReportGroupBy {
        [EnumInfo("Fee Earner")]
        FeeEarner,
        [EnumInfo("Client")]
        Client,
        [EnumInfo("Matter")]
        Matter,
        [EnumInfo("Matter Category")]
        MatterCategory,
        [EnumInfo("Department")]
        Department,
        // another version's names that the accounting reports (029) use, with no counterpart here
        Division,
    }
}
