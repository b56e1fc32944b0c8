/*
 * Timesheet time steps whose numeric value is their length in minutes, for example TwoHours = 120.
 */
namespace CMS.Ui.Timesheet
{
    public enum TimesheetResolution
    {
        OneMinute = 1,
        FiveMinutes = 5,
        SixMinutes = 6,
        TenMinutes = 10,
        FifteenMinutes = 15,
        TwentyMinutes = 20,
        ThirtyMinutes = 30,
        OneHour = 60,
        TwoHours = 120,
        ThreeHours = 180
    }
}
