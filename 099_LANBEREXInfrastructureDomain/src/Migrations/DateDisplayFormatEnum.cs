/*
 * Date display format choices. DefaultDate is zero, so it is the enum's default value.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum DateDisplayFormatEnum : int
    {
        [LocalDescription("Default")]
        DefaultDate = 0,
        [LocalDescription("YearMonthDate")]
        YearMonthDate = 1,
        [LocalDescription("DateMonthYear")]
        DateMonthYear = 2
    }
}
