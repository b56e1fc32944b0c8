/*
 * A reminder is either handled or unhandled.
 */
namespace CMS.Business.Reminder
{
    public enum ReminderStatus
    {
        Handled,
        Unhandled
    }
}
