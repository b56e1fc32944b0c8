/*
 * Field names for document entries in the search index, covering names, extension, content,
 * version, ids, tags, dates, ownership, status, size and folder.
 */
namespace CMS.Business.Search
{
    public static class DocumentSearchFields
    {
        public static readonly string FULL_DOCUMENT_NAME = "DocumentName";
        public static readonly string DOCUMENT_NAME_WITHOUT_EXT = "DocNameNoExt";
        public static readonly string EXTENSION = "Extension";
        public static readonly string CONTENT = "Content";
        /// <summary>
        /// Upper-case value, unlike most others here.
        /// </summary>
        public static readonly string VERSION = "VERSION";
        public static readonly string FSID = "FSID";
        public static readonly string INFOID = "INFOID";
        public static readonly string TAG_FIELD = "tag";
        public static readonly string CREATED = "created";
        public static readonly string MODIFIED = "modified";
        /// <summary>
        /// These fields carry a doc prefix in their values, while CREATED and MODIFIED above use
        /// bare words.
        /// </summary>
        public static readonly string OWNER = "docOwner";
        public static readonly string LAST_MODIFIED_BY = "docLastModifiedBy";
        public static readonly string CREATED_BY = "docCreatedBy";
        public static readonly string STATUS = "docStatus";
        public static readonly string SIZE = "docSize";      
        public static readonly string VERSION_TAG = "docVersionTag";
        public static readonly string FOLDERID = "folderId";
    }
}
