using CMS.Config;

namespace CMS.Business.Doc
{
	public static class FenroRaConfigKeys
	{
		// These are constants used in application settings
		// Open Document right after New/Copy option key
		public const string NEWORCOPYDOCUMENT_OPENACTION = "cms.document.action.open";
		public const bool NEWORCOPYDOCUMENT_OPENACTION_DEFAULT = false;
		public const string NEWORCOPYDOCUMENT_OPENACTION_DESC = "Open documents when adding a new document or copying a document";

		// Open Document when Add from template
		public const string ADDFROMLIBRARY_OPENTEMPLATEACTION = "cms.template.action.open";
		public const bool ADDFROMLIBRARY_OPENTEMPLATEACTION_DEFAULT = false;
		public const string ADDFROMLIBRARY_OPENTEMPLATEACTION_DESC = "Open documents when adding a new document from a Library";

		// Multiple Open Document notification display seconds 
		public const string ADDFROMLIBRARY_MULTIOPENACTIONDISPLAYSECONDS = "cms.template.action.taskbar.stay";
		/// <summary>
		/// Although the description says seconds, the default of 10000 looks like a value in
		/// milliseconds.
		/// </summary>
		public const int ADDFROMLIBRARY_MULTIOPENACTIONDISPLAYSECONDS_DEFAULT = 10000;
		public const string ADDFROMLIBRARY_MULTIOPENACTIONDISPLAYSECONDS_DESC = "Notification display time (secs) when adding multiple Library documents";

		// Save last context of AddFromLibrary
		public const string ADDFROMLIBRARY_SAVECONTEXT = "cms.template.addfromlibrary.savecontext";
		public const bool ADDFROMLIBRARY_SAVECONTEXT_DEFAULT = false;
		public const string ADDFROMLIBRARY_SAVECONTEXT_DESC = "Remember last folder when adding from Library (note this may impact the speed of opening the library form)";

		// Word to PDF interop
		public const string WORD_TO_PDF_INTEROP = "cms.wordtopdf.interop";
		public const bool WORD_TO_PDF_INTEROP_DEFAULT = false;
		public const string WORD_TO_PDF_INTEROP_DESC = "Convert to PDF using Microsoft Office";

		// Barcode formats
		public const string BARCODE_FORMATS = "cms.barcode.formats";

        // File Listener directory
        public const string FILE_LISTENER_DIRECTORY = "cms.file.listener.directory";

        public const string FILE_LISTENER_BACKUP_DIRECTORY = "cms.file.listener.backup.directory";

        // File Listener root directory
        public const string FILE_LISTENER_ROOT_DIRECTORY = "cms.file.listener.root.directory";

        // File Listener Interval
        public const string FILE_LISTENER_INTERVAL = "cms.file.listener.interval";

        // Booklet Folder Enabled
        public const string CMS_TEMPLATE_BOOKLET_FOLDER_ENABLED = "cms.template.booklet.folder.enabled";
        public const bool CMS_TEMPLATE_BOOKLET_FOLDER_ENABLED_DEFAULT = false;

	    public const string CMS_ENCRYPT_PDF_USERPASSWORD = "cms.encrypt.pdf.userpassword";
	    public const string CMS_ENCRYPT_PDF_USERPASSWORD_DEFAULT = "";

	    public const string CMS_ENCRYPT_PDF_OWNERPASSWORD = "cms.encrypt.pdf.ownerpassword";
	    public const string CMS_ENCRYPT_PDF_OWNERPASSWORD_DEFAULT = "";

		// Ellipsis for large documents
		public const string ELLIPSIS_FOR_LARGE_DOCS = "cms.doc.ellipsis";
		public const bool ELLIPSIS_FOR_LARGE_DOCS_VALUE = true;

		/// <summary>
		/// Usually when we create a shortcut, we change the name to the default filename
		/// When this is set to true, we don't
		/// </summary>
		public const string SHORTCUT_RETAIN_DOCUMENT_NAME = "cms.doc.shortcut.docname.retain";
		public const bool SHORTCUT_RETAIN_DOCUMENT_NAME_DEFAULT = false;

		/// <summary>
		/// Whether to only check in documents that are checked out on current machine.
		/// </summary>
		public const string CHECKIN_CHECK_OWNER_MACHINE = "cms.doc.checkin.checkownermachine";
		public const bool CHECKIN_CHECK_OWNER_MACHINE_DEFAULT = true;

		/// <summary>
		/// Sort general folders alphabetically ascending
		/// </summary>
		public const string CMS_DOC_SORT_ALL_ALPHA_ASC = "cms.doc.folders.sort.alpha.asc";

        /// <summary>
        /// Sort general folders alphabetically descending
        /// </summary>
        public const string CMS_DOC_SORT_ALL_ALPHA_DESC = "cms.doc.folders.sort.alpha.desc";

		/// <summary>
		/// Sort schema instance folders alphabetically, then subfolders ascending
		/// </summary>
		public const string CMS_DOC_SORT_SCHEMA_SUB_ASC = "cms.doc.folders.sort.schema.sub.asc";

		/// <summary>
		/// Sort schema instance folders alphabetically, then subfolders descending
		/// </summary>
		public const string CMS_DOC_SORT_SCHEMA_SUB_DESC = "cms.doc.folders.sort.schema.sub.desc";

        public const string CMS_DOC_ENCRYPTION_ENABLED = "cms.doc.encryption.enabled";
        public const bool CMS_DOC_ENCRYPTION_ENABLED_DEFAULT = false;

        public const string CMS_DOC_ENCRYPTION_SEED = "cms.doc.encryption.seed";

		/// <summary>
		/// PDFs that are larger than this size will be split so OCR has a chance of reading it sensibly
		/// </summary>
		public const string CMS_PDF_SPLIT_WARNING_SIZE = "cms.pdf.split.warning.size";
		/// <summary>
		/// In bytes, about 10 MB.
		/// </summary>
		public const int CMS_PDF_SPLIT_WARNING_SIZE_DEFAULT = 10000000;

		public static bool VerifyDocumentIsOnCurrentMachine(string documentOwnerMachine)
		{
			// When the check is off every machine counts as the owner machine; otherwise the names
			// must match exactly, including case.
			return CMSConfigurationSettings.GetConfigBoolean(CHECKIN_CHECK_OWNER_MACHINE, true) ? string.Compare(documentOwnerMachine, System.Environment.MachineName) == 0 : true;
		}

		/// <summary>
		/// Prevent 0 Byte Files
		/// </summary>
		public const string CMS_DOCUMENT_PREVENT_0_BYTE_FILES = "cms.document.prevent.0byte.files";
		public const bool CMS_DOCUMENT_PREVENT_0_BYTE_FILES_DEFAULT = false;
		public static readonly string CMS_DOCUMENT_PREVENT_0_BYTE_FILES_DESCRIPTION = "Prevent 0 Byte files";

		/// <summary>
		/// The bytes portion for file transfer
		/// </summary>
		public const string CMS_FILE_TRANSFER_PORTION = "cms.file.transfer.portion";
		/// <summary>
		/// 1024 * 1000 = 1,024,000 bytes per portion.
		/// </summary>
		public const int CMS_FILE_TRANSFER_PORTION_SIZE_BYTES_DEFAULT = 1024 * 1000;
	}
}
