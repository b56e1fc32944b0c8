using System;

namespace CMS.Ui.Forms
{
    #region CMSUiLibraryConfigKeys

    /// <summary>
    /// Client settings keys paired with the defaults used when a key has no value. The key strings
    /// are what gets looked up, so renaming a constant is harmless but changing its string orphans
    /// any stored value.
    /// </summary>
    public static class CMSUiLibraryConfigKeys
        {
            #region CMS Task Activity Display

            /// <summary>
            /// This key has no paired default here, so callers have to supply their own.
            /// </summary>
            public const string CMS_BARCODE_TYPES = "cms.barcode.types";

            public const string CMS_TASK_DATEEDITOR_PAUSE = "cms.task.dateeditor.pause";
            /// <summary>
            /// Pause for the task date editor, in milliseconds if read as such: 5000 gives five
            /// seconds.
            /// </summary>
            public const int CMS_TASK_DATEEDITOR_PAUSE_DEFAULT = 5000;

            #endregion

            #region CMS Task Activity Display

            /// <summary>
            /// Neither of these keys has a default constant here.
            /// </summary>
            public const string CMS_USE_MY_VIEW = "cms.use.myview";
            public const string CMS_VIEW_ALLCLIENTS_ON = "cms.view.allclients.on";

            #endregion

            #region Appointment Defaults

            /// <summary>
            /// This key has no default constant here.
            /// </summary>
            public const string APPOINTMENT_DEFAULT_USER_KEY = "cms.app.default.user";

            #endregion

            #region Follow Up

            public const string FOLLOWUP_DEFAULT_ON_KEY = "cms.followup.default.on";
            public const bool FOLLOWUP_DEFAULT_VALUE = false;

            public const string FOLLOWUP_REMINDER_INTERVAL_KEY = "cms.followup.reminder.interval";
            /// <summary>
            /// Reminder interval used when the key is unset, 15 units as read by the caller.
            /// </summary>
            public const int FOLLOWUP_REMINDER_INTERVAL_VALUE = 15;

            #endregion

            #region Form Defaults
            /// <summary>
            /// The default width for row labels on the data driven form
            /// </summary>
            public const string DDFORM_DEFAULT_WIDTH = "cms.ddform.label.width";
            /// <summary>
            /// Label column width in pixels used when the key is unset.
            /// </summary>
            public const int DDFORM_DEFAULT_WIDTH_VALUE = 130;
            /// <summary>
            /// Defines the gap between items in a row on the data driven form.
            /// </summary>
            public const string DDFORM_ROW_COLUMN_WIDTH = "cms.ddform.row.column.width";
            public const int DDFORM_DEFAULT_ROW_COLUMN_WIDTH = 8;
            /// <summary>
            /// Defines the gap between elements and the sides of the form
            /// </summary>
            public const string DDFORM_LEFT_RIGHT_MARGIN_WIDTH = "cms.ddform.left.right.margin.width";
            public const int DDFORM_DEFAULT_LEFT_RIGHT_MARGIN_WIDTH = 8;
            /// <summary>
            /// Defines the height between rows
            /// </summary>
            public const string DDFORM_HEIGHTSEPERATION = "cms.ddform.height.seperation";
            public const int DDFORM_HEIGHTSEPERATION_DEFAULT = 2;
            /// <summary>
            /// Defines the width beteween the label and its associated control
            /// </summary>
            public const string DDFORM_LABEL_CONTROL_SPACING = "cms.ddform.label.control.space";
            public const int DDFORM_LABEL_CONTROL_SPACING_DEFAULT = 14;
            /// <summary>
            /// Default alignment of the label.
            /// </summary>
            public const string DDFORM_LABEL_ALIGNMENT = "cms.ddform.label.alignment";
            /// <summary>
            /// This value has to parse as an alignment name, so changing it to free text would
            /// break the parse.
            /// </summary>
            public const string DDFORM_LABEL_ALIGNMENT_DEFAULT = "MiddleRight";

            /// <summary>
            /// Whether or not all labels on the form should be the same width, i.e. expand compatibilty with underlying grid
            /// </summary>
            public const string DDFORM_LABEL_SUFFIX = "cms.ddform.label.suffix";
            /// <summary>
            /// The suffix appended to form labels; set the key to an empty string to show no
            /// suffix.
            /// </summary>
            public const string DDFORM_LABEL_SUFFIX_DEFAULT = ":";
            /// <summary>
            /// The key string starts with "cms.form" rather than "cms.ddform", so it has to be kept
            /// as it is to match stored settings.
            /// </summary>
            public const string DDFORM_UNIFORM_LABELS = "cms.form.uniform.labels";
            public const bool DDFORM_UNIFORM_LABELS_VALUE = true;

            public const string CMS_CASE_EMAIL_FOLDER = "cms.case.email.folder";
            /// <summary>
            /// Case and client emails go to folders with the same default name, but each has its
            /// own key, so they can be split.
            /// </summary>
            public const string CMS_CASE_EMAIL_FOLDER_DEFAULT = "Correspondence";
            public const string CMS_CLIENT_EMAIL_FOLDER = "cms.client.email.folder";
            public const string CMS_CLIENT_EMAIL_FOLDER_DEFAULT = "Correspondence";

            public const string CMS_CLIENT_WEBBROWSER_URLS = "cms.client.webbrowser.urls";
            /// <summary>
            /// An empty default means no browser URLs are configured.
            /// </summary>
            public const string CMS_CLIENT_WEBBROWSER_URLS_DEFAULT = "";
            public const string CMS_CLIENT_WEBBROWSER_EXTERNAL = "cms.client.webbrowser.external";
            public const bool CMS_CLIENT_WEBBROWSER_EXTERNAL_DEFAULT = true;

            public const string CMS_SCANS_ENABLE_FILENAME_PREFIXES = "cms.scans.enable.filename.prefixes";
            public const bool CMS_SCANS_ENABLE_FILENAME_PREFIXES_DEFAULT = false;

            public const string CMS_SEARCH_LIST_TOTAL = "cms.search.list.total";
            /// <summary>
            /// The default total of 100 is below the default maximum of 1000, so an override of the
            /// total should not go above the maximum.
            /// </summary>
            public const int CMS_SEARCH_LIST_TOTAL_DEFAULT = 100;

            public const string CMS_SEARCH_LIST_MAX = "cms.search.list.max";
            public const int CMS_SEARCH_LIST_MAX_DEFAULT = 1000;

            public const string CMS_GROUP_ACTION_CLIENT_EMAIL_ENABLED = "cms.group.action.client.email.enabled";
            public const bool CMS_GROUP_ACTION_CLIENT_EMAIL_ENABLED_DEFAULT = true;

            public const string CMS_GROUP_ACTION_SEARCH_PAGE_SIZE = "cms.group.action.search.page.size";
            /// <summary>
            /// Page size for the group action search, the same as the default search list maximum.
            /// </summary>
            public const int CMS_GROUP_ACTION_SEARCH_PAGE_SIZE_DEFAULT = 1000;

            public const string CMS_APPOINTMENT_24HOUR = "cms.appointment.24hour";
            public const bool CMS_APPOINTMENT_24HOUR_DEFAULT = true;
            public const string CMS_DDFORM_WARNONCLOSE = "cms.ddform.warnonclose";
            public const bool CMS_DDFORM_WARNONCLOSE_DEFAULT = false;

            public const string CMS_BOOKLET_ENABLED = "cms.booklet.enabled";
            public const bool CMS_BOOKLET_ENABLED_DEFAULT = true;

            public const string CMS_ARCHIVE_ENABLED = "cms.archive.enabled";
            public const bool CMS_ARCHIVE_ENABLED_DEFAULT = true;

            public const string CMS_CASE_REPORT_PDF = "cms.case.report.pdf";
            public const bool CMS_CASE_REPORT_PDF_DEFAULT = true;

            public const string CMS_CALLLOG_CATEGORY_VALUES = "cms.calllog.category.values";
            /// <summary>
            /// The default is a lone separator, so splitting it on ";" gives only empty entries,
            /// meaning no categories.
            /// </summary>
            public const string CMS_CALLLOG_CATEGORY_VALUES_DEFAULT = ";";

            public const string CMS_EMAIL_TONAME_TRIMQUOTE = "cms.email.toname.trimquote";
            public const bool CMS_EMAIL_TONAME_TRIMQUOTE_DEFAULT = false;

            public const string CMS_EMAIL_TO_MAX = "cms.email.to.max";
            /// <summary>
            /// Default upper limit of 8 on the number of email recipients.
            /// </summary>
            public const int CMS_EMAIL_TO_MAX_DEFAULT = 8;
            #endregion

            #region Activity Time Range

            /// <summary>
            /// The key string sits under "cms.case.activity" even though the constant name leaves
            /// out "case".
            /// </summary>
            public const string CMS_ACTIVITY_TIME_RANGE = "cms.case.activity.timerange";
            public const bool CMS_ACTIVITY_TIME_RANGE_DEFAULT = false;

            /// <summary>
            /// The constant says USER, but the key string reads "use.renderers".
            /// </summary>
            public const string CMS_LIBRARY_USER_RENDERER = "cms.library.use.renderers";
            public const bool CMS_LIBRARY_USER_RENDERER_DEFAULT = true;

            /// <summary>
            /// Client Configuration that determines whether or not a reply or forward email is
            /// automatically archived.  Default is to autoarchive.
            /// </summary>
            public const string CMS_INTERNALMAIL_REPLYORFORWARD_AUTOARCHIVE = "cms.internalmail.replyorforward.autoarchive";
            public const bool CMS_INTERNALMAIL_REPLYORFORWARD_AUTOARCHIVE_DEFAULT = true;

            public const string CMS_CAN_CLOSE_CASE = "cms.can.close.case";
            public const bool CMS_CAN_CLOSE_CASE_DEFAULT = true;

            public const string CMS_IMPORT_NEW_DISPLAY = "cms.importnew.display";
            public const bool CMS_IMPORT_NEW_DISPLAY_DEFAULT = true;

            public const string CMS_IMPORT_FROM_LIBRARY = "cms.import.library.display";
            public const bool CMS_IMPORT_FROM_LIBRARY_DEFAULT = true;

            public const string CMS_IMPORT_FROM_HOTDOCS = "cms.import.hotdocs.display";
            public const bool CMS_IMPORT_FROM_HOTDOCS_DEFAULT = true;

            // The following display quick library as a option on the global file menu, the ability to choose activity as a template
            // and also the use of a quick library in dictation
            public const string CMS_IMPORT_FROM_QUICK_LIBRARY = "cms.quick.templates.enabled";
            /// <summary>
            /// A single key controls all three quick library uses described above.
            /// </summary>
            public const bool CMS_IMPORT_FROM_QUICK_LIBRARY_DEFAULT = true;

            // The name of the quick templates library within the library structure
            public const string CMS_QUICK_LIBRARY_NAME = "cms.quick.template.library.name";
            public const string CMS_QUICK_LIBRARY_NAME_DEFAULT = "Quick Templates";

            public const string CMS_USE_CASE_CATEGORY_HIERARCHY = "cms.use.case.category.hierarchy";
            public const bool CMS_USE_CASE_CATEGORY_HIERARCHY_DEFAULT = true;

            public const string CMS_USE_EXPLORER_CAPTION = "cms.use.explorer.caption";
            public const bool CMS_USE_EXPLORER_CAPTION_DEFAULT = true;

            public const string CMS_EMAIL_AS_PDF_ENABLED = "cms.email.as.pdf.enabled";
            public const bool CMS_EMAIL_AS_PDF_ENABLED_DEFAULT = true;

            /// <summary>
            /// CMS_EMAIL_AS_SECURED_PDF_ENABLED displays the option to generate a email as PDF tagged with a secure watermark.
            /// </summary>
            public const string CMS_EMAIL_AS_SECURE_PDF_ENABLED = "cms.email.as.secure.pdf.enabled";
            public const bool CMS_EMAIL_AS_SECURE_PDF_ENABLED_DEFAULT = true;

            /// <summary>
            /// CMS_DICTATION_AUTO_POPULATE manages whether or not the templates library is available from the dropdown menu inside the dictation tab as a source for autopopulating the details of the wave document.
            /// </summary>
			public const string CMS_DICTATION_AUTO_POPULATE = "cms.dictation.autopopulate";
			public const bool CMS_DICTATION_AUTO_POPULATE_DEFAULT = true;

            /// <summary>
            /// CMS_DICTATION_AUTO_POPULATE_LIBRARY defines the name of the library which is displayed in the dictation tab inside the ui in the autopopulate dropdown menu.
            /// </summary>
			public const string CMS_DICTATION_AUTO_POPULATE_LIBRARY = "cms.dictation.autopopulate.library";
            public const string CMS_DICTATION_AUTO_POPULATE_LIBRARY_DEFAULT = "Templates";

			public const string CMS_ADD_NEW_EMAIL = "cms.addnewemail.display";
            public const bool CMS_ADD_NEW_EMAIL_DEFAULT = true;

			public const string CMS_NAV_SEARCH_ON = "cms.nav.search.on";
            public const bool CMS_NAV_SEARCH_ON_DEFAULT_VALUE = true;

            // Use Outlook_Mapi for drag and drop emails, otherwise uses Aspose API
            // to disable Mapi in favour of Aspose, set false
            public const string CMS_DRAGDROP_OUTLOOK_MAPI = "cms.dragdrop.outlook.mapi";
            /// <summary>
            /// With the default of false, MAPI is off and the Aspose path is used.
            /// </summary>
            public const bool CMS_DRAGDROP_OUTLOOK_MAPI_DEFAULT = false;

            // True to use the CallLog New features defaults the recipient to the Current Selected User
            // use false to default to the Client Main Contact as the recipient
            public const string CMS_CALLLOG_NEW_DEFAULT_CURRENTUSER = "cms.calllog.new.recipient.currentuser";
            public const bool CMS_CALLLOG_NEW_DEFAULT_CURRENTUSER_DEFAULT = false;

            /// <summary>
            /// Bypasses the drag and drop code and uses the Aspose API to extract emails from dropped Outlook files
            /// </summary>
            public const string CMS_DRAGDROP_EMAIL_ASPOSE_BYPASS = "cms.dragdrop.email.aspose.bypass";
            /// <summary>
            /// Defaults to true, so the Aspose bypass applies unless the key turns it off.
            /// </summary>
            public const bool CMS_DRAGDROP_EMAIL_ASPOSE_BYPASS_DEFAULT = true;

            /// <summary>
            /// Managed CMS DevExpress Dateedit controls allow a change in the date's constituents when scrolled.
            /// </summary>
            public const string CMS_DATEEDIT_ALLOWSCROLL = "cms.dateedit.allowscroll";
            public const bool CMS_DATEEDIT_ALLOWSCROLL_DEFAULT = true;

            /// <summary>
            /// Managed CMS DevExpress Currency Editor controls allow a change in value when scrolled.
            /// </summary>
            public const string CMS_CURRENCYEDIT_ALLOWSCROLL = "cms.currencyedit.allowscroll";
            public const bool CMS_CURRENCYEDIT_ALLOWSCROLL_DEFAULT = true;

            /// <summary>
            /// Whether or not the time sheets functionality is exposed via the UI
            /// </summary>
            public const string CMS_USE_TIMESHEETS = "cms.use.timesheets";

            /// <summary>
            /// CMS_USE_TIMESHEETS above and CMS_FORMAT_OUTGOING_EMAILS below have no default
            /// constants.
            /// </summary>
            public const string CMS_CLIENT_MATTER_ACTIVITY_TAB = "cms.matter.activity.tab";
            public const bool CMS_CLIENT_MATTER_ACTIVITY_TAB_DEFAULT = false;

            /// <summary>
            /// CMS_FORMAT_OUTGOING_EMAILS debug option to track outgoing email formats stored in the archive.
            /// </summary>
			public const string CMS_FORMAT_OUTGOING_EMAILS = "cms.addnewemail.subject.format";

			/// <summary>
			/// CMS_REDACTED_STRING defines the string to be used when redacting protected information.
			/// </summary>
			public const string CMS_REDACTED_STRING = "cms.redacted.string";
			/// <summary>
			/// The text put in place of redacted values when the key is unset.
			/// </summary>
			public const string CMS_REDACTED_STRING_DEFAULT = "*REDACTED*";

            public const string CMS_FOLLOWUP_TASK_DISPLAY = "cms.followup.task.display";
            public const bool CMS_FOLLOWUP_TASK_DISPLAY_DEFAULT = false;

            /// <summary>
            /// CMS_TASKIST_MOUSEWHEEL_ENABLED Controls the behaviour of the scrolling wheel to navigate the lists of the dashboard
            /// Setting this option to false can resolve issues with accidental scrolling of lists whilst using the mousewheel 
            /// because the movement was too sensitive.
            /// </summary>
            public const string CMS_TASKIST_MOUSEWHEEL_ENABLED = "cms.task.list.mousewheel.enabled";
            public const bool CMS_TASKIST_MOUSEWHEEL_ENABLED_DEFAULT = true;

            // Keys to specify the name and reference of the columns from an imported excel spreadsheet when using group action bulk archive.
            public const string CMS_BULKARCHIVE_DEFAULT_NAME = "cms.bulk.archive.column.mattername";
            public const string CMS_BULKARCHIVE_DEFAULT_NAME_DEFAULT = "MatterName";
            public const string CMS_BULKARCHIVE_DEFAULT_REF = "cms.bulk.archive.column.matterref";
            /// <summary>
            /// Default column header names looked up in an imported bulk archive spreadsheet; they
            /// have to match the sheet's headers.
            /// </summary>
            public const string CMS_BULKARCHIVE_DEFAULT_REF_DEFAULT = "Reference"; // Case Reference!.name

            /// <summary>
            /// CMS_BULKARCHIVE_DEFAULT_STATUS defines which status field we should use by default when archiving cases within the group action on a bulk upload spreadsheet
            /// </summary>
            public const string CMS_BULKARCHIVE_DEFAULT_STATUS = "cms.bulk.archive.column.matterstatus";
            /// <summary>
            /// Unlike the name and reference defaults, the status and debtor balance defaults name
            /// attributes rather than column headers.
            /// </summary>
            public const string CMS_BULKARCHIVE_DEFAULT_STATUS_DEFAULT = "archive.status.attribute";

            /// <summary>
            /// CMS_BULKARCHIVE_DEFAULT_DEBTORBALANCE defines which debtor balance field we should use by default when archiving cases within the group action on a bulk upload spreadsheet.
            /// This attribute is used to check whether debt is still owed before archiving.
            /// </summary>
            public const string CMS_BULKARCHIVE_DEFAULT_DEBTORBALANCE = "cms.bulk.archive.column.debtorbalance";
            public const string CMS_BULKARCHIVE_DEFAULT_DEBTORBALANCE_DEFAULT = "debtorbalance";

            /// <summary>
            /// CMS_CONFLICT_CHECK_MASK_TYPE defines which mask type will be used to filter results of the Identify Conflict Check
            /// </summary>
            public const string CMS_CONFLICT_CHECK_MASK_TYPE = "cms.conflict.check.masktype";
            /// <summary>
            /// The default mask type shows every conflict check result.
            /// </summary>
            public const string CMS_CONFLICT_CHECK_MASK_TYPE_DEFAULT = "Show All";

            /// <summary>
            /// CMS_CONFLICT_CHECK_DESIGNATED_RECIPIENT defines which recipient will be used as the identification number in messages that are send in the Identify Conflict Check
            /// </summary>
            public const string CMS_CONFLICT_CHECK_DESIGNATED_RECIPIENT = "cms.conflict.check.designated_recipient";

            /// <summary>
            /// CMS_CONFLICT_CHECK_DEFAULT_ALERT_OWNER_RECIPIENT defines which recipient will alert to the selected responsible UserGroup
            /// </summary>
            public const string CMS_CONFLICT_CHECK_DEFAULT_ALERT_OWNER_RECIPIENT = "cms.conflict.check.default_alert_owner_recipient";

            #endregion
        }
    #endregion
}
