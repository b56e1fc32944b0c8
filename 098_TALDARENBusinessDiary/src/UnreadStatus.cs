/*
 * Read states with default values READ 0, UNREAD 1, ALL 2.
 */
namespace CMS.Business.Diary
{
    public enum UnreadStatus
    {
        READ,
        UNREAD,
        ALL
    }
}
