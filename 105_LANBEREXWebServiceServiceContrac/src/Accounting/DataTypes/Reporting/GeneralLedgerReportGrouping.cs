/*
 * Two labelled groupings for a general ledger report; AccountCode is 0 and therefore the default.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting {
    public enum GeneralLedgerReportGrouping {
        [EnumInfo("Account Code")]
        AccountCode,
        [EnumInfo("Division, then by Cost Centre")]
        DivisionThenByCostCenter
    }
}
