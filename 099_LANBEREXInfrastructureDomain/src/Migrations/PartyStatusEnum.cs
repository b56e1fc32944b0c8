/*
 * Party status choice: Off, Create or AddNew, stored as 0 to 2.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum PartyStatusEnum : int
    {
        Off = 0,
        Create = 1,
        AddNew = 2,
    }
}
