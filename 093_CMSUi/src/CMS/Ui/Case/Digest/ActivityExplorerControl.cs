/*
 * Windows Forms user control that lists the activities of a case or client descriptor in a
 * DevExpress grid, one page at a time, with source filter checkboxes, a message pane and a
 * properties pane. Setting Info stores the descriptor and rebuilds the filter checkboxes. OnLoad
 * restores the saved layout and calls LoadActivities, which fetches every activity item for the
 * descriptor, orders it by date, sets the page count and loads page 0. Later pages are appended to
 * the same binding list as the paging control asks for them. Every grid column is unbound and read
 * through ActivityInfoGridRow.GetFieldValue. Notification registrations made at construction are
 * released in Dispose, which also saves the layout and pane preferences.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using CMS.Config;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Case.Digest.MenuCommands;
using CMS.Ui.Doc;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Entity;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Preference;
using CMS.Ui.Util;
using CMS.Business.FollowUp;
using CMS.Ui.FollowUp;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Archive;
using CMS.Business.InternalEmail;

namespace CMS.Ui.Case.Digest
{
    /// <summary>
    ///     Lists the activities of a case or client with filter, message and properties panes.
    /// </summary>
    public class ActivityExplorerControl : System.Windows.Forms.UserControl
    {
        #region Variables

        /// <summary>
        /// Preference keys passed to LoadPreferences in OnLoad and to SavePreferences in Dispose;
        /// changing a key means the stored setting for that pane is no longer found.
        /// </summary>
        private static string P_CASE_ACTIVITY_SUMMARY_LIST = "caseActivitySummaryList";
        private static string P_CASE_ACTIVITY_PROPERTIES_LIST = "caseActivityPropertiesList";
        private static string P_CASE_ACTIVITY_FILL_PANEL = "caseActivityFillPanel";
        private static string P_CASE_ACTIVITY_FILTER_PANEL = "caseActivityFilterPanel";
        private static string P_CASE_ACTIVITY_PROPERTIES_PANEL = "caseActivityPropertiesPanel";
        private static string P_CASE_ACTIVITY_RIGHTFILL_PANEL = "caseActivityRightFillPanel";
        private static string P_CASE_ACTIVITY_BOTTOM_PANEL = "caseActivityBottomPanel";

        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
      
        /// <summary>
        /// One registration cookie per entry of ActivityManager.Instance.NotifySources, in the same
        /// order; UnregisterEvents walks them and returns early while this is still null.
        /// </summary>
        int[] _cookies = null;
        /// <summary>
        /// Page size read from configuration, defaulting to 50; LoadActivities divides by it to get
        /// the page count, and GetPageActivityItems multiplies by it to slice values.
        /// </summary>
        int ACTIVITY_ITEMS_PER_PAGE = CMSConfigurationSettings.GetConfigInt("cms.activity.explorer.page.size", 50);
        IDDInfoDescriptor infoDes = null;
        ActivityEventSink eventSink = null;
        DevExpress.XtraGrid.GridControl gridControl = null;
        PropertiesListView propertiesListView = null;
        PagingControl pagingControl = null;
        /// <summary>
        /// Page indexes already appended to the grid; LoadActivities replaces it with an empty
        /// list, so OnPageChanged fetches each page at most once per load, and does nothing before
        /// the first load while this is null.
        /// </summary>
        List<int> loaded = null;
        /// <summary>
        /// Every activity item for the current descriptor, in date order; pages are fixed slices of
        /// this list, not of the grid rows.
        /// </summary>
        List<ActivityItem> values = null;
        /// <summary>
        /// Set only by a left press on a valid data row and cleared by any other press;
        /// OnDigestLaunch returns while it is null, so double clicks on headers or empty space
        /// launch nothing.
        /// </summary>
        DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo downHitInfo = null;
        /// <summary>
        /// Rebuilt by OnDigestSelectionChanged and shown by a right click in OnDigestMouseUp, so
        /// the menu always reflects the last non-empty selection.
        /// </summary>
        List<CMSMenuCommand> contextMenuCommands = null;
        private CMSPreferencePanel fillPanel;
        private CMSPreferencePanel bottomPanel;
        private CMSPreferencePanel summaryPanel;
        private ColumnHeader DescriptionHeader;
        private ColumnHeader dateHeader;
        private ColumnHeader alertHeader;
        private System.Windows.Forms.Splitter splitter1;
        private ColumnHeader typeHeader;
        private CMSPreferencePanel rightFillPanel;
        private PreferenceGroupControl messageGroup;
        private TextBox messageText;
        private Splitter splitter2;
        private CMSPreferencePanel propertiesPanel;
        private Splitter splitter3;
        private CMSPreferencePanel filterPanel;
        private PreferenceGroupControl filterGroup;

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion Variables

        #region Class Properties

        /// <summary>
        /// Returns the selected rows as activities, or an empty list when nothing is selected.
        /// </summary>
        public List<ActivityInfo> SelectedActivities
        {
            get
            {
                List<ActivityInfo> activities = new List<ActivityInfo>();
                BindingList<ActivityInfoGridRow> bindingList = gridControl.DataSource as BindingList<ActivityInfoGridRow>;
                foreach (int handle in this.gridView.GetSelectedRows())
                {
                    // Row handles follow the view's display order, so each handle is mapped to its
                    // data source index before indexing the binding list.
                    activities.Add(bindingList[this.gridView.GetDataSourceRowIndex(handle)].GetInfo());
                }
                return activities;
            }
        }

        /// <summary>
        /// Holds only the rows loaded into the binding list so far, that is, the pages visited
        /// since the last LoadActivities, not the whole of values.
        /// </summary>
        public List<ActivityInfo> Activities
        {
            get
            {
                List<ActivityInfo> activities = new List<ActivityInfo>();
                foreach (ActivityInfoGridRow grow in gridControl.DataSource as BindingList<ActivityInfoGridRow>)
                {
                    activities.Add(grow.GetInfo());
                }
                return activities;
            }
        }

        /// <summary>
        /// Stores the descriptor here and on the event sink, sets the title for a client
        /// descriptor, and rebuilds one filter checkbox per source that supports the descriptor. It
        /// must be set before LoadActivities runs, because that passes infoDes to ActivityManager.
        /// </summary>
        public IDDInfoDescriptor Info
        {
            set
            {
                infoDes = eventSink.Info = value;

                if (infoDes is ICaseInfoDescriptor)
                {
                    ICaseInfoDescriptor caseInfo = infoDes as ICaseInfoDescriptor;
                    IClientInfoDescriptor client = CMS.Business.Client.ClientMgmtSessionSingleton.Session.GetClientDescriptor(caseInfo.ClientId);
                }
                else if (infoDes is IClientInfoDescriptor)
                {
                    IClientInfoDescriptor clientInfo = infoDes as IClientInfoDescriptor;
                    if (clientInfo != null)
                    {
                        this.Text = string.Format("Activity - {0}", clientInfo.Name);
                    }
                }
                else
                {
                    this.Text = "Activity";
                }

                // Handle Source Filters
                filterGroup.Controls.Clear();

                // Checkboxes start 24 pixels down and each adds 19, so after the loop position is
                // just below the last box; for example, three supported sources give 24 + 57 = 81.
                int position = 24;
                int tabIndex = 0;
                List<CheckBox> boxes = new List<CheckBox>();
                List<IActivitySource> sources = new List<IActivitySource>();

                // The view matter activity source goes first; it is checked again while the filters are built below.
                foreach (IActivitySource source in ActivityManager.Instance.Sources)
                {
                    // Case-insensitive name match; moving this source to the front puts its
                    // checkbox, when supported, at the top of the list.
                    if (String.Compare(source.Name, "View Matter Activity", true) == 0)
                    {
                        sources.Insert(0, source);
                        continue;
                    }
                    sources.Add(source);
                }

                foreach (IActivitySource source in sources)
                {
                    // Unsupported sources get no checkbox; when the unsupported source is the view
                    // matter source, the Matter column is also dropped from the grid.
                    if (!source.Supports(infoDes))
                    {
                        // The lookup of the column by field name lets the setter run again after
                        // the Matter column has already been removed.
                        if (String.Compare(source.Name, "View Matter Activity", true) == 0 && gridView.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().FirstOrDefault(col => col.FieldName == "Matter") != null)
                        {
                            gridView.Columns["Matter"].Visible = false;
                            int index = gridView.Columns.IndexOf(gridView.Columns["Matter"]);
                            gridView.Columns.RemoveAt(index);
                        }
                        continue;
                    }

                    CheckBox box = new CheckBox();

                    box.Text = source.Name;
                    box.Tag = source;
                    box.TabIndex = tabIndex++;
                    box.Location = new System.Drawing.Point(8, position);
                    box.Width = filterGroup.Width - 9;
                    position += 19;

                    // Checked is set before the handler is attached, so setting the initial state
                    // does not fire OnFilterChanged and reload the activities.
                    box.Checked = source.IsVisible;
                    box.CheckedChanged += new EventHandler(OnFilterChanged);

                    filterGroup.Controls.Add(box);
                }
                // Docking the group to fill its panel again here makes the rebuilt checkboxes fill
                // the filter pane.
                filterGroup.Dock = DockStyle.Fill;

                // The bottom pane height follows the number of checkboxes; with the three sources
                // above, it becomes 81 + 8 = 89 pixels.
                bottomPanel.Height = (position + 8);
            }
        }

        #endregion Class Properties

        #region Constructor & Destructor

        /// <summary>
        /// Builds the designer layout first, because CustomInitializeComponent adds the paging
        /// control and grid into summaryPanel, which InitializeComponent creates.
        /// </summary>
        public ActivityExplorerControl()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Builds the control and then applies the descriptor through the Info setter.
        /// </summary>
        private ActivityExplorerControl(IDDInfoDescriptor infoDes) : this()
        {
            this.Info = infoDes;
        }

        /// <summary>
        /// Adds the bottom-docked paging control, then the grid, which BringToFront keeps filling
        /// the space above it. Every column is unbound, so its values come from
        /// OnCustomUnboundColumnData, and sorting and grouping are turned off per column, so the
        /// date order comes from LoadActivities sorting the full item list rather than the grid
        /// sorting only the loaded rows. Last, an event sink bound to the current synchronization
        /// context is registered for update notifications from each notify source, and the returned
        /// cookies are kept for UnregisterEvents.
        /// </summary>
        private void CustomInitializeComponent()
        {
            // Initialize paging control


            this.pagingControl = new CMS.Ui.Forms.Entity.PagingControl();
            this.pagingControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pagingControl.FirstEnabled = this.pagingControl.LastEnabled = this.pagingControl.PrevEnabled = false;
            this.pagingControl.Style = CMS.Ui.Forms.Entity.PagingControlStyle.Button;
            this.pagingControl.PageChange += new CMS.Ui.Forms.Entity.PagingControl.PageChangeHandler(this.OnPageChanged);

            this.summaryPanel.Controls.Add(this.pagingControl);

            //Initialize Grid Control
            this.gridControl = new DevExpress.XtraGrid.GridControl();

            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();

            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsDetail.EnableDetailToolTip = true;
            this.gridView.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.OnDigestSelected);
            this.gridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDigestKeyDown);
            this.gridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnDigestMouseDown);
            this.gridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnDigestMouseUp);
            this.gridView.DoubleClick += new System.EventHandler(this.OnDigestLaunch);
            this.gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.OnDigestSelectionChanged);
            this.gridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.OnCustomUnboundColumnData);
            this.gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.OnCustomDrawCell);
            this.gridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.OnRowCellStyle);
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.Location = new System.Drawing.Point(0, 0);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.Size = new System.Drawing.Size(575, 377);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            this.summaryPanel.Controls.Add(this.gridControl);
            this.gridControl.BringToFront();

            // Initlialize grid
            Dictionary<string, UnboundColumnType> unboundColumns = new Dictionary<string, UnboundColumnType>()
			{
				{ "Description", UnboundColumnType.Object },
				{ "Category", UnboundColumnType.Object },
				{ "Date", UnboundColumnType.DateTime },
				{ "Follow Up", UnboundColumnType.Object },
				{ "User", UnboundColumnType.Object },
                { "Message", UnboundColumnType.Object },
                { "Matter", UnboundColumnType.Object }
			};

            foreach (string field in unboundColumns.Keys)
            {
                GridColumn column = this.gridView.Columns.AddField(field);
                if (String.Compare(field, "Description", true) == 0)
                {
                    DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
                    gridControl.RepositoryItems.Add(repositoryItemTextEdit);
                    this.gridView.Columns["Description"].ColumnEdit = repositoryItemTextEdit;
                    repositoryItemTextEdit.ContextImage = CMSImageList.Instance.Icons.Images[5];
                }

                column.View.OptionsSelection.MultiSelect = true;
                column.Caption = field;
                column.UnboundType = unboundColumns[field];

                if (column.UnboundType == UnboundColumnType.DateTime)
                {
                    column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                    column.DisplayFormat.FormatString = "g";
                    column.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Minute;
                }

                column.OptionsColumn.AllowEdit = false;
                column.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
                column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
                column.Visible = true;
            }

            // Details
            this.propertiesListView = new PropertiesListView();
            this.propertiesPanel.Controls.Add(this.propertiesListView);
            this.propertiesListView.Dock = DockStyle.Fill;
            this.propertiesListView.Initialise();

            messageText.AcceptsReturn = true;

            eventSink = new ActivityEventSink(this, System.Threading.SynchronizationContext.Current);
            IList<string> notifySources = ActivityManager.Instance.NotifySources;
            _cookies = new int[notifySources.Count];
            int index = 0;

            foreach (string source in notifySources)
            {
                _cookies[index] = BusinessAdapter.Instance.Notification.Register(eventSink, source, NotificationType.UPDATE);
                index++;
            }
        }

        /// <summary>
        /// Sets the context image of each Description cell to the icon index held by that row's
        /// activity; a row handle of 0 or more is required, so group and other non-data rows are
        /// skipped.
        /// </summary>
        private void OnCustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Matches the field name case-insensitively, so it also matches the "Description"
            // column added in CustomInitializeComponent.
            if (string.Compare(e.Column.FieldName, "description", true) == 0 && e.RowHandle>=0)
            {
                DevExpress.XtraGrid.Views.Grid.GridView targetGrid = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                BindingList<ActivityInfoGridRow> bindingList = gridControl.DataSource as BindingList<ActivityInfoGridRow>;
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo cellInfo = e.Cell as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo;
                ActivityInfoGridRow grow = bindingList[targetGrid.GetDataSourceRowIndex(e.RowHandle)];
                int icon = grow.GetInfo().Icon;
                (cellInfo.ViewInfo as DevExpress.XtraEditors.ViewInfo.TextEditViewInfo).ContextImage = CMSImageList.Instance.Icons.Images[icon];
            }
        }

        /// <summary>
        /// Colours only Follow Up cells, using the background and foreground colours
        /// FollowUpDisplayManager returns for the follow-up; rows without follow-up info keep the
        /// default appearance.
        /// </summary>
        private void OnRowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            if (string.Compare(e.Column.FieldName, "Follow Up", true) != 0)
                return;
            ActivityInfoGridRow summaryInfo = this.gridView.GetRow(e.RowHandle) as ActivityInfoGridRow;
            if (summaryInfo == null || summaryInfo.GetInfo() == null)
                return;

            IFollowUpInfo docInfo = summaryInfo.GetInfo().Info as IFollowUpInfo;
            if (docInfo == null)
                return;

            string detail = string.Empty;
            Color bgColor = Color.White;
            Color fgColor = Color.Black;

            // White on black is the fallback when GetDetails leaves the colours as they are.
            FollowUpDisplayManager.Instance.GetDetails(docInfo, ref detail, ref bgColor, ref fgColor);

            e.Appearance.BackColor = bgColor;
            e.Appearance.ForeColor = fgColor;
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Unregister from sources
            UnregisterEvents();

            // Save user preferences
            string digestExplorerFolder = string.Format("{0}\\{1}", PreferenceController.ConfigRoot, PreferenceController.ClientPath);
            // Ensures the preference folder exists before the layout file is written into it.
            FileSystemLayer.GetOrCreateDirectory(digestExplorerFolder);

            // Written to the same path that OnLoad reads, so column order, widths and the Date
            // sort survive until the next load.
            this.gridView.SaveLayoutToXml(string.Format("{0}\\ActivityExplorerView.xml", digestExplorerFolder));
            propertiesListView.SavePreferences(P_CASE_ACTIVITY_PROPERTIES_LIST);
            this.fillPanel.SavePreferences(P_CASE_ACTIVITY_FILL_PANEL);
            this.filterPanel.SavePreferences(P_CASE_ACTIVITY_FILTER_PANEL);
            this.propertiesPanel.SavePreferences(P_CASE_ACTIVITY_PROPERTIES_PANEL);
            this.rightFillPanel.SavePreferences(P_CASE_ACTIVITY_RIGHTFILL_PANEL);
            this.bottomPanel.SavePreferences(P_CASE_ACTIVITY_BOTTOM_PANEL);

            // Tidy up
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base Dispose runs last, after the preferences have been saved.
            base.Dispose(disposing);
        }

        /// <summary>
        ///     Restores the grid layout and panel preferences and loads the activities.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            // The base OnLoad runs first, before the layout and preferences are restored.
            base.OnLoad(e);

            // Create digest content folder
            string digestExplorerFolder = string.Format("{0}\\{1}", PreferenceController.ConfigRoot, PreferenceController.ClientPath);
            // The folder is created up front so the FileExists check below has a valid directory
            // to look in.
            FileSystemLayer.GetOrCreateDirectory(digestExplorerFolder);

            // Restore user preferences
            string digestExplorerFile = string.Format("{0}\\ActivityExplorerView.xml", digestExplorerFolder);

            // Forces the grid to initialize so its columns exist before the saved layout is
            // applied to them.
            this.gridControl.ForceInitialize();

            if (FileSystemLayer.FileExists(digestExplorerFile))
            {
                // Restored only when a saved layout exists; the first run keeps the columns built
                // in CustomInitializeComponent.
                this.gridView.RestoreLayoutFromXml(digestExplorerFile);
            }

            // Without a saved sort, the default is Date descending; LoadActivities reads
            // SortInfo[0] to decide the item order.
            if (this.gridView.SortInfo.Count == 0)
            {
                this.gridView.SortInfo.ClearAndAddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(this.gridView.Columns["Date"], DevExpress.Data.ColumnSortOrder.Descending) });
            }

            propertiesListView.LoadPreferences(P_CASE_ACTIVITY_PROPERTIES_LIST);
            this.fillPanel.LoadPreferences(P_CASE_ACTIVITY_FILL_PANEL);
            this.filterPanel.LoadPreferences(P_CASE_ACTIVITY_FILTER_PANEL);
            this.propertiesPanel.LoadPreferences(P_CASE_ACTIVITY_PROPERTIES_PANEL);
            this.rightFillPanel.LoadPreferences(P_CASE_ACTIVITY_RIGHTFILL_PANEL);
            this.bottomPanel.LoadPreferences(P_CASE_ACTIVITY_BOTTOM_PANEL);

            // Activities load only after the layout is restored, so the restored Date sort
            // direction decides the order of the items.
            LoadActivities();
        }

        #endregion Constructor & Destructor

        #region Event Handling

        /// <summary>
        ///		Task Grid mouse up handler.
        /// </summary>
        private void OnDigestMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Uses the current cursor position in this control's coordinates; at exactly (0,0) the
            // method returns without acting.
            System.Drawing.Point mousePoint = this.PointToClient(Cursor.Position);
            if (mousePoint == System.Drawing.Point.Empty)
                return;

            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo gridHit = gridView.CalcHitInfo(mousePoint);

            // A left click on a column header reacts only while no column drag is in progress, so
            // dropping a dragged column does not reload.
            if (e.Button == MouseButtons.Left && gridHit.InColumn && !gridView.IsDraggingState)
            {
                // Clicking the Date header reloads the activities. It flips the sort direction,
                // sorts the full set again and starts from page 1.
                if (gridHit.Column.FieldName == "Date")
                {
                    // Descending becomes Ascending; Ascending or no sort becomes Descending.
                    DevExpress.Data.ColumnSortOrder nextSortOrder = (gridHit.Column.SortOrder == DevExpress.Data.ColumnSortOrder.Descending) ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.Descending;
                    // Clearing first leaves the clicked column as the only sort entry, which
                    // LoadActivities reads at index 0.
                    gridView.ClearSorting();
                    gridHit.Column.SortOrder = nextSortOrder;
                    // Resets the pager's current page before the reload, which starts again from
                    // page 0 of the freshly sorted list.
                    pagingControl.CurrentPage = 1;
                    LoadActivities();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right click outside data rows shows no menu.
                if (!gridHit.InRow)
                    return;

                // Show context menu
                PopupMenu contextMenu = new PopupMenu();
                contextMenu.MenuCommands.AddRange(contextMenuCommands);
                // An empty command list shows nothing; otherwise the menu opens 5 pixels right of
                // and below the pointer.
                if (contextMenu.MenuCommands.Count != 0)
                    contextMenu.TrackPopup(this, PointToScreen(new Point(mousePoint.X + 5, mousePoint.Y + 5)));
            }
        }

        private void OnDigestMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = gridView.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
            // Keeps the hit only for a left press on a valid data row; any other press clears it.
            downHitInfo = (e.Button == MouseButtons.Left && hitInfo.InRow && hitInfo.RowHandle != DevExpress.XtraGrid.GridControl.InvalidRowHandle) ? hitInfo : null;
        }

        private void OnCustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            BindingList<ActivityInfoGridRow> bindingList = gridControl.DataSource as BindingList<ActivityInfoGridRow>;
            // ListSourceRowIndex already indexes the data source, so unlike SelectedActivities no
            // row handle conversion is needed here.
            ActivityInfoGridRow row = bindingList[e.ListSourceRowIndex];

            if (row != null)
            {
                e.Value = row.GetFieldValue(e.Column.FieldName);
            }
        }

        /// <summary>
        ///     Called when user toggles between pages
        /// </summary>
        private void OnPageChanged(object sender, int page)
        {
            // A page is fetched only the first time it is requested after a load. Its items come
            // from GetPageActivityItems, are resolved by ActivityManager and appended, so rows
            // from every page visited stay in the one binding list.
            if (loaded != null && !loaded.Contains(page))
            {
                loaded.Add(page);
                List<ActivityInfo> pageActivities = new List<ActivityInfo>();
                foreach (ActivityInfo info in ActivityManager.Instance.GetObjects(GetPageActivityItems(page)))
                {
                    pageActivities.Add(info);
                }
                AddActivities(pageActivities);
            }
        }

        /// <summary>
        /// Return launches the first selected activity, F5 reloads, and every other key is passed
        /// on with the selected document activities. Any exception is logged and not rethrown.
        /// </summary>
        private void OnDigestKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Default activity open event
                if (e.KeyCode == Keys.Return)
                {
                    // OnDigestLaunch returns when downHitInfo is null, so Return launches only
                    // after a left press on a data row.
                    OnDigestLaunch(sender, new EventArgs());
                }
                else if (e.KeyCode == Keys.F5)
                {
                    LoadActivities();
                }
                else
                {
                    List<IDocumentInfo> docInfos = new List<IDocumentInfo>();
                    foreach (ActivityInfo activity in this.SelectedActivities)
                    {
                        if (activity.Info is IDocumentInfo)
                        {
                            docInfos.Add(activity.Info as IDocumentInfo);
                        }
                    }

                    // Only activities whose Info is a document go into the list; an empty internal
                    // email list is passed alongside it.
                    ExplorerDocumentAction.Instance.DoDocumentKeyDown(e, docInfos, new List<InternalEmailInfo>(), DocumentMenuCommandsContext.ACTIVITY);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Shows the first selected activity's message, prefixed by its follow-up flag if it has
        /// one, and shows its source's display properties; an empty selection leaves both panes
        /// unchanged.
        /// </summary>
        private void OnDigestSelected(object sender, System.EventArgs e)
        {
            List<ActivityInfo> activities = this.SelectedActivities;

            if (activities.Count == 0)
            {
                return;
            }

            ActivityInfo activity = activities[0];

            if (activity != null)
            {
                StringBuilder message = new StringBuilder();
                IFollowUpInfo info = activity.Info as IFollowUpInfo;

                if (info != null)
                {
                    if(info.FollowUp != FollowUpType.None)
                    {
                        // With a flag and a note the prefix reads "[Flag: <type> - <note>]    ",
                        // and without a note it reads "[Flag: <type>]    ", followed by the source
                        // message.
                        message.Append("[Flag: ");
                        message.Append(info.FollowUp.ToString());
                        if(info.FollowUpNote != string.Empty)
                        {
                            message.Append(" - ");
                            message.Append(info.FollowUpNote);
                        }
                        message.Append("]    ");
                    }
                }

                message.Append(activity.Source.GetMessage(activity.Info));
                messageText.Text = message.ToString();

                propertiesListView.DisplayProperties = activity.Source.GetDisplayProperties(activity.Info);
            }
        }

        #endregion Event Handling

        #region Overridden Functions

        #endregion Overridden Functions

        #region Class Methods

        /// <summary>
        ///     Called to populate the control when it loads first and on a refresh.
        /// </summary>
        private void LoadActivities()
        {
            // Replaces the page tracking and the grid rows together, so every page is fetched
            // again after a reload.
            loaded = new List<int>();

            gridControl.DataSource = new BindingList<ActivityInfoGridRow>();
            // Fetches every activity item for the descriptor; only the current page is resolved
            // into full activities.
            values = ActivityManager.Instance.GetObjects(infoDes);

            if (this.gridView.SortInfo.Count > 0)
            {
                // Sorts the whole list by date in the direction of the first sort column, so
                // paging follows the order shown in the header.
                values = (this.gridView.SortInfo[0].SortOrder == DevExpress.Data.ColumnSortOrder.Ascending) ? values.OrderBy(x => x.Date).ToList() : values.OrderByDescending(x => x.Date).ToList();
            }

            // Gives the pager a new Id for each load.
            this.pagingControl.Id = Guid.NewGuid();
            // Rounds up: 120 items at 50 per page give 2 + 1 = 3 pages, 100 give 2, and none give
            // 0.
            this.pagingControl.TotalPages = values.Count / ACTIVITY_ITEMS_PER_PAGE + ((values.Count % ACTIVITY_ITEMS_PER_PAGE == 0) ? 0 : 1);
            // Page 0 is loaded directly through the page change handler, which also records it in
            // loaded.
            OnPageChanged(this, 0);
            if (this.gridView.RowCount > 0)
            {
                // Focuses the first visible row when the load produced any rows.
                this.gridView.FocusedRowHandle = this.gridView.GetVisibleRowHandle(0);
            }
        }

        /// <summary>
        ///     Updates the context menu when the selection changes.
        /// </summary>
        private void OnDigestSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // Rebuilds the context menu for the new selection; an empty selection keeps the
            // previous menu.
            List<ActivityInfo> activities = this.SelectedActivities;

            if (activities.Count == 0)
                return;

            contextMenuCommands = new List<CMSMenuCommand>();

            // Get print commands
            contextMenuCommands.Add(new PrintActivityMenuCommandContainer(Activities, activities, infoDes));

            // Get new menu commands
            CMSMenuCommand newCommand = new CMSMenuCommand("New");
            // The New submenu offers a command from each source whose filter checkbox is checked
            // and that returns a command for this descriptor.
            foreach (CheckBox checkBox in filterGroup.Controls)
            {
                if (checkBox.Checked)
                {
                    IActivitySource source = checkBox.Tag as IActivitySource;

                    if (source == null)
                        continue;

                    CMSMenuCommand command = source.GetNewMenuCommand(infoDes);

                    if (command == null)
                        continue;

                    newCommand.MenuCommands.Add(command);
                }
            }

            // The New submenu is added only when at least one source gave a command.
            if (newCommand.MenuCommands.Count != 0)
                contextMenuCommands.Add(newCommand);

            // Menu Commands
            if (activities.Count == 1)
            {
                // A single selection adds the source's own commands after a separator, then a
                // follow-up command for the logged-on user at the current time.
                ActivityInfo activity = activities[0];

                if (activity != null)
                {
                    ArrayList commands = activity.Source.GetMenuCommands(activity.Info, this.infoDes);

                    if (commands != null && commands.Count > 0)
                    {
                        contextMenuCommands.Add(new SeparatorMenuCommand());
                        // Every element of the returned ArrayList must be a CMSMenuCommand, or
                        // ToArray throws InvalidCastException.
                        contextMenuCommands.AddRange((CMSMenuCommand[])commands.ToArray(typeof(CMSMenuCommand)));
                    }

                    contextMenuCommands.Add(new SeparatorMenuCommand());
                    contextMenuCommands.Add(new FollowUpMenuCommand(activity.Info, activity.Source, Authentication.Instance.LoggedOnUser, DateTime.Now));
                }
            }
            else if (activities.Count > 1)
            {
                // For a multiple selection, the email options appear only when every selected
                // activity is a document and none is a document shortcut.
                List<InfoDocument> docs = new List<InfoDocument>();
                foreach (ActivityInfo activity in activities)
                {
                    if (activity.Info is IDocumentInfo && !(activity.Info is IDocumentShortcutInfo))
                    {
                        docs.Add(new InfoDocument(infoDes, activity.Info as IDocumentInfo));
                    }
                }
                if (docs.Count == activities.Count)
                {
                    contextMenuCommands.Add(new EmailOptionsMenuCommand(docs));
                }
            }
        }

        /// <summary>
        ///		Task Grid double click event, default activity open
        /// </summary>
        private void OnDigestLaunch(object sender, System.EventArgs e)
        {
            // Launches nothing unless the last mouse press was a left press on a data row.
            if (this.downHitInfo == null)
                return;

            List<ActivityInfo> activities = this.SelectedActivities;

            if (activities.Count == 0)
            {
                return;
            }

            // Only the first selected activity is launched, through its own source.
            activities[0].Source.OnLaunch(activities[0].Info, false);
        }

        /// <summary>
        ///     Called when a source filter is toggled; reloads the activities.
        /// </summary>
        private void OnFilterChanged(object sender, System.EventArgs e)
        {
            CheckBox box = sender as CheckBox;

            if (box == null)
                return;

            // The checkbox Tag holds the source it was built for in the Info setter.
            IActivitySource source = box.Tag as IActivitySource;

            if (source == null)
                return;

            Cursor.Current = Cursors.WaitCursor;
            // Stores the new visibility on the source itself before the full list is reloaded.
            source.IsVisible = box.Checked;

            // Either way the activities reload from scratch, which resets paging to the first
            // page.
            if (!box.Checked)
            {
                LoadActivities();
            }
            else
            {
                LoadActivities();
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Compares by ID against the loaded rows only, so an activity on a page not yet visited
        /// returns false.
        /// </summary>
        public virtual bool ContainsActivity(ActivityInfo activity)
        {
            if (!(gridControl.DataSource is BindingList<ActivityInfoGridRow>))
                return false;

            foreach (ActivityInfoGridRow grow in gridControl.DataSource as BindingList<ActivityInfoGridRow>)
            {
                ActivityInfo info = grow.GetInfo();

                if (info.ID == activity.ID)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Appends rows at the end, with no duplicate check and no sorting; values, loaded and the
        /// page count are left as they are. It creates a binding list when the grid has none.
        /// </summary>
        public virtual void AddActivities(List<ActivityInfo> activities)
        {
            BindingList<ActivityInfoGridRow> bindingList = gridControl.DataSource as BindingList<ActivityInfoGridRow>;

            if (bindingList == null)
            {
                bindingList = new BindingList<ActivityInfoGridRow>();
                gridControl.DataSource = bindingList;
            }
            List<Image> images = new List<Image>();

            foreach (ActivityInfo info in activities)
            {
                bindingList.Add(new ActivityInfoGridRow(info));
            }

            gridControl.RefreshDataSource();
        }

        /// <summary>
        /// Swaps in the new info for every loaded row with a matching ID, then refreshes so the
        /// unbound columns read the new values; IDs not in the grid are ignored.
        /// </summary>
        public virtual void UpdateActivities(List<ActivityInfo> activities)
        {
            if (!(gridControl.DataSource is BindingList<ActivityInfoGridRow>))
                return;

            foreach (ActivityInfo activity in activities)
            {
                foreach (ActivityInfoGridRow grow in gridControl.DataSource as BindingList<ActivityInfoGridRow>)
                {
                    ActivityInfo existingInfo = grow.GetInfo();

                    if (existingInfo.ID == activity.ID)
                    {
                        grow.SetInfo(activity);
                    }
                }
            }

            gridControl.RefreshDataSource();
        }

        /// <summary>
        /// Rows are collected first and removed afterwards, because removing from the BindingList
        /// while enumerating it would throw.
        /// </summary>
        public virtual void RemoveActivities(List<ActivityInfo> activities)
        {
            List<ActivityInfoGridRow> toRemove = new List<ActivityInfoGridRow>();

            if (!(gridControl.DataSource is BindingList<ActivityInfoGridRow>))
                return;

            foreach (ActivityInfoGridRow grow in gridControl.DataSource as BindingList<ActivityInfoGridRow>)
            {
                foreach (ActivityInfo activity in activities)
                {
                    if (grow.GetInfo().ID == activity.ID)
                    {
                        toRemove.Add(grow);
                        // Stops at the first match, so each row is queued once even if the input
                        // repeats an ID.
                        break;
                    }
                }
            }

            foreach (ActivityInfoGridRow grow in toRemove)
            {
                (gridControl.DataSource as BindingList<ActivityInfoGridRow>).Remove(grow);
            }

            gridControl.RefreshDataSource();
        }

        /// <summary>
        ///     Returns the activity items that belong on the given page.
        /// </summary>
        private List<ActivityItem> GetPageActivityItems(int page)
        {
            // Takes the slice from page × size up to (page + 1) × size, clipped to values.Count:
            // at 50 per page with 120 items, page 2 yields items 100 to 119, and a page past the
            // end yields an empty list.
            List<ActivityItem> pageItems = new List<ActivityItem>();
            for (int i = page * ACTIVITY_ITEMS_PER_PAGE; i < (page + 1) * ACTIVITY_ITEMS_PER_PAGE && i < values.Count; i++)
            {
                pageItems.Add(values[i]);
            }
            return pageItems;
        }

        /// <summary>
        ///     Unregisters from the notification sources.
        /// </summary>
        private void UnregisterEvents()
        {
            // Returns when no cookies were registered; otherwise each registered cookie is
            // unregistered in turn.
            if (_cookies == null)
                return;

            foreach (int cookie in _cookies)
            {
                BusinessAdapter.Instance.Notification.Unregister(cookie);
            }
        }

        #endregion Class Methods

        #region Designer Code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivityExplorerControl));
            this.fillPanel = new CMSPreferencePanel();
            this.summaryPanel = new CMSPreferencePanel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.bottomPanel = new CMSPreferencePanel();
            this.rightFillPanel = new CMSPreferencePanel();
            this.messageGroup = new PreferenceGroupControl();
            this.messageText = new TextBox();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.propertiesPanel = new CMSPreferencePanel();
            this.splitter3 = new Splitter();
            this.filterPanel = new CMSPreferencePanel();
            this.filterGroup = new PreferenceGroupControl();
            this.DescriptionHeader = new System.Windows.Forms.ColumnHeader();
            this.typeHeader = new System.Windows.Forms.ColumnHeader();
            this.dateHeader = new System.Windows.Forms.ColumnHeader();
            this.alertHeader = new System.Windows.Forms.ColumnHeader();
            this.fillPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.rightFillPanel.SuspendLayout();
            this.messageGroup.SuspendLayout();
            this.filterPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(this.summaryPanel);
            this.fillPanel.Controls.Add(this.splitter1);
            this.fillPanel.Controls.Add(this.bottomPanel);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(759, 561);
            this.fillPanel.TabIndex = 2;
            // 
            // summaryPanel
            // 
            this.summaryPanel.Dock = DockStyle.Fill;
            this.summaryPanel.Location = new System.Drawing.Point(0, 0);
            this.summaryPanel.Name = "summaryPanel";
            this.summaryPanel.Size = new System.Drawing.Size(759, 428);
            this.summaryPanel.TabIndex = 2;
            // 
            // splitter1
            // 
            this.splitter1.Dock = DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 428);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(759, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.rightFillPanel);
            this.bottomPanel.Dock = DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 431);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(759, 130);
            this.bottomPanel.TabIndex = 0;
            // 
            // rightFillPanel
            // 
            this.rightFillPanel.Controls.Add(this.messageGroup);
            this.rightFillPanel.Controls.Add(this.splitter2);
            this.rightFillPanel.Controls.Add(this.propertiesPanel);
            this.rightFillPanel.Controls.Add(this.splitter3);
            this.rightFillPanel.Controls.Add(this.filterPanel);
            this.rightFillPanel.Dock = DockStyle.Fill;
            this.rightFillPanel.Location = new System.Drawing.Point(0, 0);
            this.rightFillPanel.Name = "rightFillPanel";
            this.rightFillPanel.Size = new System.Drawing.Size(759, 130);
            this.rightFillPanel.TabIndex = 2;
            // 
            // messageGroup
            // 
            this.messageGroup.Controls.Add(this.messageText);
            this.messageGroup.Dock = DockStyle.Fill;
            this.messageGroup.Location = new System.Drawing.Point(348, 0);
            this.messageGroup.Name = "messageGroup";
            this.messageGroup.Size = new System.Drawing.Size(411, 130);
            this.messageGroup.TabIndex = 5;
            this.messageGroup.TabStop = false;
            this.messageGroup.Text = "Message";
            // 
            // messageText
            // 
            this.messageText.BackColor = System.Drawing.SystemColors.Window;
            this.messageText.Dock = DockStyle.Fill;
            this.messageText.Location = new System.Drawing.Point(3, 16);
            this.messageText.Multiline = true;
            this.messageText.Name = "messageText";
            this.messageText.ReadOnly = true;
            this.messageText.Size = new System.Drawing.Size(405, 111);
            this.messageText.TabIndex = 0;
            // 
            // splitter2
            // 
            this.splitter2.Location = new System.Drawing.Point(345, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 130);
            this.splitter2.TabIndex = 3;
            this.splitter2.TabStop = false;
            // 
            // propertiesPanel
            // 
            this.propertiesPanel.Dock = DockStyle.Left;
            this.propertiesPanel.Location = new System.Drawing.Point(105, 0);
            this.propertiesPanel.Name = "propertiesPanel";
            this.propertiesPanel.Size = new System.Drawing.Size(240, 130);
            this.propertiesPanel.TabIndex = 2;
            // 
            // splitter3
            // 
            this.splitter3.Location = new System.Drawing.Point(102, 0);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(3, 130);
            this.splitter3.TabIndex = 1;
            this.splitter3.TabStop = false;
            // 
            // filterPanel
            // 
            this.filterPanel.Controls.Add(this.filterGroup);
            this.filterPanel.Dock = DockStyle.Left;
            this.filterPanel.Location = new System.Drawing.Point(0, 0);
            this.filterPanel.Name = "filterPanel";
            this.filterPanel.Size = new System.Drawing.Size(150, 130);
            this.filterPanel.TabIndex = 0;
            // 
            // filterGroup
            // 
            this.filterGroup.Dock = DockStyle.Fill;
            this.filterGroup.Location = new System.Drawing.Point(0, 0);
            this.filterGroup.Name = "filterGroup";
            this.filterGroup.Size = new System.Drawing.Size(150, 130);
            this.filterGroup.TabIndex = 4;
            this.filterGroup.TabStop = false;
            this.filterGroup.Text = "View";
            // 
            // DescriptionHeader
            // 
            this.DescriptionHeader.Text = "Description";
            this.DescriptionHeader.Width = 484;
            this.DescriptionHeader.Name = "description";
            // 
            // typeHeader
            // 
            this.typeHeader.Text = "Category";
            this.typeHeader.Width = 96;
            this.typeHeader.Name = "category";
            // 
            // dateHeader
            // 
            this.dateHeader.Text = "Date";
            this.dateHeader.Width = 94;
            this.dateHeader.Name = "date";
            // 
            // alertHeader
            // 
            this.alertHeader.Text = "Alerts";
            this.alertHeader.Width = 81;
            this.alertHeader.Name = "alert";
            // 
            // ActivityExplorerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(759, 561);
            this.Controls.Add(this.fillPanel);
            this.Name = "Activity";
            this.Text = "Activity Form";
            this.fillPanel.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.rightFillPanel.ResumeLayout(false);
            this.messageGroup.ResumeLayout(false);
            this.messageGroup.PerformLayout();
            this.filterPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Designer Code

        #region Support Classes 

        /// <summary>
        /// Wraps an ActivityInfo so UpdateActivities can swap the info in place without replacing
        /// the row in the binding list.
        /// </summary>
        public class ActivityInfoGridRow
        {
            private ActivityInfo info = null;

            public ActivityInfoGridRow(ActivityInfo info)
            {
                this.info = info;
            }

            public ActivityInfo GetInfo()
            {
                return info;
            }
            public void SetInfo(ActivityInfo info)
            {
                this.info = info;
            }

            /// <summary>
            /// Maps a column field name to its display value with a case-sensitive switch; unknown
            /// names give an empty string.
            /// </summary>
            public object GetFieldValue(string fieldName)
            {
                switch (fieldName)
                {
                    case "Description":
                        return info.Description;
                    case "Category":
                        return info.Source.Name ?? String.Empty;
                    case "Matter":
                        if (info.SourceInfo is ICaseInfoDescriptor)
                        {
                            // Joins reference, dash and name with spaces: reference "R1" and name
                            // "N" give "R1 - N", and an empty reference gives two spaces before
                            // the name.
                            return ((info.SourceInfo as ICaseInfoDescriptor)?.Reference) + " " + (String.IsNullOrEmpty((info.SourceInfo as ICaseInfoDescriptor)?.Reference) ? string.Empty : "-") + " " + (info.SourceInfo as ICaseInfoDescriptor)?.Name;
                        }
                        else
                            return String.Empty;
                    case "Message":
                        IFollowUpInfo message = info.Info as IFollowUpInfo;
                        if (message == null)
                            return String.Empty;

                        return message.FollowUpNote;
                    case "Date":
                        // Dates on or before the day of DateTimeUtil.MIN_VALUE give null, which
                        // leaves the cell blank; others are converted to local time.
                        if (info.Timestamp.Date <= DateTimeUtil.MIN_VALUE.Date)
                            return null;
                        return DateTimeUtil.ToLocalDt(info.Timestamp);
                    case "Follow Up":
                        IFollowUpInfo docInfo = info.Info as IFollowUpInfo;
                        if (docInfo == null)
                            return String.Empty;

                        Color bgColor = Color.White;
                        Color fgColor = Color.Black;
                        string detail = string.Empty;

                        // Returns the follow-up detail text from GetDetails; the colours it
                        // returns are used by OnRowCellStyle instead.
                        FollowUpDisplayManager.Instance.GetDetails(docInfo, ref detail, ref bgColor, ref fgColor);
                        return detail;
                    case "User":
                        IUserInfo user = CMS.Ui.User.UserSessionProxy.Instance.GetUserByID(info.OwnerId);
                        // Shows an empty string when the owner is not found or has the invalid ID.
                        return (user == null || user.ID == InfoBase.INVALID_ID) ? String.Empty : user.FriendlyName;
                    default:
                        return String.Empty;
                }
            }

            public override string ToString()
            {
                // Returns the description, or an empty string when no info is set.
                return (info == null) ? String.Empty : info.Description;
            }
        }

        #endregion Support Clases
    }
}
