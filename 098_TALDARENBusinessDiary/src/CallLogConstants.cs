/*
 * String constants for three tab scope labels and for keys, most of which start with oe.cl.
 */
namespace CMS.Business.Diary
{
    public class CallLogConstants
    {
        // tab scopes
        public const string ALL_BY_DAY = "All by Day";
        public const string ALL_BY_WEEK = "All by Week";
        public const string ALL_BY_MONTH = "All by Month";

        /// <summary>
        /// As const values these are compiled into callers, so changing one needs callers rebuilt.
        /// </summary>
        public const string MODEL_ID = "oe.calllog";
        public const string MESSAGE_BODY = "oe.cl.body";
        public const string CALLLOG_CREATED_DATE = "oe.cl.cdate";
        public const string CREATOR = "oe.cl.user";
        public const string CL_STATUS = "oe.cl.status";
        public const string CL_TYPE = "oe.cl.type";
        public const string RECIPIENTS = "oe.cl.assignedusers";
        public const string ATTACHMENTS = "oe.cl.attachments";
    }
}
