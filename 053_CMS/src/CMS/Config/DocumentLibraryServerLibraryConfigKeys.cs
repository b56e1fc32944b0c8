/*
 * Holds configuration key names, and defaults for some of them, for document library settings: tag
 * refresh, default role updates, bracket-style tag patterns, distributed sync scheduling and
 * storage, and Word merge-field tags.
 */
namespace CMS.Config
{
    public class DocumentLibraryServerLibraryConfigKeys
    {
        public const string REFRESH_DOCUMENT_TAGS = "cms.document.refresh.tags";
        public const bool REFRESH_DOCUMENT_TAGS_DEFAULT = true;

        public const string UPDATE_DEFAULT_ROLES = "cms.libraries.updatedefaultroles";

        /// <summary>
        /// Bracket tag keys use a tag. prefix without cms. and mostly come as an enabled flag plus
        /// an expression. The quote style has only an enabled key here.
        /// </summary>
        public const string TAG_ANGLEBRACKETS_ENABLED = "tag.anglebrackets.enabled";
        public const string TAG_ANGLEBRACKETS_EXPRESSION = "tag.anglebrackets.expression";

        public const string TAG_CURLYBRACKETS_ENABLED = "tag.curlybrackets.enabled";
        public const string TAG_QUOTEBRACKETS_ENABLED = "tag.quotebrackets.enabled";

        public const string TAG_CURLYBRACKETS_EXPRESSION = "tag.curlybrackets.expression";

        public const string TAG_DASHBRACKETS_ENABLED = "tag.dashbrackets.enabled";
        public const string TAG_DASHBRACKETS_EXPRESSION = "tag.dashbrackets.expression";

        public const string TAG_MERGEFIELDBRACKETS_ENABLED = "tag.mergefieldbrackets.enabled";
        public const string TAG_MERGEFIELDBRACKETS_EXPRESSION = "tag.mergefieldbrackets.expression";

        public const string TAG_ROUNDBRACKETS_ENABLED = "tag.roundbrackets.enabled";
        public const string TAG_ROUNDBRACKETS_EXPRESSION = "tag.roundbrackets.expression";

        public const string TAG_SQUAREBRACKETS_ENABLED = "tag.squarebrackets.enabled";
        public const string TAG_SQUAREBRACKETS_EXPRESSION = "tag.squarebrackets.expression";

        /// <summary>
        /// Automatic distributed sync is off by default.
        /// </summary>
        public const string CMS_LIBRARY_DISTRIBUTEDSYNC_AUTOSYNC_ENABLED =
            "cms.library.distributedsync.autosync.enabled";

        public const bool CMS_LIBRARY_DISTRIBUTEDSYNC_AUTOSYNC_ENABLED_DEFAULT = false;

        public const string CMS_LIBRARY_DISTRIBUTEDSYNC_INTERVAL = "cms.library.distributedsync.interval";
        public const string CMS_LIBRARY_DISTRIBUTEDSYNC_INTERVAL_DEFAULT = "Daily";

        public const string CMS_LIBRARY_DISTRIBUTEDSYNC_TASKTIME = "cms.library.distributedsync.tasktime";
        /// <summary>
        /// The sync interval and task time defaults are strings, with the time written in 12-hour
        /// form with an AM/PM marker.
        /// </summary>
        public const string CMS_LIBRARY_DISTRIBUTEDSYNC_TASKTIME_DEFAULT = "11:30:00 PM";

        public const string CMS_LIBRARY_DISTRIBUTEDSYNC_TYPE = "cms.library.distributedsync.type";
        /// <summary>
        /// Both the sync type and the online storage type default to the word none.
        /// </summary>
        public const string CMS_LIBRARY_DISTRIBUTEDSYNC_TYPE_DEFAULT = "none";

        public const string CMS_LIBRARY_DISTRIBUTEDSYNC_ONLINESTORAGE_TYPE =
            "cms.library.distributedsync.onlinestorage.type";
        public const string CMS_LIBRARY_DISTRIBUTEDSYNC_ONLINESTORAGE_TYPE_DEFAULT = "none";

        public const string CMS_LIBRARY_DISTRIBUTEDSYNC_ONLINESTORAGE_CONNECTIONSTRING =
            "cms.library.distributedsync.onlinestorage.connectionstring";
        public const string CMS_LIBRARY_DISTRIBUTEDSYNC_ONLINESTORAGE_CONNECTIONSTRING_DEFAULT = "";

        public const string CMS_TAGS_WORD_MERGEFIELDS = "cms.tags.word.mergefields";
        /// <summary>
        /// Merge-field tags are off unless configured, while tag refresh defaults to on.
        /// </summary>
        public const bool CMS_TAGS_WORD_MERGEFIELDS_DEFAULT = false;
    }
}
