/*
 * Three-way scope choice stored as 0, 1 or 2: None, This or All.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum ChargeParcelEnumeration : int
    {
        None = 0,
        This = 1,
        All = 2
    }
}
