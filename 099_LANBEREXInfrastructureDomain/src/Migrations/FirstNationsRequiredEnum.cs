/*
 * Requirement choices. None is 3, which keeps it distinct from Off at 0.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum FirstNationsRequiredEnum : int
    {
        Off = 0,
        Any = 1,
        All = 2,
        None = 3
    }
}
