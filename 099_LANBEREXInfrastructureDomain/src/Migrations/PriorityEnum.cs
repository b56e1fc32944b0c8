/*
 * Priority switch, with Off at zero and Priority at one.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum PriorityEnum : int
    {
        Off = 0,
        Priority = 1
    }
}
