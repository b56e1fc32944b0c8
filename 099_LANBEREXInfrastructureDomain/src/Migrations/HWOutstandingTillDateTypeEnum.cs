/*
 * Choice of DeedOnly, MortgageOnly or DeedOrMortgage, stored as 0 to 2.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum HWOutstandingTillDateTypeEnum : int
    {
        DeedOnly = 0,
        MortgageOnly = 1,
        DeedOrMortgage = 2
    }
}
