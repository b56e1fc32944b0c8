/*
 * Diary role names, default mail folder keys and the folder model key, held as static readonly
 * strings.
 */
namespace CMS.Business.Diary
{
    public static class DiaryConstants
    {
        /// <summary>
        /// Unlike const, static readonly values are read at run time, so callers see changes
        /// without being rebuilt.
        /// </summary>
        public static readonly string MAIL_ROLE = "mail";
        public static readonly string TASK_ROLE = "task";
        public static readonly string CALL_LOG_ROLE = "calllog";
        public static readonly string APPOINTMENT_ROLE = "appointment";
        public static readonly string TASK_MAIL_DEFAULT = "task_mail_default";
        public static readonly string CALLLOG_MAIL_DEFAULT = "calllog_mail_default";
        public static readonly string APPOINTMENT_MAIL_DEFAULT = "appointment_mail_default";
        public static readonly string SENT_MAIL_DEFAULT = "sent_mail_default";
        public static readonly string DIARY_FOLDER_MODELID = "oe.folder";
    }
}
