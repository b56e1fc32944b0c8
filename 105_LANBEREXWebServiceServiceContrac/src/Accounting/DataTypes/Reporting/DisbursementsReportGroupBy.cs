/*
 * Grouping choices for the disbursements report; None (0) is the default.
 */
namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting {
    public enum DisbursementsReportGroupBy {
        None,
        ResponsiblePerson,
        Division,
        ClientAndMatter
    }
}
