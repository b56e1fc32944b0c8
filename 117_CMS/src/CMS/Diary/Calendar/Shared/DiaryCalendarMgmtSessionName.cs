/*
 * Holds the constant name string "DiaryCalendarMgmtSession".
 */
namespace CMS.Diary.Calendar.Shared
{
    public static class DiaryCalendarMgmtSessionName
    {
        public const string Name = "DiaryCalendarMgmtSession";
    }
}
