/*
 * Two-way choice. EndOfClosing is zero, so it is the default value.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum HWOutstandingTillDateEnum : int
    {
        EndOfClosing = 0,
        StartOfDocPrep = 1,
    }
}
