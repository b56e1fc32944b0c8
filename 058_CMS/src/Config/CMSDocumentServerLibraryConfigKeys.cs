namespace CMS.Config
{
    /// <summary>
    /// NEW CMS Document Server Library configuration keys.
    /// </summary>
    /// <remarks>
    /// Only NEW (and not fully constant) settings are appeared in this static class.
    /// </remarks>
    public static class CMSDocumentServerLibraryConfigKeys
    {
        /// <summary>
        /// Name of the configurated the document name generator.  
        /// If not set, default file name generator used.
        /// </summary>
        public const string COPY_DOC_NAME_GENERATOR = "cms.doc.copy.namegenerator";

        /// <summary>
        /// Determines if the images should be replaced for the other document version containing same files on docvers import.
        /// </summary>
        public const string REFRESH_DOCUMENT_TAGS = "cms.document.refresh.tags";

        /// <summary>
        /// Fallback value for the REFRESH_DOCUMENT_TAGS setting when it is not configured; tag
        /// refresh is on unless the setting turns it off.
        /// </summary>
        public const bool REFRESH_DOCUMENT_TAGS_DEFAULT = true;

        /// <summary>
        /// Indicates if standard DOCX document custom properties should be loaded/saved.
        /// </summary>
        public const string DOC_CUSTOM_PROPERTIES_DOCX_STANDARD = "cms.doc.custom.properties.docx.standard";

        /// <summary>
        /// Indication if for OCR enabled file extensions an automaic cheksum computation should be executed on post commit pipeline.
        /// </summary>
        public const string AUTO_CHECKSUM_ENABLED = "cms.docmanagement.auto.checksum";

        /// <summary>
        /// Fallback value for DOC_CUSTOM_PROPERTIES_DOCX_STANDARD, not for AUTO_CHECKSUM_ENABLED
        /// declared just above it; standard DOCX properties are handled unless the setting is off.
        /// Being a const, callers compile the value in, so changing it needs those callers rebuilt.
        /// </summary>
        public const bool DOC_CUSTOM_PROPERTIES_DOCX_STANDARD_DEFAULT = true;

        /// <summary>
        /// Indicates if the check in should be ignore and repaired if not content is modified.
        /// </summary>
        public const string DISCARD_NOCHANGE_CHECKIN = "cms.docmanagement.discard.nochange.checkin";

        /// <summary>
        /// Retunrs file extensions for which the file versioning is no applicable.
        /// </summary>
        public const string DO_NOT_VERSION_FILE_EXTENSIONS = "cms.docmanagement.noversioning.file.extensions";

        /// <summary>
        /// Returns number of retained versions.
        /// </summary>
        public const string FILE_VERSION_COUNT_RETENTION = "cms.docmanagement.version.count.retention";
    }
}
