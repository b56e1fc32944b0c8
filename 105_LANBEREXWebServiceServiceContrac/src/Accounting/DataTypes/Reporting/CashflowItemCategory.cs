/*
 * Sorts cash flow items into three labelled activity categories; OperationalActivity (0) is the
 * default value.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting {
    public enum CashflowItemCategory {
        [EnumInfo("Operational Activities")]
        OperationalActivity,
        [EnumInfo("Investing Activities")]
        InvestingActivity,
        [EnumInfo("Financing Activities")]
        FinancingActivity
    }
}
