namespace CMS.Business.Config
{
    /// <summary>
    /// Key strings are matched exactly against stored keys. Changing a value's text detaches
    /// settings already saved under the old text. Const values are copied into callers when they
    /// are compiled, so changing one needs callers rebuilt.
    /// </summary>
    public static class CMSServerConfigurationKeys
    {
        /// <summary>
        /// Key for reading the archive root path from configuration.
        /// </summary>
        public const string CMS_ARCHIVE_ROOT = "cms.archive.root";

        public const string DATA_DRIVEN_SCHEMA_ROOT = "cms.dd.schema.root";

        /// <summary>
        /// Key for reading root of xpdf output path from configuration.
        /// </summary>
        public const string XPDF_OUTPUT_ROOT = "cms.xpdf.output";

        /// <summary>
        /// Key for the xpdf filename.
        /// </summary>
        public const string XPDF_FILE_NAME = "cms.xpdf.filename";

        /// <summary>
        /// Key for the pdf contrast threshold.
        /// </summary>
        public const string PDF_INVERT_THRESHOLD = "cms.pdf.invert.threshold";

        /// <summary>
        /// Key to the CMS PDF crop factor
        /// </summary>
        public const string PDF_INVERT_CROPFACTOR = "cms.pdf.invert.cropfactor";

        /// <summary>
        /// Key to the CMS drawing document repository root folder
        /// </summary>
        public const string DRAWING_REPOSITORY = "cms.drawing.repository";

        /// <summary>
        /// Key for the archive tiff output root folder
        /// </summary>
        public const string TIFF_OUTPUT = "cms.tiff.output";

        /// <summary>
        /// Key to the CMS word document repository root folder
        /// </summary>
        public const string WORD_REPOSITORY = "cms.word.repository";

        /// <summary>
        /// Key to CMS booklet export working root folder
        /// </summary>
        public const string BOOKLET_REPOSITORY = "cms.booklet.repository";

        /// <summary>
        /// Key to CMS precedent folder.
        /// </summary>
        public const string PRECEDENT_REPOSITORY = "cms.precedent.repository";

        /// <summary>
        /// Key to CMS excel folder.
        /// </summary>
        public const string EXCEL_REPOSITORY = "cms.excel.repository";

        /// <summary>
        /// Key to local-to-client event push on or off.
        /// </summary>
        public const string EVENT_PUSH = "cms.event.push";

        /// <summary>
        /// Key to the CMS server database access method. 
        /// </summary>
        public const string DB_USE_ODBC = "cms.database.useodbc";

        /// <summary>
        /// Key to the CMS server database access connection string.
        /// </summary>
        public const string DB_CONNECTION = "cms.database.connection";

        /// <summary>
        /// Key to the CMS server backup folder
        /// </summary>
        public const string BACKUP_ROOT = "cms.backup.root";

        /// <summary>
        /// Key to the server hosting the CMS database to be backed up.
        /// </summary>
        public const string BACKUP_SERVER = "cms.backup.server";

        /// <summary>
        /// Key to the CMS server database credentials
        /// </summary>
        public const string BACKUP_USER = "cms.backup.user";

        /// <summary>
        /// Key to the CMS server database credentials
        /// </summary>
        public const string BACKUP_PASSWORD = "cms.backup.password";

        /// <summary>
        /// Key to the CMS server database to be backed up.
        /// </summary>
        public const string BACKUP_DATABASE = "cms.backup.database";

        /// <summary>
        /// Key to scratch work area for CMS precedent documents
        /// </summary>
        public const string PRECEDENT_WORKAREA = "cms.precedent.workarea";

        /// <summary>
        /// Key to the CMS data root folder
        /// </summary>
        public const string DATA_ROOT = "cms.data.root";

        /// <summary>
        /// Key to allow the orientation of the images in-booklets to be adjusted.
        /// </summary>
        public const string BOOKLET_ORIENTATION = "cms.booklet.orientation";

        /// <summary>
        /// Key to allow images to be optionally cropped when outputting CMS booklets.
        /// </summary>
        public const string BOOKLET_CROP = "cms.booklet.crop";

        /// <summary>
        /// Key to allow frequent Database Backups
        /// </summary>
        public const string BACKUP_ENABLED = "cms.autobackup.enabled";

        /// <summary>
        /// Key to control frequency of event purging from CMS database.
        /// </summary>
        public const string EVENT_PURGE_INTERVAL = "cms.event.purge.interval";

        /// <summary>
        /// Key to control per document prefix configuration file.
        /// </summary>
        public const string DOCUMENT_PREFIX_FILE = "cms.document.prefix.file";

        /// <summary>
        /// Key to control which file types are crawled for content.
        /// </summary>
        public const string CONTENT_SEARCH_ALLOWABLE_EXTS = "cms.contentsearch.allowableexts";

        /// <summary>
        /// Optional Document Optimal Size, any images larger than the value (bytes) will be converted to the preset size
        /// </summary>
        public const string DOCUMENT_OPTIMAL_SIZE = "document.optimal.size";

        /// <summary>
        /// The key text differs in spelling from the constant name. Trace stored values by this
        /// string, not by the name.
        /// </summary>
        public const string FILE_TRANSFER_DIR = "cms.file.transer.folder";

        /// <summary>
        /// Additional Backup Root.
        /// </summary>
        public const string SECONDARY_BACKUP_ROOT = "cms.archive.root.secondary";

        /// <summary>
        /// Each constant below names only a key. How its value is read and what range it takes are
        /// set by its readers.
        /// </summary>
        public const string LOAD_CHILDFOLDERS = "cms.office.addin.childfolders";

        public const string OCR_IMAGE_FILES = "cms.search.ocr.imagefiles";

        /// <summary>
        /// SEARCH_CRAWLER_BATCH_SIZE and the .quiet key below are separate keys. Setting one does
        /// not set the other.
        /// </summary>
        public const string SEARCH_CRAWLER_BATCH_SIZE = "cms.indexcrawl.batchsize";

        public const string SEARCH_CRAWLER_BATCH_SIZE_QUIET = "cms.indexcrawl.batchsize.quiet";

        public const string SEARCH_CRAWLER_BUSY_CPU = "cms.indexcrawl.busycpu";

        /// <summary>
        /// The busy and quiet intervals are read from separate keys and can differ.
        /// </summary>
        public const string INDEX_CRAWLER_BUSY_INTERVAL = "cms.indexcrawl.interval.busy";

        public const string INDEX_CRAWLER_QUIET_INTERVAL = "cms.indexcrawl.interval.quiet";

        public const string PERF_MONITOR_CPU_INTERVAL = "cms.perfmon.cpu.interval";

        /// <summary>
        /// Key to number of iterations to use in the average CPU calculation.
        /// </summary>
        public const string PERF_MONITOR_CPU_AVG_ITERATIONS = "cms.perfmon.cpu.avg.iterations";

        public const string INDEX_CRAWLER_ENABLED = "cms.indexcrawler.enable";

        public const string INDEX_CRAWLER_START_AT = "cms.indexcrawl.startat";

        public const string INDEX_CRAWL_SEARCH_MODEL_ID_ACTION = "cms.indexcrawl.action.searchmodelid.enable";

        public const string INDEX_CRAWL_MODEL_VERSION_ACTION = "cms.indexcrawl.action.modelversion.enable";

        /// <summary>
        /// The start and end hours are read from separate keys. Both must be set for a window to be
        /// defined.
        /// </summary>
        public const string INDEX_CRAWLER_OPTIMAL_START_HOUR = "cms.indexcrawl.optimal.start";

        public const string INDEX_CRAWLER_OPTIMAL_END_HOUR = "cms.indexcrawl.optimal.end";

        /// <summary>
        /// Worker and I/O thread limits are separate keys.
        /// </summary>
        public const string THREADPOOL_MAX_WORKER_THREADS = "cms.threadpool.maxworkers";

        public const string THREADPOOL_MAX_IO_THREADS = "cms.threadpool.maxio";

        public const string CLEAN_STANDARD_TEMP_FOLDER = "cms.task.cleantempdir.cleanstandard";

        /// <summary>
        /// Number of indexing queue items to process during Index Queue busy period.
        /// </summary>
        public const string INDEX_QUEUE_PROCESS_AMOUNT_BUSY = "cms.indexqueue.process.busy";

        /// <summary>
        /// Number of indexing queue items to process during Index Queue quiet period.
        /// </summary>
        public const string INDEX_QUEUE_PROCESS_AMOUNT_QUIET = "cms.indexqueue.process.quiet";

        /// <summary>
        /// Indexing queue processing, quiet time start.
        /// </summary>
        public const string INDEX_QUEUE_QUIET_START_HOUR = "cms.indexqueue.quiet.start";

        /// <summary>
        /// Indexing queue processing, quiet time finish.
        /// </summary>
        public const string INDEX_QUEUE_QUIET_END_HOUR = "cms.indexqueue.quiet.end";

        /// <summary>
        /// Key holding the start time for skipping content indexing.
        /// </summary>
        public const string INDEX_QUEUE_CONTENT_QUIET_START_HOUR = "cms.indexqueue.content.quiet.start";

        /// <summary>
        /// Key holding the end time for skipping content indexing.
        /// </summary>
        public const string INDEX_QUEUE_CONTENT_QUIET_END_HOUR = "cms.indexqueue.content.quiet.end";

        /// <summary>
        /// Number of times to attempt to index a file before deleting it from the queue.
        /// </summary>
        public const string INDEX_QUEUE_ATTEMPTS = "cms.indexqueue.attempts";

        /// <summary>
        /// Documents with this priority or less will be indexed in the busy period as well as the quiet period.
        /// </summary>
        public const string INDEX_QUEUE_BUSY_PRIORITY_MAX = "cms.indexqueue.busy.priority.max";

        /// <summary>
        /// With this default, documents of priority 3 or less are indexed in the busy period as
        /// well as the quiet period.
        /// </summary>
        public const int INDEX_QUEUE_BUSY_PRIORITY_MAX_DEFAULT = 3;

        /// <summary>
        /// Timeout period in seconds for database backup.
        /// </summary>
        public const string DB_BACKUP_TIMEOUT = "cms.db.backup.timeout";

        /// <summary>
        /// Default timeout period in seconds for database backup.
        /// </summary>
        public const int DB_BACKUP_TIMEOUT_DEFAULT = 2400;
        
        /// <summary>
        /// Maximum number of concurrent users that will be allowed by the server.
        /// </summary>
        public const string TOTAL_CONCURRENT_USERS = "cms.users.concurrent.total";
        
        /// <summary>
        /// Used when cms.users.concurrent.total is absent, e.g.
        /// GetConfigInt(TOTAL_CONCURRENT_USERS, TOTAL_CONCURRENT_USERS_DEFAULT).
        /// </summary>
        public const int TOTAL_CONCURRENT_USERS_DEFAULT = 1000;

        /// <summary>
        /// Users that are able to open multiple CMS connections.
        /// </summary>
        public const string MULTI_LOGON_USERS = "cms.user.multilogons";

        /// <summary>
        /// string.Empty is a field, not a literal, so this cannot be const. Being static readonly,
        /// it is read at run time rather than copied into callers.
        /// </summary>
        public static readonly string MULTI_LOGON_USERS_DEFAULT = string.Empty;


        public const string CMS_BRIEF_FOLDER_PATH = "cms.brief.folder.path";

        public const string CMS_CLIENT_REF_FORMAT = "cms.client.ref.format";

        /// <summary>
        /// Used when cms.client.ref.format is absent. The text is stored and compared as written.
        /// </summary>
        public const string CMS_CLIENT_REF_FORMAT_DEFAULT = "[SURNAME;char=3;padding=3][UN;padding=3]";

        public const string CMS_CASE_REF_FORMAT = "cms.case.ref.format";

        public const string CMS_CASE_REF_FORMAT_DEFAULT = "[CLIENTREF][UN;padding=3]";

        public const string CMS_GENERATE_CLIENT_REFERENCE = "cms.generate.client.reference";

        /// <summary>
        /// Client reference generation stays off unless the key is set to true.
        /// </summary>
        public const bool CMS_GENERATE_CLIENT_REFERENCE_DEFAULT = false;

        public const string CMS_GENERATE_CASE_REFERENCE = "cms.generate.case.reference";

        /// <summary>
        /// Case reference generation stays off unless the key is set to true.
        /// </summary>
        public const bool CMS_GENERATE_CASE_REFERENCE_DEFAULT = false;

        public const string CMS_REINDEX_DOCUMENTS_2011_COMPLETE = "cms.docs.reindex.2011.complete";

        public const bool CMS_REINDEX_DOCUMENTS_2011_COMPLETE_DEFAULT = false;

        public const string CMS_BRIEF_UPDATE_WORD_FIELDS = "cms.brief.updatewordfields";

        /// <summary>
        /// Updating stays on unless the key is set to false.
        /// </summary>
        public const bool CMS_BRIEF_UPDATE_WORD_FIELDS_DEFAULT = true;

        public const string CMS_BRIEF_ADDDOCUMENT_TIMEOUT = "cms.brief.adddocument.timeout";

        /// <summary>
        /// This is 15 times smaller than the save timeout default: 120000 × 15 = 1800000.
        /// </summary>
        public const int CMS_BRIEF_ADDDOCUMENT_TIMEOUT_DEFAULT = 120000;


        public const string CMS_BRIEF_SAVE_TIMEOUT = "cms.brief.save.timeout";

        /// <summary>
        /// Both brief timeouts share a unit, so they can be compared directly.
        /// </summary>
        public const int CMS_BRIEF_SAVE_TIMEOUT_DEFAULT = 1800000;

    }
}
