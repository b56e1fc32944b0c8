/*
 * Shows the logged-on user's internal mail in an MDI child window with three tabs (Inbox, Sent,
 * Archived Items). Each tab has a DevExpress grid whose unbound columns are filled from a
 * BindingList of InternalEmailInfoGridRow, and each tab has its own paging control. Rows are
 * loaded one server page at a time, sorted on the server by the grid's first sorted column.
 * Selecting a single row fills a properties list and a message box, and marks the mail read. The
 * nested InternalEmailEventSink receives mail, case, client and archive notifications and marshals
 * row additions, updates and removals onto the grids' UI thread.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using CMS.Util;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Security.Shared;
using CMS.Business.InternalEmail;
using CMS.Business.DataDriven;
using CMS.Business.Notification;

using CMS.Ui.Util;
using CMS.Ui.Doc;
using CMS.Ui.Desktop;
using CMS.Ui.Preference;
using CMS.Ui.Archive;
using CMS.Ui.Notification;

using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.MenuCommands;

using CMS.Ui.Forms;
using CMS.Ui.Forms.Entity;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using CMS.Ui.Doc.Images;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Controls.InternalEmail.MenuCommands;

namespace CMS.Ui.Controls.InternalEmail {
    /// <summary>
    /// Internal Mail Viewer.
    /// </summary>
    public class InternalEmailGridViewer : Form {
        /// <summary>
        /// The singleton instance.
        /// </summary>
        private static InternalEmailGridViewer instance;
        /// <summary>
        /// The preference keys.
        /// </summary>
        private const string P_INTERNAL_EMAIL_INBOX_LIST = "internalEmailInboxList";

        private const string P_INTERNAL_EMAIL_SENT_LIST = "internalEmailSentList";

        private const string P_INTERNAL_EMAIL_ARCHIVED_LIST = "internalEmailArchivedList";

        /// <summary>
        /// Keys passed to LoadPreferences in OnLoad and SavePreferences in Dispose; a panel's key
        /// must be the same in both places, or its saved size is not found again.
        /// </summary>
        private const string P_INTERNAL_EMAIL_PROPERTIES_LIST = "internalEmailPropertiesList";

        private const string P_INTERNAL_EMAIL_PROPERTIES_PANEL = "internalEmailPropertiesPanel";

        private const string P_INTERNAL_EMAIL_BOTTOM_PANEL = "internalEmailBottomPanel";

        private const string P_INTERNAL_EMAIL_FILL_PANEL = "internalEmailFillPanel";

        private const string P_INTERNAL_EMAIL_MESSAGE_PANEL = "internalEmailMessagePanel";

        /// <summary>
        /// Per-tab paging state. Null means the tab has not been loaded yet, or that its sort was
        /// just changed by a header click. OnSelectedTagPageChanged reloads a tab only while its
        /// detail is null.
        /// </summary>
        private DataDrivenPageDetail inboxPageDetail = null;
        private DataDrivenPageDetail sentItemsPageDetail = null;
        private DataDrivenPageDetail archiveItemsPageDetail = null;
        #region Variables
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// RefreshInternalMailProcessor stops this timer while a refresh runs and restarts it in
        /// its finally block, so ticks never overlap.
        /// </summary>
        private Timer refreshTimer = null;

        /// <summary>
        /// Event sink to listen for cms event responses.
        /// </summary>
        private InternalEmailEventSink eventSink = null;

        private CMSPreferencePanel propertiesPanel;
        private Splitter detailsSplitter;
        private CMSPreferencePanel messagePanel;
        private TextBox messageText;
        private PropertiesListView propertiesListView;
        private ColumnHeader nameHeader;
        private ColumnHeader valueHeader;
        private PreferenceGroupControl messageGroup;
        private CMSPreferencePanel bottomPanel;
        private CMSPreferencePanel fillPanel;
        private System.Windows.Forms.Splitter splitter1;

        /// <summary>
        /// Filled by GetContextMenuCommands and read by the three mouse-up handlers when they pop
        /// up the right-click menu, so it holds the commands for the most recent selection that was
        /// processed.
        /// </summary>
        private System.Collections.Generic.List<CMSMenuCommand> contextMenuCommands = null;

        /// <summary>
        /// The notification registration cookies.
        /// </summary>
        private int emailEventCookie = -1;
        /// <summary>
        /// A cookie of -1 means no registration was made; Dispose unregisters only cookies that
        /// differ from -1.
        /// </summary>
        private int caseEventCookie = -1;
        private int clientEventCookie = -1;
        private int archiveEventCookie = -1;

        /// <summary>
        /// Each tab page holds its grid as Controls[0]. GetSelectedGridControl and
        /// OnSelectedTagPageChanged depend on this.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl mailTabControl = null;
        private DevExpress.XtraTab.XtraTabPage inboxItemsPage = null;
        private DevExpress.XtraGrid.GridControl inboxGridViewControl = null;
        private DevExpress.XtraGrid.Views.Grid.GridView inboxGridView = null;
        private PagingControl inboxPagingControl = null;
        private PagingControl sentItemsPagingControl = null;
        private PagingControl archivedPagingControl = null;
        private DevExpress.XtraTab.XtraTabPage sentItemsPage = null;
        private DevExpress.XtraGrid.GridControl sentGridViewControl = null;
        private DevExpress.XtraGrid.Views.Grid.GridView sentGridView = null;
        private DevExpress.XtraTab.XtraTabPage archivedItemsPage = null;
        private DevExpress.XtraGrid.GridControl archivedGridViewControl = null;
        private DevExpress.XtraGrid.Views.Grid.GridView archivedGridView = null;
        #endregion
        /// <summary>
        /// Event raised when the selected internal mail changes.
        /// </summary>
        [field: NonSerialized]
        public event InternalMailEventHandler SelectedInternalMailChanged;
        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static InternalEmailGridViewer Instance {
            get {
                // A closed form is disposed, so the next access after closing builds a fresh
                // viewer rather than returning the dead one.
                if (instance == null || instance.IsDisposed) {
                    instance = new InternalEmailGridViewer();
                }
                return instance;
            }
        }
        /// <summary>
        /// Brings the singleton instance to the front.
        /// </summary>
        /// <returns></returns>
        public static InternalEmailGridViewer ShowInstance() {
            InternalEmailGridViewer viewer = InternalEmailGridViewer.Instance;
            // The window is already the active MDI child, so it is returned without being
            // re-parented or re-shown.
            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == viewer) {
                return viewer;
            }
            FormWindowState maximizeState = FormWindowState.Minimized;
            FormWindowState minimizeState = FormWindowState.Maximized;
            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null) {
                maximizeState = minimizeState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
            }
            // Attaching to the desktop MDI parent before Show makes the viewer open as a maximized
            // child inside the main window.
            viewer.MdiParent = DesktopMdiParent.Instance.MdiParent;
            viewer.WindowState = FormWindowState.Maximized;
            viewer.Show();
            viewer.BringToFront();

            return viewer;
        }
        /// <summary>
        /// Builds the right-click and options-menu commands for the rows selected in gridView and
        /// caches them in contextMenuCommands. Forward, Archive, Delete and Print commands come
        /// first, then a separator, then the document commands for the INTERNAL_MAIL context.
        /// Snap-ins may add to or alter the list.
        /// </summary>
        public List<CMSMenuCommand> GetContextMenuCommands(GridView gridView)
        {
            List<InfoDocument> infoDocuments = new List<InfoDocument>();
            List<CMS.Business.Doc.IDocumentInfo> documents = new List<IDocumentInfo>();
            List<InternalEmailInfo> internalEmailInfos = new List<InternalEmailInfo>();

            // Get the gridview control.
            GridControl gridControl = gridView.GridControl;
            // Only the currently bound BindingList is read, so row handles from gridView must be
            // turned into list indexes before use.
            BindingList<InternalEmailInfoGridRow> currentRows = gridControl.DataSource as BindingList<InternalEmailInfoGridRow>;
            foreach (int selectedIndex in gridView.GetSelectedRows())
            {
                // Selected rows are row handles that depend on sorting and grouping;
                // GetDataSourceRowIndex maps each one back to its position in the bound list.
                InternalEmailInfo internalEmailInfo = currentRows[gridView.GetDataSourceRowIndex(selectedIndex)].InternalEmailInfo;
                // A document whose MasterSite is non-zero is fetched again from the master
                // session. That copy replaces Document on the mail object held by the grid row, so
                // later reads see the master copy.
                if (internalEmailInfo.Document != null && internalEmailInfo.Document.MasterSite != 0)
                {
                    internalEmailInfo.Document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(internalEmailInfo.Document.ID);
                }

                // Descriptor can be null
                IDDInfoDescriptor containerDescriptor = null;
                if (internalEmailInfo.Document != null)
                {
                    // The container descriptor is looked up only when the mail has a document;
                    // otherwise InfoDocument receives a null descriptor.
                    containerDescriptor = ArchiveHelper.GetDocumentContainerDescriptor(internalEmailInfo.Document.InfoID);
                }
                infoDocuments.Add(new InfoDocument(containerDescriptor, internalEmailInfo.Document));
                documents.Add(internalEmailInfo.Document);
                internalEmailInfos.Add(internalEmailInfo);
            }

            List<ExplorerMenuCommand> internalEmailCommands = new List<ExplorerMenuCommand>();
            internalEmailCommands.Add(new ForwardInternalEmailMenuCommand(internalEmailInfos));
            internalEmailCommands.Add(new ArchiveInternalEmailMenuCommand(internalEmailInfos));
            internalEmailCommands.Add(new DeleteInternalEmailMenuCommand(internalEmailInfos));
            internalEmailCommands.Add(new PrintInternalEmailMenuCommand(internalEmailInfos));
            internalEmailCommands.Add(new ExplorerSeparatorMenuCommand());
            // These commands come from the shared document factory, asked for the internal-mail
            // context with the same InfoDocument list.
            internalEmailCommands.AddRange(DocumentMenuCommandFactory.Instance.GetMenuCommands(infoDocuments, DocumentMenuCommandsContext.INTERNAL_MAIL));
            foreach (ExplorerMenuCommand menuCommand in internalEmailCommands)
            {
                // Check-in commands also receive the selected mails, so that check-in can act on
                // the mail records as well as the documents.
                if (menuCommand is CheckinDocumentMenuCommand)
                {
                    (menuCommand as CheckinDocumentMenuCommand).InternalMails = internalEmailInfos;
                }
                // Every command gets the same state, computed from all selected documents
                // together.
                menuCommand.ContextMenuCommandState = ExplorerDocumentAction.Instance.GetContextState(documents);
            }
            // The list is copied before it is handed to the snap-in manager, so the commands built
            // above are passed as the base list.
            List<CMSMenuCommand> snapInCommands = new List<CMSMenuCommand>(internalEmailCommands);
            if (infoDocuments.Count == 0)
            {
                contextMenuCommands = snapInCommands;
            }
            else
            {
                // Only the first selected document is given to the snap-in manager. With no
                // selection the list is used unchanged, so an empty selection still yields the
                // mail and separator commands.
                contextMenuCommands = SnapIn.SnapInManager.Instance.GetSnapInMenuCommands(infoDocuments[0].Document, snapInCommands);
            }
            return contextMenuCommands;
        }
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        private InternalEmailGridViewer() {
            // Initialize GUI components
            this.InitializeComponent();
            // Must run after InitializeComponent, because it wires handlers onto the grids and tab
            // control it creates and passes those controls to the event sink. It also registers
            // the four notification subscriptions that Dispose later removes.
            this.CustomInitializeComponent();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {

            // Save the user preferences
            propertiesListView.SavePreferences(P_INTERNAL_EMAIL_PROPERTIES_LIST);
            // These saves pair one-to-one with the LoadPreferences calls in OnLoad.
            messagePanel.SavePreferences(P_INTERNAL_EMAIL_MESSAGE_PANEL);
            fillPanel.SavePreferences(P_INTERNAL_EMAIL_FILL_PANEL);
            bottomPanel.SavePreferences(P_INTERNAL_EMAIL_BOTTOM_PANEL);
            propertiesPanel.SavePreferences(P_INTERNAL_EMAIL_PROPERTIES_PANEL);

            // The grid layout files live in the per-client preference folder; OnLoad reads the
            // same three file names from the same folder.
            string userMailPath = string.Format("{0}\\{1}", PreferenceController.ConfigRoot, PreferenceController.ClientPath);
            FileSystemLayer.GetOrCreateDirectory(userMailPath);
            // Each grid's column layout (order, widths, sort, grouping) is written to its own XML
            // file so OnLoad can restore it next time.
            if (inboxGridView != null)
            {
                inboxGridView.SaveLayoutToXml(string.Format("{0}\\InboxGridView.xml", userMailPath));
            }
            if (sentGridView != null)
            {
                sentGridView.SaveLayoutToXml(string.Format("{0}\\SentGridView.xml", userMailPath));
            }
            if (archivedGridView != null)
            {
                archivedGridView.SaveLayoutToXml(string.Format("{0}\\ArchiveGridView.xml", userMailPath));
            }
           
            // Only the designer container is disposed here; base.Dispose releases the child
            // controls.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
            // Unregister event subscriptions
            if (emailEventCookie != -1) {
                // Each registration made in CustomInitializeComponent is removed, so the
                // notification service stops delivering events to this form's event sink.
                BusinessAdapter.Instance.Notification.Unregister(emailEventCookie);
            }

            if (caseEventCookie != -1) {
                BusinessAdapter.Instance.Notification.Unregister(caseEventCookie);
            }

            if (clientEventCookie != -1) {
                BusinessAdapter.Instance.Notification.Unregister(clientEventCookie);
            }

            if (archiveEventCookie != -1) {
                BusinessAdapter.Instance.Notification.Unregister(archiveEventCookie);
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InternalEmailGridViewer));
            this.bottomPanel = new CMSPreferencePanel();

            this.messagePanel = new CMSPreferencePanel();
            this.messageText = new System.Windows.Forms.TextBox();
            this.detailsSplitter = new System.Windows.Forms.Splitter();
            this.propertiesPanel = new CMSPreferencePanel();
            this.propertiesListView = new PropertiesListView();
            this.messageGroup = new PreferenceGroupControl();
            this.nameHeader = new System.Windows.Forms.ColumnHeader();
            this.valueHeader = new System.Windows.Forms.ColumnHeader();
            this.fillPanel = new CMSPreferencePanel();
            this.mailTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.mailTabControl.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Bottom;
            this.inboxItemsPage = new DevExpress.XtraTab.XtraTabPage();
            this.inboxItemsPage.Text = "Inbox";
            this.inboxItemsPage.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.InternalEmail];
            this.inboxGridViewControl = new DevExpress.XtraGrid.GridControl();
            this.inboxGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.inboxGridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnInboxMouseUp);
            this.inboxGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.inboxGridView.GridControl = this.inboxGridViewControl;
            this.inboxGridViewControl.MainView = this.inboxGridView;
            this.inboxGridView.CustomUnboundColumnData += this.OnCustomInboxUnboundColumnData;
            this.inboxGridViewControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.inboxGridViewControl.Location = new System.Drawing.Point(0, 0);
            this.inboxGridViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inboxGridView.OptionsDetail.EnableDetailToolTip = true;

            this.inboxPagingControl = new PagingControl();
            this.inboxPagingControl.Style = PagingControlStyle.Button;
            this.inboxPagingControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.inboxPagingControl.PageChange += new PagingControl.PageChangeHandler(this.OnPageChanged);
            this.inboxPagingControl.PrevEnabled = false;
            this.inboxPagingControl.FirstEnabled = false;
            this.inboxPagingControl.LastEnabled = false;

            this.sentItemsPagingControl = new PagingControl();
            this.sentItemsPagingControl.Style = PagingControlStyle.Button;
            this.sentItemsPagingControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.sentItemsPagingControl.PageChange += new PagingControl.PageChangeHandler(this.OnPageChanged);
            this.sentItemsPagingControl.PrevEnabled = false;
            this.sentItemsPagingControl.FirstEnabled = false;
            this.sentItemsPagingControl.LastEnabled = false;

            this.archivedPagingControl = new PagingControl();
            this.archivedPagingControl.Style = PagingControlStyle.Button;
            this.archivedPagingControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.archivedPagingControl.PageChange += new PagingControl.PageChangeHandler(this.OnPageChanged);
            this.archivedPagingControl.PrevEnabled = false;
            this.archivedPagingControl.FirstEnabled = false;
            this.archivedPagingControl.LastEnabled = false;
       
            var colNames = new Dictionary<string, UnboundColumnType> { { "Client", UnboundColumnType.String }, { "Matter", UnboundColumnType.String }, { "Document Name", UnboundColumnType.String }, { "Owner", UnboundColumnType.String }, { "Modified", UnboundColumnType.DateTime }, {"Status", UnboundColumnType.String}, { "Received", UnboundColumnType.DateTime},{"From",UnboundColumnType.String},{"Action", UnboundColumnType.String} };
            this.inboxGridView.CustomDrawCell += OnCustomDrawCell;
            foreach(var colName in colNames.Keys)
            {
                GridColumn col = this.inboxGridView.Columns.AddField(colName);
                if (string.Compare(colName, "Document Name", true) == 0)
                {
                    RepositoryItemTextEdit edit = new RepositoryItemTextEdit();
                    this.inboxGridViewControl.RepositoryItems.Add(edit);
                    this.inboxGridView.Columns["Document Name"].ColumnEdit = edit;
                    edit.ContextImage = CMSImageList.Instance.Icons.Images[0];
                }
                col.View.OptionsSelection.MultiSelect = true;
                col.Caption = colName;
                col.UnboundType = colNames[colName];
                col.OptionsColumn.AllowEdit = false;
                col.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
                col.Visible = true;
                col.SortMode = ColumnSortMode.Value;
                if (col.UnboundType == UnboundColumnType.DateTime)
                {
                    col.GroupInterval = ColumnGroupInterval.DateRange;
                }
            }

            // Add sort
            this.inboxGridView.SortInfo.ClearAndAddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(this.inboxGridView.Columns["Received"], DevExpress.Data.ColumnSortOrder.Descending) });
            this.inboxItemsPage.Controls.Add(this.inboxGridViewControl);
            // Sent Page
            this.sentItemsPage = new DevExpress.XtraTab.XtraTabPage();
            this.sentItemsPage.Text = "Sent";
            this.sentItemsPage.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.ReplyInternalEmail];
            this.sentGridViewControl = new DevExpress.XtraGrid.GridControl();
            this.sentGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.sentGridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnSendItemsMouseUp);
            this.sentGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.sentGridView.GridControl = this.sentGridViewControl;
            this.sentGridViewControl.MainView = this.sentGridView;
            this.sentGridView.CustomUnboundColumnData += this.OnCustomSentUnboundColumnData;
            this.sentGridViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sentGridViewControl.Location = new System.Drawing.Point(0, 0);
            this.sentGridViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sentGridView.OptionsDetail.EnableDetailToolTip = true;
    
            colNames = new Dictionary<string, UnboundColumnType> { { "Client", UnboundColumnType.String }, { "Matter", UnboundColumnType.String }, { "Document Name", UnboundColumnType.String }, { "Owner", UnboundColumnType.String }, { "Modified", UnboundColumnType.DateTime }, { "Status", UnboundColumnType.String }, { "Sent", UnboundColumnType.DateTime }, { "To", UnboundColumnType.String }, { "Action", UnboundColumnType.String } };
            this.sentGridView.CustomDrawCell += OnCustomDrawCell;

            foreach (var colName in colNames.Keys)
            {
                GridColumn col = this.sentGridView.Columns.AddField(colName);
                if (string.Compare(colName, "Document Name", true) == 0)
                {
                    RepositoryItemTextEdit edit = new RepositoryItemTextEdit();
                    this.sentGridViewControl.RepositoryItems.Add(edit);
                    this.sentGridView.Columns["Document Name"].ColumnEdit = edit;
                    edit.ContextImage = CMSImageList.Instance.Icons.Images[0];
                }
                col.View.OptionsSelection.MultiSelect = true;
                col.Caption = colName;
                col.UnboundType = colNames[colName];
                col.OptionsColumn.AllowEdit = false;
                col.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
                col.Visible = true;
                col.SortMode = ColumnSortMode.Value;
                if (col.UnboundType == UnboundColumnType.DateTime)
                {
                    col.GroupInterval = ColumnGroupInterval.DateRange;
                }
            }

            // Add sort
            this.sentGridView.SortInfo.ClearAndAddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(this.sentGridView.Columns["Sent"], DevExpress.Data.ColumnSortOrder.Descending) });

            this.sentItemsPage.Controls.Add(this.sentGridViewControl);

            // Archive Page
            this.archivedItemsPage = new DevExpress.XtraTab.XtraTabPage();
            this.archivedItemsPage.Text = "Archived Items";
            this.archivedItemsPage.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.ArchivedInternalEmail];
            this.archivedGridViewControl = new DevExpress.XtraGrid.GridControl();
            this.archivedGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.archivedGridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnArchiveItemsMouseUp);
            this.archivedGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.archivedGridView.GridControl = this.archivedGridViewControl;
            this.archivedGridViewControl.MainView = this.archivedGridView;
            this.archivedGridView.CustomUnboundColumnData += this.OnCustomArchivedUnboundColumnData;
            this.archivedGridViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.archivedGridViewControl.Location = new System.Drawing.Point(0, 0);
            this.archivedGridViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.archivedGridView.OptionsDetail.EnableDetailToolTip = true;
  
            colNames = new Dictionary<string, UnboundColumnType> { { "Client", UnboundColumnType.String }, { "Matter", UnboundColumnType.String }, { "Document Name", UnboundColumnType.String }, { "Owner", UnboundColumnType.String }, { "Modified", UnboundColumnType.DateTime }, { "Status", UnboundColumnType.String }, { "Received", UnboundColumnType.DateTime }, { "From", UnboundColumnType.String }, { "Action", UnboundColumnType.String } };
            this.archivedGridView.CustomDrawCell += OnCustomDrawCell;
            foreach (var colName in colNames.Keys)
            {
                GridColumn col = this.archivedGridView.Columns.AddField(colName);
                if (string.Compare(colName, "Document Name", true) == 0)
                {
                    RepositoryItemTextEdit edit = new RepositoryItemTextEdit();
                    this.archivedGridViewControl.RepositoryItems.Add(edit);
                    this.archivedGridView.Columns["Document Name"].ColumnEdit = edit;
                    edit.ContextImage = CMSImageList.Instance.Icons.Images[0];
                }
                col.View.OptionsSelection.MultiSelect = true;
                col.Caption = colName;
                col.UnboundType = colNames[colName];
                col.OptionsColumn.AllowEdit = false;
                col.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
                col.Visible = true;
                col.SortMode = ColumnSortMode.Value;
                if (col.UnboundType == UnboundColumnType.DateTime)
                {
                    col.GroupInterval = ColumnGroupInterval.DateRange;
                }
            }
            // Add sort
            this.archivedGridView.SortInfo.ClearAndAddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(this.archivedGridView.Columns["Received"], DevExpress.Data.ColumnSortOrder.Descending) });
            this.archivedItemsPage.Controls.Add(this.archivedGridViewControl);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.bottomPanel.SuspendLayout();
            this.messagePanel.SuspendLayout();
            this.propertiesPanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.mailTabControl.SuspendLayout();
            this.inboxItemsPage.SuspendLayout();
            this.sentItemsPage.SuspendLayout();
            this.archivedItemsPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.messagePanel);
            this.bottomPanel.Controls.Add(this.detailsSplitter);
            this.bottomPanel.Controls.Add(this.propertiesPanel);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 266);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(703, 199);
            this.bottomPanel.TabIndex = 0;
            // 
            // messageGroup
            // 
            this.messageGroup.Controls.Add(this.messageText);
            this.messageGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageGroup.Location = new System.Drawing.Point(0, 0);
            this.messageGroup.Name = "messageGroup";
            this.messageGroup.Size = new System.Drawing.Size(363, 172);
            this.messageGroup.TabIndex = 0;
            this.messageGroup.TabStop = false;
            this.messageGroup.Text = "Message";

            this.messagePanel.Controls.Add(this.messageGroup);
                                                                             // 
                                                                             // messagePanel
                                                                             // 
            this.messagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messagePanel.Location = new System.Drawing.Point(253, 0);
            this.messagePanel.Name = "messagePanel";
            this.messagePanel.Size = new System.Drawing.Size(450, 199);
            this.messagePanel.TabIndex = 2;
            // 
            // messageText
            // 
            this.messageText.BackColor = System.Drawing.SystemColors.Window;
            this.messageText.Dock = DockStyle.Fill;
            this.messageText.Location = new Point(3, 16);
            this.messageText.Multiline = true;
            this.messageText.Name = "messageText";
            this.messageText.ReadOnly = true;
            this.messageText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.messageText.Size = new System.Drawing.Size(357, 153);
            this.messageText.TabIndex = 2;
            this.messageText.TabIndex = 0;

            this.messageText.BackColor = Color.White;
            // 
            // detailsSplitter
            // 
            this.detailsSplitter.Location = new System.Drawing.Point(250, 0);
            this.detailsSplitter.Name = "detailsSplitter";
            this.detailsSplitter.Size = new System.Drawing.Size(3, 199);
            this.detailsSplitter.TabIndex = 1;
            this.detailsSplitter.TabStop = false;
            // 
            // propertiesPanel
            // 
            this.propertiesPanel.Controls.Add(this.propertiesListView);
            this.propertiesPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.propertiesPanel.Location = new System.Drawing.Point(0, 0);
            this.propertiesPanel.Name = "propertiesPanel";
            this.propertiesPanel.Size = new System.Drawing.Size(250, 199);
            this.propertiesPanel.TabIndex = 0;

            // 
            // propertiesListView
            // 
            this.propertiesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameHeader,
            this.valueHeader});
            this.propertiesListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertiesListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.propertiesListView.FullRowSelect = true;
            this.propertiesListView.GridLines = true;
            this.propertiesListView.HideSelection = false;
            this.propertiesListView.Location = new System.Drawing.Point(0, 0);
            this.propertiesListView.MultiSelect = false;
            this.propertiesListView.Name = "propertiesListView";
            this.propertiesListView.PaintSortedColumnBackground = false;
            this.propertiesListView.Size = new System.Drawing.Size(250, 199);
            this.propertiesListView.Sorting = System.Windows.Forms.SortOrder.Descending;
            this.propertiesListView.SortingEnabled = true;
            this.propertiesListView.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.propertiesListView.TabIndex = 0;
            this.propertiesListView.UseCompatibleStateImageBehavior = false;
            this.propertiesListView.View = System.Windows.Forms.View.Details;
            // 
            // nameHeader
            // 
            this.nameHeader.Text = "Name";
            this.nameHeader.Width = 75;
            this.nameHeader.Name = "name";
            // 
            // valueHeader
            // 
            this.valueHeader.Text = "Value";
            this.valueHeader.Width = 171;
            this.valueHeader.Name = "value";
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(this.mailTabControl);
            this.fillPanel.Controls.Add(this.inboxPagingControl);
            this.fillPanel.Controls.Add(this.sentItemsPagingControl);
            this.fillPanel.Controls.Add(this.archivedPagingControl);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(703, 266);
            this.fillPanel.TabIndex = 0;
            // 
            // mailTabControl
            // 
            this.mailTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mailTabControl.Location = new System.Drawing.Point(0, 0);
            this.mailTabControl.Name = "mailTabControl";
            this.mailTabControl.Size = new System.Drawing.Size(703, 266);
            this.mailTabControl.TabIndex = 0;
            this.mailTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[]{inboxItemsPage, sentItemsPage, archivedItemsPage});
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 263);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(703, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // InternalEmailViewer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(703, 465);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.bottomPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = global::CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "InternalEmailViewer";
            this.Text = CMS.Business.Domain.DomainManager.Instance.Domain + " - Internal Mail View";
            this.bottomPanel.ResumeLayout(false);
            this.messagePanel.ResumeLayout(false);
            this.messagePanel.PerformLayout();
            this.propertiesPanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.mailTabControl.ResumeLayout(false);
            this.inboxItemsPage.ResumeLayout(false);
            this.sentItemsPage.ResumeLayout(false);
            this.archivedItemsPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// For the Document Name column, sets the cell's context image to the icon that
        /// DocumentImageUtil picks for that row's document, so the image changes with each document
        /// type. All other cells are drawn with the defaults.
        /// </summary>
        private void OnCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName == "Document Name")
            {
                GridView gridView = sender as GridView;
                // The row is looked up in the bound list of the grid on the selected tab, using
                // the data-source index of the row handle being drawn.
                GridControl gridControl = GetSelectedGridControl();
                BindingList<InternalEmailInfoGridRow> currentRows = gridControl.DataSource as BindingList<InternalEmailInfoGridRow>;
                GridCellInfo gridCellInfo = e.Cell as GridCellInfo;
                InternalEmailInfo internalEmailInfo = currentRows[gridView.GetDataSourceRowIndex(e.RowHandle)].InternalEmailInfo;

                int imageIndex = DocumentImageUtil.GetImageIndex(internalEmailInfo.Document);
                (gridCellInfo.ViewInfo as DevExpress.XtraEditors.ViewInfo.TextEditViewInfo).ContextImage = CMSImageList.Instance.Icons.Images[imageIndex];
            }
        }
        /// <summary>
        /// Loads the requested page for the selected tab. It picks the folder and finder by the
        /// tab's grid view (Inbox by default), keeps the current sort as the server sort, and
        /// replaces the grid's rows with the page that is returned.
        /// </summary>
        private void OnPageChanged(object sender, int page)
        {
            GridControl gridControl = GetSelectedGridControl();
            string selectedFolder = InternalEmailInfo.INBOX_FOLDER_NAME;
            Func<string, IUserInfo, DataDrivenPageDetail, DataDrivenPagedCollection<InternalEmailInfo>> pageableDelegate = BusinessAdapter.Instance.InternalEmail.FindEmailsSentToUserInFolder;

            if (gridControl.MainView == this.sentGridView)
            {
                selectedFolder = InternalEmailInfo.SENT_ITEMS_FOLDER_NAME;
                pageableDelegate = BusinessAdapter.Instance.InternalEmail.FindEmailsSentByUserInFolder;
            }
            else if (gridControl.MainView == this.archivedGridView)
            {
                selectedFolder = InternalEmailInfo.ARCHIVED_ITEMS_FOLDER_NAME;
                pageableDelegate = BusinessAdapter.Instance.InternalEmail.FindEmailsArchivedByUserInFolder;
            }

            BindingList<InternalEmailInfoGridRow> currentRows = gridControl.DataSource as BindingList<InternalEmailInfoGridRow>;
            GridColumnReadOnlyCollection sortedColumns = (gridControl.MainView as GridView).SortedColumns;

            DataDrivenPageDetail pageDetail = GetSelectedPagingDetail();
            // The server sort follows the grid's first sorted column: its direction sets Ascending
            // and its field name sets OrderByAttribute.
            pageDetail.Ascending = sortedColumns[0].SortOrder == DevExpress.Data.ColumnSortOrder.Ascending ? true : false;
            pageDetail.OrderByAttribute = sortedColumns[0].FieldName;
            // StartRowIndex is page times the configured page size, plus one. For example, page 2
            // with the default size of 50 gives 2 × 50 + 1 = 101.
            pageDetail.StartRowIndex = (page * CMS.Config.CMSConfigurationSettings.GetConfigInt("cms.paged.internalmail.explorer.size", 50)) + 1;

            DataDrivenPagedCollection<InternalEmailInfo> pagedValues = pageableDelegate(selectedFolder, Authentication.Instance.LoggedOnUser, pageDetail);
            // A new empty list is bound before AddEmails runs, because AddEmails appends to
            // whatever list is bound.
            gridControl.DataSource = new BindingList<InternalEmailInfoGridRow>();
            AddEmails(pagedValues.Values, gridControl);
            currentRows = gridControl.DataSource as BindingList<InternalEmailInfoGridRow>;

            // Stores the updated detail back into the selected tab's slot so later page changes
            // reuse its sort and size.
            SetSelectedPagingDetail(pageDetail);
        }
        /// <summary>
        /// Gets or sets the selected internal mail infos.
        /// </summary>
        public List<InternalEmailInfo> SelectedInternalEmailInfos
        {
            // Returns the mails behind the selected rows of the selected tab, in the order
            // GetSelectedRows gives. Each handle is converted to a list index first, because
            // sorting and grouping reorder the rows.
            get
            {
                List<InternalEmailInfo> internalEmailInfos = new List<InternalEmailInfo>();
                GridControl gridControl = GetSelectedGridControl();
                BindingList<InternalEmailInfoGridRow> currentRows = gridControl.DataSource as BindingList<InternalEmailInfoGridRow>;
                foreach (int selectedIndex in (gridControl.MainView as GridView).GetSelectedRows())
                {
                    internalEmailInfos.Add(currentRows[(gridControl.MainView as GridView).GetDataSourceRowIndex(selectedIndex)].InternalEmailInfo);
                }
                return internalEmailInfos;
            }
            set
            {
                // A null or empty list changes nothing, and the current selection is kept.
                if (value == null || value.Count == 0)
                {
                    return;
                }
                GridControl gridControl = this.GetSelectedGridControl();
                BindingList<InternalEmailInfoGridRow> currentRows = gridControl.DataSource as BindingList<InternalEmailInfoGridRow>;
                // For each requested mail, the bound list is scanned and the first row with the
                // same ID is selected. Rows already selected stay selected, and IDs not found in
                // the current page are ignored.
                foreach (InternalEmailInfo emailInfo in value)
                {
                    for (int currentIndex = 0; currentIndex < currentRows.Count; currentIndex++)
                    {
                        if (currentRows[currentIndex].InternalEmailInfo.ID == emailInfo.ID)
                        {
                            // Select the row
                            (gridControl.MainView as GridView).SelectRow((gridControl.MainView as GridView).GetRowHandle(currentIndex));
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the selected internal mail info.
        /// </summary>
        public InternalEmailInfo SelectedInternalEmail
        {
            get
            {
                List<InternalEmailInfo> selectedInfos = this.SelectedInternalEmailInfos;
                // With several rows selected, this is the first in the order GetSelectedRows
                // returns; with none, it is null.
                return selectedInfos.Count == 0 ? null : selectedInfos[0];
            }
            set
            {
                // Null is ignored rather than clearing the selection.
                if (value == null)
                {
                    return;
                }
                this.SelectedInternalEmailInfos = new List<InternalEmailInfo> { value };
            }
        }
        /// <summary>
        /// Returns the grid on the selected tab by taking the page's first control. Each page holds
        /// only its grid, so the cast succeeds for all three tabs.
        /// </summary>
        private DevExpress.XtraGrid.GridControl GetSelectedGridControl()
        {
            var internalEmailViewEmailListView = (mailTabControl.SelectedTabPage.Controls[0] as DevExpress.XtraGrid.GridControl);
            return internalEmailViewEmailListView;
        }
        /// <summary>
        /// Any page other than Inbox or Sent falls through to the archived paging control. The two
        /// methods below use the same three-way split for the paging detail slots.
        /// </summary>
        private PagingControl GetSelectedPagingControl()
        {
            if (mailTabControl.SelectedTabPage == inboxItemsPage)
            {
                return this.inboxPagingControl;
            }
            else if (mailTabControl.SelectedTabPage == sentItemsPage)
            {
                return this.sentItemsPagingControl;
            }
            else
            {
                return this.archivedPagingControl;
            }
        }
        private DataDrivenPageDetail GetSelectedPagingDetail()
        {
            if (mailTabControl.SelectedTabPage == inboxItemsPage)
            {
                return inboxPageDetail;
            }
            else if (mailTabControl.SelectedTabPage == sentItemsPage)
            {
                return sentItemsPageDetail;
            }
            else
            {
                return archiveItemsPageDetail;
            }
        }
        /// <summary>
        /// Resetting the slot to null makes the next LoadInternalEmail build a fresh detail from
        /// the grid's new sort.
        /// </summary>
        private void ClearSelectedPagingDetail()
        {
            if (mailTabControl.SelectedTabPage == inboxItemsPage)
            {
                inboxPageDetail = null;
            }
            else if (mailTabControl.SelectedTabPage == sentItemsPage)
            {
                sentItemsPageDetail = null;
            }
            else
            {
                archiveItemsPageDetail = null;
            }    
        }
        private void SetSelectedPagingDetail(DataDrivenPageDetail pageDetail)
        {
            if (mailTabControl.SelectedTabPage == inboxItemsPage)
            {
                inboxPageDetail = pageDetail;
            }
            else if (mailTabControl.SelectedTabPage == sentItemsPage)
            {
                sentItemsPageDetail = pageDetail;
            }
            else
            {
                archiveItemsPageDetail = pageDetail;
            }
        }
        #region Event Handlers

        /// <summary>
        /// Rebuilds the context commands for the selected tab, which also refreshes the
        /// contextMenuCommands cache used by the right-click popup. It then raises
        /// SelectedInternalMailChanged with the first selected mail, or null.
        /// CustomInitializeComponent subscribes OnInternalEmailChanged, so the detail panes refresh
        /// next.
        /// </summary>
        private void OnSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            InternalEmailInfo internalEmailInfo = this.SelectedInternalEmail;
            GridControl gridControl = this.GetSelectedGridControl();

            // Build the gridcontrol's context menu
            ContextMenu gridControlContextMenu = new ContextMenu();

            foreach (CMSMenuCommand menuCommand in this.GetContextMenuCommands((gridControl.MainView as GridView)))
            {
                gridControlContextMenu.MenuItems.Add(new WrapperMenuCommand(menuCommand));
            }

            if (this.SelectedInternalMailChanged != null)
            {
                // Raise the event
                this.SelectedInternalMailChanged(internalEmailInfo);
            }
        }
        /// <summary>
        /// Left-click on a column header re-sorts the Inbox on the server. Right-click on a row
        /// rebuilds the context commands and pops them up near the cursor.
        /// </summary>
        private void OnInboxMouseUp(object sender, MouseEventArgs e)
        {
            Point pt = this.PointToClient(Cursor.Position);
            // The cursor point is in this form's client coordinates; a point exactly at the client
            // origin is treated as no usable position.
            if (pt == Point.Empty)
            {
                return;
            }
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hi = inboxGridView.CalcHitInfo(e.Location);

            // Header clicks that end a column drag or resize are excluded, so only a plain click
            // changes the sort.
            if (e.Button == MouseButtons.Left && hi.InColumn && !this.inboxGridView.IsDraggingState && !this.inboxGridView.IsSizingState)
            {
                // Toggles the clicked column: Descending becomes Ascending, and any other state
                // (Ascending or unsorted) becomes Descending. ClearSorting makes it the only
                // sorted column, and clearing the paging detail makes LoadInternalEmail start
                // again with that sort.
                DevExpress.Data.ColumnSortOrder order = hi.Column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.Descending;
                this.inboxGridView.ClearSorting();
                hi.Column.SortOrder = order;
                ClearSelectedPagingDetail();
                LoadInternalEmail(inboxGridView);
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (!hi.InRow)
                {
                    return;
                }
                // Called directly so that contextMenuCommands matches the row under the cursor
                // before the popup reads it.
                OnSelectionChanged(inboxGridView, new DevExpress.Data.SelectionChangedEventArgs());

                // Pop up the context menu for the message explorer
                PopupMenu popupMenu = new PopupMenu();
                popupMenu.MenuCommands.AddRange(this.contextMenuCommands);
                if (popupMenu.MenuCommands.Count != 0)
                {
                    // The popup is offset 5 pixels right and down from the cursor and is shown
                    // only when there is at least one command.
                    popupMenu.TrackPopup(this, this.PointToScreen(new Point(pt.X+5, pt.Y+5)));
                }
            }
        }
        /// <summary>
        /// Same handling as the Inbox handler, applied to the Sent grid view.
        /// </summary>
        private void OnSendItemsMouseUp(object sender, MouseEventArgs e)
        {
            Point pt = this.PointToClient(Cursor.Position);
            if (pt == Point.Empty)
            {
                return;
            }
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hi = sentGridView.CalcHitInfo(e.Location);

            if (e.Button == MouseButtons.Left && hi.InColumn && !this.sentGridView.IsDraggingState && !this.sentGridView.IsSizingState)
            {
                DevExpress.Data.ColumnSortOrder order = hi.Column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.Descending;
                this.sentGridView.ClearSorting();
                hi.Column.SortOrder = order;
                ClearSelectedPagingDetail();
                LoadInternalEmail(sentGridView);
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (!hi.InRow)
                {
                    return;
                }
                OnSelectionChanged(sentGridView, new DevExpress.Data.SelectionChangedEventArgs());

                // Pop up the context menu for the message explorer
                PopupMenu popupMenu = new PopupMenu();
                popupMenu.MenuCommands.AddRange(this.contextMenuCommands);
                if (popupMenu.MenuCommands.Count != 0)
                {
                    popupMenu.TrackPopup(this, this.PointToScreen(new Point(pt.X + 5, pt.Y + 5)));
                }
            }
        }
        /// <summary>
        /// Same handling as the Inbox handler, applied to the Archived Items grid view.
        /// </summary>
        private void OnArchiveItemsMouseUp(object sender, MouseEventArgs e)
        {
            Point pt = this.PointToClient(Cursor.Position);
            if (pt == Point.Empty)
            {
                return;
            }
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hi = archivedGridView.CalcHitInfo(e.Location);

            if (e.Button == MouseButtons.Left && hi.InColumn && !this.archivedGridView.IsDraggingState && !this.archivedGridView.IsSizingState)
            {
                DevExpress.Data.ColumnSortOrder order = hi.Column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.Descending;
                this.archivedGridView.ClearSorting();
                hi.Column.SortOrder = order;
                ClearSelectedPagingDetail();
                LoadInternalEmail(archivedGridView);
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (!hi.InRow)
                {
                    return;
                }
                OnSelectionChanged(archivedGridView, new DevExpress.Data.SelectionChangedEventArgs());

                // Pop up the context menu for the message explorer
                PopupMenu popupMenu = new PopupMenu();
                popupMenu.MenuCommands.AddRange(this.contextMenuCommands);
                if (popupMenu.MenuCommands.Count != 0)
                {
                    popupMenu.TrackPopup(this, this.PointToScreen(new Point(pt.X + 5, pt.Y + 5)));
                }
            }
        }
        #endregion

        /// <summary>
        /// Wires up the event handlers and notification subscriptions.
        /// </summary>
        protected void CustomInitializeComponent()
        {
            this.mailTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.OnSelectedTagPageChanged);
            this.Text = "Internal Mail";
            this.inboxGridView.DoubleClick += new EventHandler(this.OnInternalEmailDocumentOpen);
            this.inboxGridView.KeyDown += new KeyEventHandler(this.OnKeyDown);
            this.sentGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.inboxGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.archivedGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.sentGridView.DoubleClick += new EventHandler(this.OnInternalEmailDocumentOpen);
            this.sentGridView.KeyDown += new KeyEventHandler(this.OnKeyDown);
            this.archivedGridView.DoubleClick += new EventHandler(this.OnInternalEmailDocumentOpen);
            this.archivedGridView.KeyDown += new KeyEventHandler(this.OnKeyDown);

            // Register for the notifications
            this.eventSink = new InternalEmailEventSink(this.inboxGridViewControl, this.sentGridViewControl, this.archivedGridViewControl, this.propertiesListView, this.messageText, this, System.Threading.SynchronizationContext.Current);
            NotificationClass notificationClass = NotificationClass.INTERNALEMAIL;
            NotificationType notificationType = NotificationType.ALL;
            this.emailEventCookie = BusinessAdapter.Instance.Notification.Register(this.eventSink, notificationClass.ToString(), notificationType);
            notificationClass = NotificationClass.CASE;
            notificationType = NotificationType.UPDATE;
            this.caseEventCookie = BusinessAdapter.Instance.Notification.Register(this.eventSink, notificationClass.ToString(), notificationType);
            this.clientEventCookie = BusinessAdapter.Instance.Notification.Register(this.eventSink, NotificationClass.CLIENT.ToString(), NotificationType.UPDATE);
            notificationClass = NotificationClass.ARCHIVE;
            notificationType = NotificationType.ALL;
            this.archiveEventCookie = BusinessAdapter.Instance.Notification.Register(this.eventSink, notificationClass.ToString(), notificationType);

            this.WindowState = FormWindowState.Maximized;
            this.SelectedInternalMailChanged += new InternalMailEventHandler(this.OnInternalEmailChanged);
            this.inboxPagingControl.Height += 2;
            this.sentItemsPagingControl.Height += 2;
            this.archivedPagingControl.Height += 2;
            this.SetPagingControlVisibility();
        }
        /// <summary>
        /// Draws unread mails in bold. OnLoad subscribes this handler on the Inbox view only.
        /// </summary>
        private void gridView_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            GridView gridView = sender as GridView;
            GridControl gridControl = this.GetSelectedGridControl();
            BindingList<InternalEmailInfoGridRow> CurrentRows = gridControl.DataSource as BindingList<InternalEmailInfoGridRow>;
            // Negative handles are group rows, which have no data-source row to look up.
            if (e.RowHandle < 0) return;
            InternalEmailInfo edit = CurrentRows[gridView.GetDataSourceRowIndex(e.RowHandle)].InternalEmailInfo;
            if (edit.UnRead)
            {
                e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
            }
        }
        /// <summary>
        /// Called when the internal email changed.
        /// </summary>
        /// <param name="internalEmailInfo">The internal email info.</param>
        private void OnInternalEmailChanged(InternalEmailInfo internalEmailInfo)
        {
            // Refreshes the detail panes from whichever tab is selected, whatever mail the event
            // passed.
            GridControl gridControl = this.GetSelectedGridControl();
            this.InternalEmailHighlightedChanged(gridControl.MainView as GridView);
        }
        /// <summary>
        /// Shows only the selected tab's paging control and hides the other two. It also refreshes
        /// that tab's detail panes and context commands, so switching tabs never leaves details
        /// from another tab on screen.
        /// </summary>
        private void SetPagingControlVisibility()
        {
            if (this.mailTabControl.SelectedTabPage == this.inboxItemsPage)
            {
                this.inboxPagingControl.Visible = true;
                this.InternalEmailHighlightedChanged(this.inboxGridView);
                this.OnSelectionChanged(this.inboxGridView, new DevExpress.Data.SelectionChangedEventArgs());
                this.sentItemsPagingControl.Visible = this.archivedPagingControl.Visible = false;
            }
            else if (this.mailTabControl.SelectedTabPage == this.sentItemsPage)
            {
                this.sentItemsPagingControl.Visible = true;
                this.InternalEmailHighlightedChanged(this.sentGridView);
                this.OnSelectionChanged(this.sentGridView, new DevExpress.Data.SelectionChangedEventArgs());
                this.archivedPagingControl.Visible = this.inboxPagingControl.Visible = false;
            }
            else
            {
                this.archivedPagingControl.Visible = true;
                this.InternalEmailHighlightedChanged(this.archivedGridView);
                this.OnSelectionChanged(this.archivedGridView, new DevExpress.Data.SelectionChangedEventArgs());
                this.sentItemsPagingControl.Visible = this.inboxPagingControl.Visible = false;
            }
        }
        /// <summary>
        /// Handles a tab switch: it shows the new tab's paging control and loads the tab's first
        /// page only if it has never been loaded. A tab that was loaded earlier keeps its rows and
        /// current page.
        /// </summary>
        private void OnSelectedTagPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            DevExpress.XtraTab.XtraTabPage selectedPage = e.Page;

            GridControl gridControl = selectedPage.Controls[0] as GridControl;

            // Pages whose first control is not a grid are ignored.
            if (gridControl == null)
            {
                return;
            }

            SetPagingControlVisibility();
            DataDrivenPageDetail pageDetail = GetSelectedPagingDetail();
            if (pageDetail == null)
            {
                LoadInternalEmail(gridControl.MainView as GridView);
            }
        }
        /// <summary>
        /// Supplies each unbound cell value for the Inbox grid. e.ListSourceRowIndex indexes the
        /// bound list directly, and the row returns the value for the column's field name. The Sent
        /// and Archived handlers below do the same for their own grids.
        /// </summary>
        private void OnCustomInboxUnboundColumnData(object sender,CustomColumnDataEventArgs e)
        {
            GridControl gridControl = this.inboxGridViewControl;
            BindingList<InternalEmailInfoGridRow> currentRows = gridControl.DataSource as BindingList<InternalEmailInfoGridRow>;
            InternalEmailInfoGridRow row = currentRows[e.ListSourceRowIndex];
            // A null row leaves e.Value unset, so the cell shows empty.
            if (row != null)
            {
                e.Value = row.GetFieldValue(e.Column.FieldName);
            }
        }
        private void OnCustomSentUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            GridControl gridControl = this.sentGridViewControl;
            BindingList<InternalEmailInfoGridRow> currentRows = gridControl.DataSource as BindingList<InternalEmailInfoGridRow>;
            InternalEmailInfoGridRow row = currentRows[e.ListSourceRowIndex];
            if (row != null)
            {
                e.Value = row.GetFieldValue(e.Column.FieldName);
            }
        }
        private void OnCustomArchivedUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            GridControl gridControl = this.archivedGridViewControl;
            BindingList<InternalEmailInfoGridRow> currentRows = gridControl.DataSource as BindingList<InternalEmailInfoGridRow>;
            InternalEmailInfoGridRow row = currentRows[e.ListSourceRowIndex];
            if (row != null)
            {
                e.Value = row.GetFieldValue(e.Column.FieldName);
            }
        }
        private void AddEmails(List<InternalEmailInfo> values, GridControl gridControl)
        {
            // Rows are appended rather than replaced, so the caller decides whether the grid shows
            // one page or accumulates pages. OnPageChanged resets the list first.
            BindingList<InternalEmailInfoGridRow> gridRows = gridControl.DataSource as BindingList<InternalEmailInfoGridRow>;
            foreach(var value in values)
            {
                gridRows.Add(new InternalEmailInfoGridRow(value));
            }
            // Binding the same list again and refreshing makes the grid re-read the rows and fire
            // its unbound-column events for the new items.
            gridControl.DataSource = gridRows;
            gridControl.RefreshDataSource();
        }
        /// <summary>
        /// Called when internal mails are updated.
        /// </summary>
        /// <param name="internalMails">The internal mails.</param>
        public virtual void UpdateInternalMails(List<InternalEmailInfo> internalMails)
        {

            // Only the selected tab's grid is updated; rows in the other tabs keep their old data
            // until they are reloaded or updated by the event sink.
            GridControl gridControl = this.GetSelectedGridControl();
            // A grid that has not been bound to a row list yet is left alone.
            if (!(gridControl.DataSource is BindingList<InternalEmailInfoGridRow>))
            {
                return;
            }

            // Update any message infos that exist in the message list.
            foreach (InternalEmailInfo updatedInternalMail in internalMails)
            {
                // Every row whose ID matches is updated, not just the first.
                foreach (InternalEmailInfoGridRow internalInfoGridRow in (gridControl.DataSource as BindingList<InternalEmailInfoGridRow>))
                {
                    InternalEmailInfo internalInfo = internalInfoGridRow.GetInfo();
                    if (internalInfo.ID == updatedInternalMail.ID)
                    {
                        internalInfoGridRow.SetInfo(updatedInternalMail);
                    }
                }
            }
            gridControl.RefreshDataSource();
        }
        /// <summary>
        /// Loads the first page, or the page held in the tab's stored detail, of the folder
        /// matching gridView. gridView must belong to the selected tab: the list is reset on the
        /// selected tab's grid, while rows are added to gridView's own grid.
        /// </summary>
        private void LoadInternalEmail(GridView gridView)
        {
            GridControl gridControl = GetSelectedGridControl();
            gridControl.DataSource = new BindingList<InternalEmailInfoGridRow>();
            string selectedFolder = InternalEmailInfo.INBOX_FOLDER_NAME;
            Func<string, IUserInfo, DataDrivenPageDetail, DataDrivenPagedCollection<InternalEmailInfo>> pageableDelegate = BusinessAdapter.Instance.InternalEmail.FindEmailsSentToUserInFolder;

            if (gridView == this.sentGridView)
            {
                selectedFolder = InternalEmailInfo.SENT_ITEMS_FOLDER_NAME;
                pageableDelegate = BusinessAdapter.Instance.InternalEmail.FindEmailsSentByUserInFolder;
            }
            else if (gridView == this.archivedGridView)
            {
                selectedFolder = InternalEmailInfo.ARCHIVED_ITEMS_FOLDER_NAME;
                pageableDelegate = BusinessAdapter.Instance.InternalEmail.FindEmailsArchivedByUserInFolder;
            }
            // The server query needs a sort column. With no sort set, the first column that is not
            // grouped is sorted descending. For example, with the default columns and Client
            // grouped, Matter would become the sort column.
            if (!gridView.SortedColumns.Any())
            {
                var col = gridView.Columns.Where(x => !gridView.GroupedColumns.Contains (x)).First();
                gridView.SortInfo.Add(new GridColumnSortInfo(col, DevExpress.Data.ColumnSortOrder.Descending));
            }
            GridColumnReadOnlyCollection sortedColumns = gridView.SortedColumns;

            DataDrivenPageDetail pageDetail = GetSelectedPagingDetail();
            // No stored detail (first load, or just after a header click) means a new one is built
            // from the configured page size (default 50) and the first sorted column's field name
            // and direction.
            if (pageDetail == null)
            {
                pageDetail = new DataDrivenPageDetail(1, CMS.Config.CMSConfigurationSettings.GetConfigInt("cms.paged.internalmail.explorer.size", 50), 0, sortedColumns[0].FieldName, sortedColumns[0].SortOrder == DevExpress.Data.ColumnSortOrder.Ascending ? true : false);
            }

            PagingControl pagingControl = GetSelectedPagingControl();

            DataDrivenPagedCollection<InternalEmailInfo> pagedValues = pageableDelegate(selectedFolder, Authentication.Instance.LoggedOnUser, pageDetail);
            
            // The total row count from the server is kept on the detail and is used to size the
            // pager.
            pageDetail.TotalRows = pagedValues.TotalRows;

            // The paging control gets a new Id on every load, each time the folder is re-queried.
            pagingControl.Id = Guid.NewGuid();
            // Rounds the page count up. For example, 120 rows at 50 per page gives 2 + 1 = 3
            // pages; 100 rows gives exactly 2.
            pagingControl.TotalPages = (pagedValues.TotalRows / pageDetail.MaxRows) + ((pagedValues.TotalRows % pageDetail.MaxRows == 0) ? 0 : 1);
            AddEmails(pagedValues.Values, gridView.GridControl);
            
            // Grouped rows start collapsed after each load.
            gridView.CollapseAllGroups();

            // The detail is stored in the tab's slot, so OnSelectedTagPageChanged will not reload
            // this tab again.
            SetSelectedPagingDetail(pageDetail);
        }
        /// <summary>
        /// Loads the form.
        /// </summary>
        /// <param name="e">The arguments.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Base OnLoad runs first, then the saved panel sizes and grid layouts are applied
            // before the first data load.
            base.OnLoad(e);

            // Load the user preferences
            propertiesListView.LoadPreferences(P_INTERNAL_EMAIL_PROPERTIES_LIST);
            messagePanel.LoadPreferences(P_INTERNAL_EMAIL_MESSAGE_PANEL);
            fillPanel.LoadPreferences(P_INTERNAL_EMAIL_FILL_PANEL);
            bottomPanel.LoadPreferences(P_INTERNAL_EMAIL_BOTTOM_PANEL);
            propertiesPanel.LoadPreferences(P_INTERNAL_EMAIL_PROPERTIES_PANEL);

            string userMailPath = string.Format("{0}\\{1}", PreferenceController.ConfigRoot, PreferenceController.ClientPath);
            FileSystemLayer.GetOrCreateDirectory(userMailPath);
            string inboxGridFile = string.Format("{0}\\InboxGridView.xml", userMailPath);
            string sentGridFile = string.Format("{0}\\SentGridView.xml", userMailPath);
            string archiveGridFile = string.Format("{0}\\ArchiveGridView.xml", userMailPath);
            
            // The grids are forced to initialize before their saved layouts are applied with
            // RestoreLayoutFromXml.
            inboxGridViewControl.ForceInitialize();
            sentGridViewControl.ForceInitialize();
            archivedGridViewControl.ForceInitialize();
            // A missing layout file leaves the designer columns and default sort from
            // InitializeComponent in place.
            if (FileSystemLayer.FileExists(inboxGridFile))
            {
                inboxGridView.RestoreLayoutFromXml(inboxGridFile);
            }

            if (FileSystemLayer.FileExists(sentGridFile))
            {
                sentGridView.RestoreLayoutFromXml(sentGridFile);
            }
            if (FileSystemLayer.FileExists(archiveGridFile))
            {
                archivedGridView.RestoreLayoutFromXml(archiveGridFile);
            }
            
            // The wait cursor covers the initial Inbox load, and the finally block restores the
            // default cursor even if the load throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                var stopWatch = new System.Diagnostics.Stopwatch();
                stopWatch.Start();
                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug("Loading the Internal Emails");
                }
                // The Inbox is the first tab, so it is the selected tab here, as LoadInternalEmail
                // requires.
                LoadInternalEmail(inboxGridView);
                inboxGridView.RowStyle += gridView_RowStyle;
                stopWatch.Stop();
                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug("Internal Email has been loaded in " + stopWatch.Elapsed.ToString());
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
 
            }
        }

        /// <summary>
        /// Focuses the specified internal email.
        /// </summary>
        /// <param name="mails">The internal emails.</param>
        public void Select(System.Collections.Generic.List<CMS.Business.InternalEmail.InternalEmailInfo> mails)
        {
            // Reads rows from the Inbox grid's list and selects in inboxGridView, so it applies to
            // the Inbox tab. mails must hold at least one entry, and only the first one is
            // matched.
            BindingList<InternalEmailInfoGridRow> CurrentRows = inboxGridViewControl.DataSource as BindingList<InternalEmailInfoGridRow>;

            GridView gridView = this.GetSelectedGridControl().MainView as GridView;

            // Loop indexes are used as row handles. Every row is unselected, and the matching row
            // is focused and selected.
            for (int currentIndex = 0; currentIndex < gridView.RowCount; currentIndex++)
            {
                InternalEmailInfoGridRow row = CurrentRows[gridView.GetDataSourceRowIndex(currentIndex)];

                gridView.UnselectRow(currentIndex);

                InternalEmailInfo info = row.GetInfo();
                if (info.ID == mails[0].ID)
                {
                    this.inboxGridView.FocusedRowHandle = currentIndex;
                    // Focus then select the row
                    this.inboxGridView.SelectRow(currentIndex);
                }
            }
        }

        /// <summary>
        /// Double-click handler for all three grids. It opens the documents of the selected mails
        /// unless the click hit a column header.
        /// </summary>
        protected void OnInternalEmailDocumentOpen(object sender, EventArgs e)
        {
            Point pt = this.PointToClient(Cursor.Position);
            if (pt == Point.Empty)
            {
                return;
            }

            // The hit test uses the Inbox view and the event's mouse location for whichever grid
            // raised the event.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hi = inboxGridView.CalcHitInfo((e as MouseEventArgs).Location);

            if (hi.InColumn)
            {
                return;
            }

            // The grid that raised the event is passed on; DoDefaultAction only checks it for null
            // and then works on the selected mails.
            DoDefaultAction(sender as GridView);
        }
        /// <summary>
        /// Fills the details and message panes for the selected row of gridView, marks an unread
        /// mail as read on the server, and refreshes the desktop options menu. Any exception is
        /// logged rather than thrown, so a failed refresh leaves the panes partly filled.
        /// </summary>
        private void InternalEmailHighlightedChanged(GridView gridView)
        {
            try
            {

                GridControl gridControl = this.GetSelectedGridControl();
                BindingList<InternalEmailInfoGridRow> CurrentRows = gridControl.DataSource as BindingList<InternalEmailInfoGridRow>;

                // With no selection, both panes are emptied.
                if (gridView.GetSelectedRows().Length == 0)
                {
                    this.messageText.Text = string.Empty;
                    this.propertiesListView.Items.Clear();
                    return;
                }

                int imapUidIndex = gridView.GetSelectedRows()[0];


                // If the properties list already shows the first selected mail (same ID as the
                // Tag), nothing is redone. This skips repeated reloads and a second MarkAsRead
                // when a refresh fires for an unchanged selection.
                if (this.propertiesListView.Items.Count > 0 && this.propertiesListView.Tag != null && gridView.GetSelectedRows().Length != 0)
                {
                    var infoGridRow = CurrentRows[gridView.GetDataSourceRowIndex(imapUidIndex)];
                    var emailInfo = infoGridRow.InternalEmailInfo;
                    if ((this.propertiesListView.Tag as InternalEmailInfo).ID == emailInfo.ID)
                    {
                        return;
                    }
                }

                this.messageText.Text = string.Empty;
                this.propertiesListView.Items.Clear();

                // With more than one row selected, the panes are left empty. For example, with
                // handles 3 and 7 selected, the check above uses handle 3, then this returns after
                // clearing.
                if (gridView.GetSelectedRows().Length != 1)
                {
                    return;
                }
                var informationGridRow = CurrentRows[gridView.GetDataSourceRowIndex(imapUidIndex)];
                InternalEmailInfo emailBodyCache = informationGridRow.InternalEmailInfo;
                this.messageText.Text = emailBodyCache.Memo;

                // Update the details
                for (int currentIndex = 0; currentIndex < gridView.Columns.Count; currentIndex++)
                {
                    // Each grid column becomes a name/value pair, using the column's field name
                    // and the row's value for that field as text.
                    string val = CurrentRows[gridView.GetDataSourceRowIndex(imapUidIndex)].GetFieldValue(gridView.Columns[currentIndex].FieldName).ToString();
                    this.propertiesListView.Items.Add(new ListViewItem(new string[] { gridView.Columns[currentIndex].FieldName, val }));
                }

                // The Tag remembers which mail the panes show, for the early-return check above.
                this.propertiesListView.Tag = emailBodyCache;
                if(emailBodyCache.UnRead)
                {
                    // The flag is cleared locally so the row style no longer bolds it. The server
                    // is told with MarkAsRead, and a local INTERNALEMAIL notification of type
                    // DELETE is raised with no event object.
                    emailBodyCache.UnRead = false;
                    BusinessAdapter.Instance.InternalEmail.MarkAsRead(emailBodyCache.ID);
                    EventSinkResponse.Instance.Respond(
                    new LocalObjectEventArgs(
                    EnumUtil.GetDescription(NotificationClass.INTERNALEMAIL), NotificationType.DELETE, null));
                }
                // The desktop options menu is replaced with the same commands that the grid's
                // right-click menu offers.
                DesktopMdiParent.Instance.SetOptions(DesktopMdiParent.Instance.OptionsMenuType, this.GetContextMenuCommands(gridView).ToArray());
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        /// <summary>
        /// Calls base.OnKeyUp, then for each selected row adds that row's document to a growing
        /// list. It passes that list to DocumentKeyDownHandler together with a descriptor built
        /// from the first document, so the handler runs once per selected row.
        /// </summary>
        private void HandleDocumentKeyDown(KeyEventArgs e, DevExpress.XtraGrid.Views.Grid.GridView gridView)
        {
            base.OnKeyUp(e);
            List<InternalEmailInfo> emailInfos = new List<InternalEmailInfo>();
            BindingList<InternalEmailInfoGridRow> CurrentRows = gridView.DataSource as BindingList<InternalEmailInfoGridRow>;
            List<IDocumentInfo> documentList = new List<IDocumentInfo>();
            foreach (int imapUidIndex in gridView.GetSelectedRows())
            {
                var informationEmailRow = CurrentRows[gridView.GetDataSourceRowIndex(imapUidIndex)];
                InternalEmailInfo emailBodyCache = informationEmailRow.GetInfo();
                documentList.Add(emailBodyCache.Document);
                IDDInfoDescriptor container = new CMS.Business.Doc.Impl.DocumentInfoDescriptor(documentList[0]);
                new CMS.Ui.Forms.Document.DocumentKeyDownHandler().Handle(container, documentList, null, e, this, this.OnKeyUp, null, null);
            }
        }
        /// <summary>
        /// Key handler for all three grids. Errors in any action are logged and not rethrown.
        /// </summary>
        protected void OnKeyDown(object sender, KeyEventArgs e)
        {
            GridView gridView = sender as GridView;
            if (gridView == null)
            {
                return;
            }
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    this.DoDefaultAction(gridView);
                }
                else if (e.Control && e.Alt && e.KeyCode == Keys.P)
                {
                    var docInfoList =  this.SelectedInternalEmailInfos.Select(x=>x.Document).ToList();
                    DocumentPropertiesDialog.ShowDialog(docInfoList.ToList<IDataDrivenInfo>(), this);

                }
                else if (e.KeyCode == Keys.P && e.Control)
                {
                    this.DoPrint(gridView);
                }
                else if (e.KeyCode == Keys.Delete && RoleController.Instance.HasPermission("Internal Mail", new List<string> { "DELETE" }, Authentication.Instance.LoggedOnUser.ID))
                {
                    this.DoDelete(gridView);
                }
                else
                {
                    // Every other key goes to the shared document key handling, with the selected
                    // mails' documents and the mails themselves.
                    ExplorerDocumentAction.Instance.DoDocumentKeyDown(e, this.SelectedInternalEmailInfos.Select(x => x.Document).ToList(), this.SelectedInternalEmailInfos, DocumentMenuCommandsContext.INTERNAL_MAIL);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

        }
        #region Private Implementation

        private void closeBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Opens the documents of the selected mails on a separate STA thread while a modal
        /// progress window is shown. The thread receives an array of the progress window and the
        /// document list.
        /// </summary>
        private void DoDefaultAction(GridView EmailInfo)
        {
            List<InternalEmailInfo> emailInfos = this.SelectedInternalEmailInfos;
            try
            {
                if (EmailInfo == null)
                {
                    return;
                }
                List<IDocumentInfo> docInfo = new List<IDocumentInfo>();
                foreach (InternalEmailInfo emailInfo in emailInfos)
                {
                    docInfo.Add(emailInfo.Document);
                }
                var progress = new CMS.Ui.Dialog.Progress.ProgressWindow();
                progress.Text = "Open";
                object[] progressArray = new object[] { progress, docInfo };
                var openDocThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ExplorerDocumentAction.Instance.OpenDocuments));
                // The apartment state must be set before Start; the opening runs on an STA thread.
                openDocThread.SetApartmentState(System.Threading.ApartmentState.STA);
                openDocThread.Start(progressArray);
                // ShowDialog blocks this handler until the progress window closes, while the
                // worker thread runs.
                progress.ShowDialog();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        /// <summary>
        /// Asks for confirmation, then deletes the selected mails on a thread-pool thread behind a
        /// modal progress window. Choosing No leaves everything unchanged.
        /// </summary>
        private void DoDelete(GridView emailInfo)
        {
            List<InternalEmailInfo> internalEmailInfos = this.SelectedInternalEmailInfos;

            if (emailInfo == null)
            {
                return;
            }

            // Ask the user to confirm the removal
            System.Text.StringBuilder question = new System.Text.StringBuilder();
            question.Append("Are you sure you want to Delete ");

            question.Append("this Internal Mail?");

            if (MessageBox.Show(
                question.ToString(),
                CMS.Business.Domain.DomainManager.Instance.Domain + " - Internal Mail - Delete",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                ProgressWindow progress = new ProgressWindow();
                progress.Text = "Deleting Internal Mail";

                DeleteState state = new DeleteState();
                state.progress = progress;
                // The mails are copied into the state's ArrayList, so later selection changes do
                // not affect the list being deleted.
                state.emails = new ArrayList(internalEmailInfos.Count);

                foreach (InternalEmailInfo eInfo in internalEmailInfos)
                {
                    state.emails.Add(eInfo);
                }

                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(DeleteInternalEmailMenuCommand.DeleteInternalEmails), state);

                progress.ShowDialog();
            }
            catch (Exception ex)
            {
                // A failure while starting the delete is logged and shown as an error box; the
                // finally block restores the cursor either way.
                CMSLogger.Logger.Error("Deleting Internal Mail Documents", ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show(
                    "Failed to Delete the Internal Mails(s).",
                    CMS.Business.Domain.DomainManager.Instance.Domain + " - Internal Mail - Delete Internal Mails",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Prints the documents of the selected mails on a separate STA thread behind a modal
        /// progress window, in the same way DoDefaultAction opens them.
        /// </summary>
        private void DoPrint(GridView emailInfo)
        {
            try
            {
                List<InternalEmailInfo> internalEmailInfos = this.SelectedInternalEmailInfos;
                List<IDocumentInfo> documentList = new List<IDocumentInfo>();
                foreach (InternalEmailInfo emailInfo1 in internalEmailInfos)
                {
                    documentList.Add(emailInfo1.Document);
                }
                Cursor.Current = Cursors.WaitCursor;
                var progress = new CMS.Ui.Dialog.Progress.ProgressWindow();
                progress.Text = "Printing";
                object[] progressArray = new object[] { progress, documentList};
                var printDocThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ExplorerDocumentAction.Instance.PrintDocuments));
                printDocThread.SetApartmentState(System.Threading.ApartmentState.STA);
                printDocThread.Start(progressArray);
                progress.ShowDialog();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show(
                    "Failed to Print the document(s).",
                    CMS.Business.Domain.DomainManager.Instance.Domain + " - Print Document",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Called when the refresh timer fires.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="args">The args.</param>
        private void RefreshInternalMailProcessor(object obj, EventArgs args)
        {
            try
            {
                refreshTimer.Stop();

                // Fetches every internal-email document for the logged-on user and feeds each one
                // to the event sink as a CREATE notification, so each appears as an added row
                // where the sink routes it.
                var emails = BusinessAdapter.Instance.InternalEmail.GetDocumentsInInternalEmail(CMS.Ui.Util.Authentication.Instance.LoggedOnUser).GetAllAndRelease();

                foreach (InternalEmailInfo eInfo in emails)
                {
                    // Null entries are logged and skipped rather than stopping the refresh.
                    if (eInfo == null)
                    {
                        CMSLogger.Logger.Warn("The Internal Email is null");
                        continue;
                    }

                    eventSink.OnInternalEmailEvent(new LocalObjectEventArgs(NotificationClass.INTERNALEMAIL, NotificationType.CREATE, eInfo));
                }
            }
            catch (Exception e)
            {
                // A failed refresh is logged as a warning, and the finally block starts the timer
                // again.
                CMSLogger.Logger.Warn("An exception was thrown on a refresh of the Internal Email", e);
            }
            finally
            {
                refreshTimer.Start();
            }
        }
        #endregion

        #region Event Sink Class
        /// <summary>
        /// Internal mail event sink class.
        /// </summary>
        internal class InternalEmailEventSink : UiEventSink
        {
            #region Variables
            /// <summary>
            /// The list items.
            /// </summary>
            private GridControl inboxListView = null;
            /// <summary>
            /// The three tab grids. Events are marshalled onto the UI thread through these
            /// controls, and their identity picks the folder in the add and update methods.
            /// </summary>
            private GridControl sentListView = null;
            private GridControl archivedListView = null;

            /// <summary>
            /// The properties list view.
            /// </summary>
            private BaseListView propertiesListView = null;

            /// <summary>
            /// The message text box.
            /// </summary>
            private TextBox messageBox = null;

            /// <summary>
            /// The internal email view.
            /// </summary>
            private InternalEmailGridViewer internalEmailView = null;
            #endregion

            #region Constructors
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="inboxListView">The inbox grid.</param>
            /// <param name="sentListView">The sent items grid.</param>
            /// <param name="archivedListView">The archived items grid.</param>
            /// <param name="propertiesListView">The properties list view.</param>
            /// <param name="messageBox">The message text box.</param>
            /// <param name="view">The internal email view.</param>
            /// <param name="context">The sync context.</param>
            public InternalEmailEventSink(GridControl inboxListView, GridControl sentListView, GridControl archivedListView, BaseListView propertiesListView, TextBox messageBox, InternalEmailGridViewer view, System.Threading.SynchronizationContext context)
                : base(context)
            {
                // The grids, panes and viewer are passed in by CustomInitializeComponent after
                // InitializeComponent has created them.
                this.inboxListView = inboxListView;
                this.sentListView = sentListView;
                this.archivedListView = archivedListView;

                this.propertiesListView = propertiesListView;
                this.messageBox = messageBox;
                internalEmailView = view;
            }
            #endregion

            #region CMS UiEvent Handler
            /// <summary>
            /// Response to cms event.
            /// </summary>
            /// <param name="e">The event object.</param>
            public override void OnUiEvent(ObjectEventArgs e)
            {
                // Dispatches on the event object's type. InternalEmailInfo must match exactly,
                // while the other three types accept any implementation. Exceptions are logged so
                // one bad event does not stop the sink.
                try
                {
                    if (e.EventObject.GetType() == typeof(InternalEmailInfo))
                    {
                        OnInternalEmailEvent(e);
                    }
                    else if (e.EventObject is ICaseInfoDescriptor)
                    {
                        OnCaseEvent(e);
                    }
                    else if (e.EventObject is IClientInfoDescriptor)
                    {
                        OnClientEvent(e);
                    }
                    else if (e.EventObject is IDocumentInfo)
                    {
                        OnArchiveEvent(e);
                    }
                }
                catch (Exception exc)
                {
                    CMSLogger.Logger.Error(exc);
                }
            }
            #endregion

            #region Implementation
            /// <summary>
            /// Processes the internal email events.
            /// </summary>
            /// <param name="e">The event.</param>
            public void OnInternalEmailEvent(ObjectEventArgs e)
            {
                // Non-mail objects are ignored.
                InternalEmailInfo internalEmailInfo = e.EventObject as InternalEmailInfo;
                if (internalEmailInfo == null)
                {
                    return;
                }

                // As in GetContextMenuCommands, a document with a non-zero MasterSite is fetched
                // again from the master session before the row is built or updated.
                if (internalEmailInfo.Document != null && internalEmailInfo.Document.MasterSite != 0)
                {
                    internalEmailInfo.Document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(
                     internalEmailInfo.Document.ID);


                }

                // Only respond to internal emails for the current user.
                if ((internalEmailInfo.ToId == Authentication.Instance.LoggedOnUser.ID) && (InternalEmailInfo.INBOX_FOLDER_NAME.CompareTo(internalEmailInfo.Folder) == 0))
                {
                    this.OnInboxUiEvent(e);
                }
                else if ((internalEmailInfo.FromId == Authentication.Instance.LoggedOnUser.ID) && (InternalEmailInfo.SENT_ITEMS_FOLDER_NAME.CompareTo(internalEmailInfo.Folder) == 0))
                {
                    this.OnSentUiEvent(e);
                }
                else if ((internalEmailInfo.ToId == Authentication.Instance.LoggedOnUser.ID) && (InternalEmailInfo.ARCHIVED_ITEMS_FOLDER_NAME.CompareTo(internalEmailInfo.Folder) == 0))
                {
                    this.OnArchivedUiEvent(e);
                }
            }
            /// <summary>
            /// Runs the matching CREATE, DELETE or UPDATE action on the Inbox grid's UI thread.
            /// Invoke waits for it to finish, and other event types are ignored. The Sent and
            /// Archived methods below do the same for their grids.
            /// </summary>
            private void OnInboxUiEvent(ObjectEventArgs e)
            {
                if (e.EventType == NotificationType.CREATE)
                {
                    inboxListView.Invoke(new Action<GridControl, InternalEmailInfo>(this.ThreadSafeAddInternalEmail), new object[] { inboxListView, e.EventObject as InternalEmailInfo }); ;
                }
                else if (e.EventType == NotificationType.DELETE)
                {
                    inboxListView.Invoke(new Action<GridControl, InternalEmailInfo>(this.ThreadSafeDeleteInternalEmail), new object[] { inboxListView, e.EventObject as InternalEmailInfo }); ;
                }
                else if (e.EventType == NotificationType.UPDATE)
                {
                    inboxListView.Invoke(new Action<GridControl, InternalEmailInfo>(this.ThreadSafeUpdateInternalEmail), new object[] { inboxListView, e.EventObject as InternalEmailInfo }); ;
                }
            }
            private void OnSentUiEvent(ObjectEventArgs e)
            {
                if (e.EventType == NotificationType.CREATE)
                {
                    sentListView.Invoke(new Action<GridControl, InternalEmailInfo>(this.ThreadSafeAddInternalEmail), new object[] { sentListView, e.EventObject as InternalEmailInfo }); ;
                }
                else if (e.EventType == NotificationType.DELETE)
                {
                    sentListView.Invoke(new Action<GridControl, InternalEmailInfo>(this.ThreadSafeDeleteInternalEmail), new object[] { sentListView, e.EventObject as InternalEmailInfo }); ;
                }
                else if (e.EventType == NotificationType.UPDATE)
                {
                    sentListView.Invoke(new Action<GridControl, InternalEmailInfo>(this.ThreadSafeUpdateInternalEmail), new object[] { sentListView, e.EventObject as InternalEmailInfo }); ;
                }
            }
            private void OnArchivedUiEvent(ObjectEventArgs e)
            {
                if (e.EventType == NotificationType.CREATE)
                {
                    archivedListView.Invoke(new Action<GridControl, InternalEmailInfo>(this.ThreadSafeAddInternalEmail), new object[] { archivedListView, e.EventObject as InternalEmailInfo }); ;
                }
                else if (e.EventType == NotificationType.DELETE)
                {
                    archivedListView.Invoke(new Action<GridControl, InternalEmailInfo>(this.ThreadSafeDeleteInternalEmail), new object[] { archivedListView, e.EventObject as InternalEmailInfo }); ;
                }
                else if (e.EventType == NotificationType.UPDATE)
                {
                    archivedListView.Invoke(new Action<GridControl, InternalEmailInfo>(this.ThreadSafeUpdateInternalEmail), new object[] { archivedListView, e.EventObject as InternalEmailInfo }); ;
                }
            }
            /// <summary>
            /// Appends a row for the mail to the grid's bound list and refreshes the grid. All
            /// three grid branches do the same thing; no duplicate check is made.
            /// </summary>
            protected void ThreadSafeAddInternalEmail(GridControl gridControl, InternalEmailInfo internalEmailInfo)
            {
                if (internalEmailInfo == null)
                {
                    return;
                }

                if (gridControl == inboxListView)
                {
                    (gridControl.DataSource as System.ComponentModel.BindingList<InternalEmailInfoGridRow>).Add(new InternalEmailInfoGridRow(internalEmailInfo));
                }
                else if (gridControl == sentListView)
                {
                    (gridControl.DataSource as System.ComponentModel.BindingList<InternalEmailInfoGridRow>).Add(new InternalEmailInfoGridRow(internalEmailInfo));
                }
                else if (gridControl == archivedListView)
                {
                    (gridControl.DataSource as System.ComponentModel.BindingList<InternalEmailInfoGridRow>).Add(new InternalEmailInfoGridRow(internalEmailInfo));
                }
                gridControl.RefreshDataSource();
            }
            protected void ThreadSafeDeleteInternalEmail(GridControl gridControl, InternalEmailInfo internalEmailInfo)
            {
                if (internalEmailInfo == null)
                {
                    return;
                }

                // Only the first row with the same ID is removed. If none matches, Remove is
                // called with null and the list does not change.
                InternalEmailInfoGridRow matchedRow = null;

                foreach (InternalEmailInfoGridRow internalInfoGridRow in (gridControl.DataSource as BindingList<InternalEmailInfoGridRow>))
                {
                    InternalEmailInfo internalInfo = internalInfoGridRow.GetInfo();
                    if (internalInfo.ID == internalEmailInfo.ID)
                    {
                        matchedRow = internalInfoGridRow;
                        break;
                    }
                }
                (gridControl.DataSource as BindingList<InternalEmailInfoGridRow>).Remove(matchedRow);

                // The detail panes are cleared on every delete, whether or not the removed row was
                // the one shown.
                this.propertiesListView.Items.Clear();
                this.messageBox.Clear();
                gridControl.RefreshDataSource();
            }
            /// <summary>
            /// Replaces the info on the first row with the same ID. No RefreshDataSource is called
            /// here, so the grid shows the new values when it next redraws or refreshes.
            /// </summary>
            protected void ThreadSafeUpdateInternalEmail(GridControl gridControl, InternalEmailInfo internalEmailInfo)
            {
                if (internalEmailInfo == null)
                {
                    return;
                }

                foreach (InternalEmailInfoGridRow internalInfoGridRow in (gridControl.DataSource as BindingList<InternalEmailInfoGridRow>))
                {
                    InternalEmailInfo internalInfo = internalInfoGridRow.GetInfo();
                    if (internalInfo.ID == internalEmailInfo.ID)
                    {
                        if (gridControl == inboxListView)
                        {
                            internalInfoGridRow.SetInfo(internalEmailInfo);
                        }
                        else if (gridControl == sentListView)
                        {
                            internalInfoGridRow.SetInfo(internalEmailInfo);
                        }
                        else if (gridControl == archivedListView)
                        {
                            internalInfoGridRow.SetInfo(internalEmailInfo);
                        }

                        break;
                    }
                }
            }
            /// <summary>
            /// Case UPDATE events are applied to all three grids, each on its own UI thread through
            /// Invoke; other case event types are ignored.
            /// </summary>
            protected void OnCaseEvent(ObjectEventArgs e)
            {
                ICaseInfoDescriptor caseInfoDes = e.EventObject as ICaseInfoDescriptor;
                if (caseInfoDes == null)
                {
                    CMSLogger.Logger.Warn("OnCaseEvent failed to resolve to ICaseInfoDescriptor");
                    return;
                }

                if (e.EventType == NotificationType.UPDATE)
                {
                     inboxListView.Invoke(new Action<GridControl, ICaseInfoDescriptor>(this.ThreadSafeUpdateCase), new object[] { inboxListView, caseInfoDes });
                     sentListView.Invoke(new Action<GridControl, ICaseInfoDescriptor>(this.ThreadSafeUpdateCase), new object[] { sentListView, caseInfoDes });
                     archivedListView.Invoke(new Action<GridControl, ICaseInfoDescriptor>(this.ThreadSafeUpdateCase), new object[] { archivedListView, caseInfoDes });
                }
            }

            /// <summary>
            /// Client UPDATE events are applied to all three grids; other client event types are
            /// ignored.
            /// </summary>
            protected void OnClientEvent(ObjectEventArgs e)
            {
                IClientInfoDescriptor clientInfoDes = e.EventObject as IClientInfoDescriptor;
                if (clientInfoDes == null)
                {
                    CMSLogger.Logger.Warn("OnClientEvent failed to resolve to IClientInfoDescriptor");
                    return;
                }

                if (e.EventType == NotificationType.UPDATE)
                {
                    this.inboxListView.Invoke(new Action<GridControl, IClientInfoDescriptor>(this.ThreadSafeUpdateClient), new object[] { this.inboxListView, clientInfoDes });
                    this.sentListView.Invoke(new Action<GridControl, IClientInfoDescriptor>(this.ThreadSafeUpdateClient), new object[] { this.sentListView, clientInfoDes });
                    this.archivedListView.Invoke(new Action<GridControl, IClientInfoDescriptor>(this.ThreadSafeUpdateClient), new object[] { this.archivedListView, clientInfoDes });
                }
            }

            /// <summary>
            /// If the user no longer has permission on the case, every mail whose document belongs
            /// to it is removed from this grid. Otherwise those rows get the new case name in
            /// InfoIdName.
            /// </summary>
            protected void ThreadSafeUpdateCase(GridControl gridControl, ICaseInfoDescriptor caseInfoDes)
            {
                if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, caseInfoDes))
                {
                    this.ThreadSafeDeleteMailsForCase(gridControl, caseInfoDes);
                    return;
                }
                foreach (InternalEmailInfoGridRow internalGridInfoRow in (gridControl.DataSource as BindingList<InternalEmailInfoGridRow>))
                {
                    InternalEmailInfo internalInfo = internalGridInfoRow.GetInfo();
                    if (internalInfo.Document.InfoID == caseInfoDes.ID)
                    {
                        internalInfo.InfoIdName = caseInfoDes.Name;

                        if (gridControl == inboxListView)
                        {
                            internalGridInfoRow.SetInfo(internalInfo);
                        }
                        else if (gridControl == sentListView)
                        {
                            internalGridInfoRow.SetInfo(internalInfo);
                        }
                        else if (gridControl == archivedListView)
                        {
                            internalGridInfoRow.SetInfo(internalInfo);
                        }
                    }
                }
                gridControl.RefreshDataSource();
            }
            /// <summary>
            /// Rows whose document FSID equals the client's ID get the client's new name in
            /// FsIdName.
            /// </summary>
            protected void ThreadSafeUpdateClient(GridControl gridControl, IClientInfoDescriptor clientInfoDes)
            {
                if (clientInfoDes == null)
                {
                    return;
                }

                foreach (InternalEmailInfoGridRow internalInfoGridRow in (gridControl.DataSource as BindingList<InternalEmailInfoGridRow>))
                {
                    InternalEmailInfo internalInfo = internalInfoGridRow.GetInfo();
                    if (internalInfo.Document.FSID == clientInfoDes.ID)
                    {
                        internalInfo.FsIdName = clientInfoDes.Name;
                        if (gridControl == inboxListView)
                        {
                            internalInfoGridRow.SetInfo(internalInfo);
                        }
                        else if (gridControl == sentListView)
                        {
                            internalInfoGridRow.SetInfo(internalInfo);
                        }
                        else if (gridControl == archivedListView)
                        {
                            internalInfoGridRow.SetInfo(internalInfo);
                        }
                    }
                }
                gridControl.RefreshDataSource();
            }

            /// <summary>
            /// Document UPDATE events refresh matching rows in all three grids, and DELETE events
            /// remove them; other types are ignored.
            /// </summary>
            protected void OnArchiveEvent(ObjectEventArgs e)
            {
                if (!(e.EventObject is IDocumentInfo))
                {
                    return;
                }

                IDocumentInfo documentInfo = (IDocumentInfo)e.EventObject;

                if (e.EventType == NotificationType.UPDATE)
                {
                    this.inboxListView.Invoke(new Action<GridControl, IDocumentInfo>(this.ThreadSafeUpdateDocument), new object[] { this.inboxListView, documentInfo });
                    this.sentListView.Invoke(new Action<GridControl, IDocumentInfo>(this.ThreadSafeUpdateDocument), new object[] { this.sentListView, documentInfo });
                    this.archivedListView.Invoke(new Action<GridControl, IDocumentInfo>(this.ThreadSafeUpdateDocument), new object[] { this.archivedListView, documentInfo });
                }
                else if (e.EventType == NotificationType.DELETE)
                {
                    this.inboxListView.Invoke(new Action<GridControl, IDocumentInfo>(this.ThreadSafeDeleteDocument), new object[] { this.inboxListView, documentInfo });
                    this.sentListView.Invoke(new Action<GridControl, IDocumentInfo>(this.ThreadSafeDeleteDocument), new object[] { this.sentListView, documentInfo });
                    this.archivedListView.Invoke(new Action<GridControl, IDocumentInfo>(this.ThreadSafeDeleteDocument), new object[] { this.archivedListView, documentInfo });
                }
            }

            /// <summary>
            /// Swaps in the updated document on every row that references it, refreshes the grid,
            /// and rebuilds the viewer's context commands for that grid's selection, which also
            /// replaces the cached contextMenuCommands.
            /// </summary>
            protected void ThreadSafeUpdateDocument(GridControl gridControl, IDocumentInfo documentInfo)
            {
                // A grid that has never been bound is skipped.
                if (gridControl.DataSource == null)
                {
                    return;
                }

                foreach (InternalEmailInfoGridRow internalInfoGridRow in (gridControl.DataSource as BindingList<InternalEmailInfoGridRow>))
                {
                    InternalEmailInfo internalInfo = internalInfoGridRow.GetInfo();
                    if (internalInfo.Document.ID == documentInfo.ID)
                    {
                        internalInfo.Document = documentInfo;
                        internalInfoGridRow.SetInfo(internalInfo);
                    }
                }
                gridControl.RefreshDataSource();
                internalEmailView.GetContextMenuCommands(gridControl.MainView as GridView);
            }

            protected void ThreadSafeDeleteDocument(GridControl gridControl, IDocumentInfo documentInfo)
            {
                if (documentInfo == null)
                {
                    return;
                }
                // Matching rows are collected first and removed afterwards, because removing items
                // from the BindingList while enumerating it throws. Every row for the document is
                // removed, not just the first.
                List<InternalEmailInfoGridRow> rowsToBeDeleted = new List<InternalEmailInfoGridRow>();
                foreach (InternalEmailInfoGridRow internalInfoGridRow in (gridControl.DataSource as BindingList<InternalEmailInfoGridRow>))
                {
                    InternalEmailInfo internalInfo = internalInfoGridRow.GetInfo();
                    if (internalInfo.Document.ID == documentInfo.ID)
                    {
                        // found one to delete.
                        rowsToBeDeleted.Add(internalInfoGridRow);
                    }
                }

                foreach (var rowToBeDeleted in rowsToBeDeleted)
                {
                    (gridControl.DataSource as BindingList<InternalEmailInfoGridRow>).Remove(rowToBeDeleted);
                }
                gridControl.RefreshDataSource();
            }
            /// <summary>
            /// Removes every row whose document belongs to the case, collecting rows before
            /// removing them for the same reason as ThreadSafeDeleteDocument.
            /// </summary>
            private void ThreadSafeDeleteMailsForCase(GridControl gridControl, ICaseInfoDescriptor caseDes)
            {
                if (caseDes == null)
                {
                    return;
                }
                List<InternalEmailInfoGridRow> rowsToBeDeleted = new List<InternalEmailInfoGridRow>();
                foreach (InternalEmailInfoGridRow internalInfoGridRow in (gridControl.DataSource as BindingList<InternalEmailInfoGridRow>))
                {
                    InternalEmailInfo internalInfo = internalInfoGridRow.GetInfo();
                    if (internalInfo.Document.InfoID == caseDes.ID)
                    {
                        // found one to delete.
                        rowsToBeDeleted.Add(internalInfoGridRow);
                    }
                }

                foreach (var rowToBeDeleted in rowsToBeDeleted)
                {
                    (gridControl.DataSource as BindingList<InternalEmailInfoGridRow>).Remove(rowToBeDeleted);
                }

                gridControl.RefreshDataSource();
            }
            #endregion
        }
        #endregion

    }
}
