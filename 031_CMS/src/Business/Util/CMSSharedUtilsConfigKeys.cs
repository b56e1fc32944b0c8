/*
 * Names the configuration keys for the CMS date-time format and the quick file task default
 * folder, and the date-time default value.
 */
using VallaVel;

namespace CMS.Business.Util
{
    public class CMSSharedUtilsConfigKeys
    {
        public const string CMS_DATETIME_FORMAT = "cms.datetime.format";
        public static string CMS_DATETIME_FORMAT_DEFAULT = CMSSharedClientServerLibConfigKeys.CMS_DATETIME_FORMAT_DEFAULT;
        public const string QUICK_FILE_TASK_DEFAULT_FOLDER = "cms.quick.file.task.default.folder";
    }
}
