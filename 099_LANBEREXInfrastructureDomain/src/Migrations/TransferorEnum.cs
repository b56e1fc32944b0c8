/*
 * Transferor setting: Off, On, OnlyLender or OnlyClient, stored as 0 to 3.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum TransferorEnum : int
    {
        Off = 0,
        On = 1,
        OnlyLender = 2,
        OnlyClient = 3,
    }
}
