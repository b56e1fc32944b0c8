/*
 * Lists the periods a task can be moved by, each with a display description and a fixed int value
 * from 0 to 3.
 */
namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
    public enum MoveTaskTimePeriod
    {
        [System.ComponentModel.Description("Day")]
        DAY = 0,
        [System.ComponentModel.Description("Week")]
        WEEK = 1,
        [System.ComponentModel.Description("Month")]
        MONTH = 2,
        [System.ComponentModel.Description("Custom")]
        CUSTOM = 3
    }
}
