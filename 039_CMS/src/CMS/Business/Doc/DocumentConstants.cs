/*
 * Collects document-related identifiers and enums. These cover data-driven model ids for
 * documents, shortcuts, folders, content and workflow, and the attribute keys of the document
 * model. The file also defines download action types, document time selectors and document file
 * types.
 */
using System;

namespace CMS.Business.Doc
{
	public static class DocumentConstants
	{
        public const string MODEL_ID = "oe.doc";
        public const string SHORTCUT_MODEL_ID = "oe.docshortcut";
        public const string FOLDER_MODEL_ID = "oe.doc.folder";
		public const string DOCUMENT_CONTENT_MODEL_ID = "oe.doccontent";
		public const string DOCUMENT_SHORTCUT_ROLE = "DocumentShortcut";

        public const string WORKFLOW_MODEL_ID = "oe.workflow";

        /// <summary>
        /// Attribute keys of the document model, each prefixed with the oe.doc model id.
        /// </summary>
        public static class DataDrivenAttributes
        {
            public const String ID = "oe.doc.id";
            public const String FOLDERID = "oe.doc.folderid";

            public const String NAME = "oe.doc.name";
            public const String REFERENCE = "oe.doc.reference";
            public const String CREATED = "oe.doc.created";
            public const String MODIFIED = "oe.doc.modified";
            public const String AUTHOR = "oe.doc.author";
            public const String DATE = "oe.doc.date";
            public const String EmailTo = "oe.doc.emailto";
            public const String EmailFrom = "oe.doc.emailfrom";
            public const String EmailCC = "oe.doc.emailcc";
            public const String EmailBCC = "oe.doc.emailbcc";
            public const String EmailSubject = "oe.doc.emailsubject";
            public const String EmailDate = "oe.doc.emaildate";

            public const String DistSyncID = "oe.doc.distsyncid";
        }
    }

    public enum DocumentDownloadActionType
    {
        /// <summary>
        /// The only download action type declared.
        /// </summary>
        CHECKOUT
    };

    public interface IDocumentDownloadActionDescriptor
    {
        String Name { get; }
        Boolean Enabled { get; }
        DocumentDownloadActionType ActionType { get; }
    }

    [Serializable()]
    public enum DocumentTime
    {
        CREATED,
        MODIFIED,
        BOTH
    }

    /// <summary>
    /// UNKNOWN is first, so it is the default value of an uninitialised DocumentType.
    /// </summary>
    public enum DocumentType
    {
        UNKNOWN,
        WORD,
        IMAGE,
        TIFF,
        PDF,
        TXT,
        EMAIL,
        EXCEL,
        URL,
        WPD
    }
}
