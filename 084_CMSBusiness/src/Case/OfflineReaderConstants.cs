/*
 * Holds the XML attribute names that the offline internal email writer puts on each InternalEmail
 * element and that the reader looks up again, so renaming a value stops files written earlier from
 * being read back.
 */
namespace CMS.Business.Case
{
    public static class OfflineReaderConstants
    {
        public static readonly string DOCUMENT_NAME = "DocumentName";
        public static readonly string DOCUMENT_ID = "DocumentID";
        public static readonly string DOCUMENT_VERSION = "DocumentVersion";
        public static readonly string DOCUMENT_CATEGORY = "DocumentCategory";

        public static readonly string DOCUMENT_CREATED = "DocumentCreated";
        public static readonly string DOCUMENT_MODIFIED = "DocumentModified";
        public static readonly string DOCUMENT_OWNER = "DocumentOwner";

        public static readonly string CLIENT_NAME = "ClientName";
        public static readonly string CLIENT_ID = "ClientID";

        public static readonly string CASE_NAME = "CaseName";
        public static readonly string CASE_ID = "CaseID";

        /// <summary>
        /// The date is stored as the decimal text from DateTimeUtil.ToDecimal, which the reader
        /// parses back with Convert.ToDecimal.
        /// </summary>
        public static readonly string DAY = "Day";
        public static readonly string FOLDER = "Folder";
        public static readonly string MEMO = "Memo";
    }
}
