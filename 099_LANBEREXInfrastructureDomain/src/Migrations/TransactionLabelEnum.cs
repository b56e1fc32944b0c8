/*
 * Label setting: Off, On, or ClosingSuite at 2.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum TransactionLabelEnum : int
    {
        Off = 0,
        On = 1,
        ClosingSuite = 2
    }
}
