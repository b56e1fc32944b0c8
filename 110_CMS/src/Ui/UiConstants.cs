/*
 * Holds the string keys for UI settings and options, with a few default values, so every caller
 * uses the same spelling of each key.
 */
namespace CMS.Ui
{
    /// <summary>
    /// collection of Ui specific constant values
    /// </summary>
    public static class UiConstants
    {
        /// <summary>
        /// These are static readonly rather than const, so other assemblies read each value at run
        /// time from this one and see a changed key without being recompiled.
        /// </summary>
        public static readonly string CHECKIN_DOCS_ON_APP_CLOSE_KEY = "cms.app.exit.checkin";
        public static readonly string SHOW_APP_EXIT_WARNING_KEY = "cms.app.exit.dialog.show";
        public static readonly string PROMPT_FOR_USER_KEY = "prompt.for.user";
        public static readonly string SHOW_MULTI_DOCS_OPEN_WARNING_KEY = "cms.doc.open.warning";
        public static readonly string AUTO_REPLY_INTERNAL_MAIL_CHECKIN_KEY = "cms.im.auto.reply";
        public static readonly string AUTO_REPLY_INTERNAL_MAIL_DIALOG = "cms.im.autoreply.dialog";
        public static readonly string EXPLORER_DRAGDROP_DIALOG_KEY = "cms.dragdrop.explorer.dialog";
        public static readonly string EXPLORER_DRAG_KEY = "cms.drag.explorer.enabled";
        /// <summary>
        /// Default that goes with EXPLORER_DRAG_KEY, as the shared name shows; its value is false.
        /// </summary>
        public static readonly bool EXPLORER_DRAG_KEY_DEFAULT = false;
        public static readonly string EXPLORER_RENAME_ON_COPY = "cms.explorer.rename.on.copy";
        public static readonly string EXPLORER_RENAME_ON_ADD_QUICK = "cms.explorer.rename.on.add.quick";
        public static readonly string EXPLORER_COPYPASTE_LINKED_DOCUMENTS = "cms.copy.paste.linked.documents";
        public static readonly string EXPLORER_PROMPT_FOR_CHECKOUT_ON_OPEN = "cms.explorer.prompt.for.checkout.on.open";
        public static readonly string EXPLORER_AUTO_CHECKOUT_ON_OPEN = "cms.explorer.auto.checkout.on.open";
        public static readonly string EXPLORER_AUTO_CHECKOUT_ON_OPEN_EXTENSIONS = "cms.explorer.auto.checkout.on.open.extensions";
        /// <summary>
        /// Default for the key above: a comma-separated list of eight extensions, each with its
        /// leading dot and no spaces, so splitting on commas yields ".doc", ".docx" and so on with
        /// no trimming needed.
        /// </summary>
        public static readonly string EXPLORER_AUTO_CHECKOUT_ON_OPEN_EXTENSIONS_DEFAULT = ".doc,.docx,.dot,.dotx,.xls,.xlsx,.txt,.rtf";
        public static readonly string EXPLORER_DRAG_AS_LINK_KEY = "cms.drag.as.link.key";
        public static readonly string OFFLINE_WORKAREA_ROOT_KEY = "cms.offline.workarea";
        public static readonly string OFFLINE_AUTO_ENABLED_KEY = "cms.offline.auto.enabled";
        public static readonly string CLIENT_DBLCLICK_OPEN_DOC_EXPLR_KEY = "cms.client.doubleclick.openexplorer";
        public static readonly string CASE_DBLCLICK_SAME_AS_CLIENT_DBLCLICK = "cms.case.doubleclick.sameas.client";
        public static readonly string DD_MDI_FORM = "cms.ddform.mdi";
        public static readonly string DD_FORM_ACCEPT_ENABLED = "cms.ddform.accept.enabled";
        /// <summary>
        /// Its value is CHECKIN_DOCS_ON_APP_CLOSE_KEY's value with ".auto" appended, keeping the
        /// two keys in one dotted family while remaining distinct strings.
        /// </summary>
        public static readonly string CHECKIN_DOCS_ON_APP_CLOSE_AUTOMATIC_KEY = "cms.app.exit.checkin.auto";
        /// <summary>
        /// Unlike the fields around it this one is neither readonly nor const, so any code can
        /// assign a different key to it at run time.
        /// </summary>
        public static string CHECKIN_DOCS_MANDATORY_COMMENT_DIALOG_SHOW = "cms.checkin.dialog.comment.mandatory";
        /// <summary>
        /// The general options' keys, each the one its setting is read under.
        /// </summary>
        public static readonly string CMS_USESCANNER_KEY = "cms.use.scanner";
        public static readonly string CMS_MY_VIEW_KEY = "cms.use.myview";
        public static readonly string CASE_REPORT_TIME_RANGE_KEY = "cms.case.report.timerange";
        public static readonly string CMS_CMS_MEMBER_PAGE_SIZE_KEY = "cms.entity.page.size";
        public static readonly string CMS_CMS_ENTITY_USE_ENTITY_SUBSET = "cms.enable.directory.decorators";
        public static readonly string CMS_CMS_ENTITY_ENTITY_SUBSET_INTERNAL = "cms.entity.decorator.include.parties";
        /// <summary>
        /// Active and closed client lists each have their own paging key; the load-all key for
        /// closed clients is spelled with "archived", not "closed".
        /// </summary>
        public static readonly string CMS_CLIENT_PAGING_ACTIVE = "cms.paged.active.clients";
        public static readonly string CMS_CLIENT_PAGING_CLOSED = "cms.paged.closed.clients";
        public static readonly string CMS_CLIENT_PAGING_CLOSED_LOADALL = "cms.archived.clients.loadall";
        public static readonly string CMS_LIBRARY_TABS_LOCATION_KEY = "cms.document.library.tab.location";
        public static readonly string CASE_ENABLE_CHARTS_KEY = "cms.reports.enable.graphs";
        public static readonly string MULTI_REPORTS_VISIBLE_KEY = "cms.reports.enabel.multi";
    }
}
