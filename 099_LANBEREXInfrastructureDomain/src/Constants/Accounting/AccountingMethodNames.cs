/*
 * Holds accounting method codes as string constants, each tagged with an EnumInfo display label.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain.Constants.Accounting
{
    // ReSharper disable once RedundantNameQualifier
    public class AccountingMethodNames
    {
        [EnumInfo("Accrual Basis")]
        public const string AccrualBasis = "AccuralBasis";

        [EnumInfo("Cash Basis")]
        public const string CashBasis = "CashBasis";
    }
}
