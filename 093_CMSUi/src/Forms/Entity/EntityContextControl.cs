/*
 * Shows entity search results and a separate selection list on two tabs of DevExpress grids. Each
 * results row can expand into a child level of related entities, which is fetched on demand from
 * the entity session and cached per entity ID. Grid events update the shared focusedRow and
 * masterFocusdRow fields, which back SelectedEntity and the related properties, and are passed on
 * through the public events. Setting either data source clears the child caches. Context menus are
 * rebuilt on each popup, and the report methods turn rows and their involvements into print, PDF
 * or XLS output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Printing;

using CMS.Business;
using CMS.Business.Archive.Util;
using CMS.Business.Brief;
using CMS.Business.Booklet;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Configuration;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Domain;

using CMS.Business.Doc;
using CMS.Business.Reports;
using CMS.Business.Util;

using CMS.Ui.MenuCommands;
using CMS.Ui.Preference;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using CMS.Ui.User;

using DevExpress.XtraTab;

namespace CMS.Ui.Forms.Entity
{
    /// <summary>
    /// A UserControl that owns both grids and raises entity-level events to its host, so callers
    /// work with entities rather than grid row handles.
    /// </summary>
    public class EntityContextControl : UserControl
    {
        #region Declaration Section

        /// <summary>
        /// Main view of resultsControl. Its "Parties" detail level uses subResultsGridView as the
        /// template for child rows, and most selection and focus state is driven from events raised
        /// by this view.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView resultsGridView;
        /// <summary>
        /// Template view for the "Parties" level in both grid controls. Rows clicked here update
        /// focusedRow but never masterFocusdRow.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView subResultsGridView;

        /// <summary>
        /// Holds the search page first and the selection page second. TabCtrl_SelectedPageChanged
        /// tells the pages apart by their Text, not by object identity.
        /// </summary>
        private XtraTabControl tabCtrl;
        /// <summary>
        /// Starts hidden with the text "Selection (0)". The SelectedDataSource setter rewrites the
        /// count in this text but does not make the page visible.
        /// </summary>
        protected XtraTabPage selectedTabPage;
        protected XtraTabPage searchTabPage;

        protected BindingSource selectionBindingSource;

        /// <summary>
        /// Main view of selectedClientGridControl. It shares most handlers with resultsGridView, so
        /// several handlers check the sender to tell the grids apart.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView selectedClientGridView;
        #endregion

        #region Internal Type Declarations

        /// <summary>
        /// The order matters: InitializeComponent creates the grids and views, and
        /// CustomInitializeComponent then attaches menus, handlers and model-driven columns to
        /// those instances.
        /// </summary>
        public EntityContextControl()
        {
            // Must run first, because every field that CustomInitializeComponent touches is
            // created here.
            InitializeComponent();
            // Adds one column per summary attribute of the entity model, so the columns depend on
            // the model cache being available when the control is constructed.
            CustomInitializeComponent();
        }

        #endregion

        #region Data members

        /// <summary>
        /// Used as the report heading text when no per-group search text is passed to
        /// GetResultsReport. SaveResults overwrites it with the joined search strings of all
        /// reports.
        /// </summary>
        private string searchText = string.Empty;

        /// <summary>
        /// Returns the live list of selected row handles in the order they were first selected, as
        /// maintained by UpdateOrderedRowSelection.
        /// </summary>
        public List<int> OrderedRowsSelection { get { return orderedRowsSelection; } }

        /// <summary>
        /// Read by GetResultsReport for the heading. Double quotes are stripped there, so a search
        /// of "acme" is reported as 3 Results for "acme".
        /// </summary>
        public string SearchText { get { return searchText; } set { searchText = value; } }

        /// <summary>
        /// When false, every master row reports no relation and is treated as empty, so no child
        /// level can be expanded.
        /// </summary>
        public bool ShowParties { get { return showParties; } set { showParties = value; } }

        public List<IDataDrivenEntityInfoDescriptor> MatterSearch { get { return matterSearch; } set { matterSearch = value; } }

        /// <summary> Indicates whether this is the result of a search (TRUE) or all the Entities (FALSE) </summary>
        public bool SearchActive { get { return searchActive; } set { searchActive = value; } }

        /// <summary>
        /// Must be set before the user switches tabs, because TabCtrl_SelectedPageChanged
        /// dereferences it without a null check.
        /// </summary>
        public EntitySearchControl SearchControl { get { return searchControl; } set { searchControl = value; } }

        /// <summary>
        /// Set to true by both data source setters, never back to false here. It gates the Print
        /// and Clear entries in the context menu.
        /// </summary>
        bool searchActive = false;
        bool showParties = true;
        List<IDataDrivenEntityInfoDescriptor> matterSearch = new List<IDataDrivenEntityInfoDescriptor>();

        // Master row cache
        IEntityGridRow masterFocusdRow = null;
        /// <summary>
        /// The row last focused in any view, child rows included. It backs SelectedEntity and
        /// double-click handling. masterFocusdRow changes only for rows of resultsGridView, so
        /// after clicking a child row the two differ.
        /// </summary>
        IEntityGridRow focusedRow = null;
        /// <summary>
        /// Child counts keyed by entity ID. Both data source setters replace this with a new
        /// dictionary, so counts live only as long as one result set.
        /// </summary>
        Dictionary<int, int> resolvedRelationCounts = new Dictionary<int, int>();
        /// <summary>
        /// Child rows keyed by parent entity ID. A missing key means the children have not been
        /// fetched yet. An empty list means they were fetched and there are none, which stops
        /// repeated session calls for childless rows.
        /// </summary>
        Dictionary<int, BindingList<IEntityGridRow>> masterRowChildListCache = new Dictionary<int, BindingList<IEntityGridRow>>();

        /// <summary>
        /// Captions of the date-formatted columns, filled in CustomInitializeComponent. Group
        /// comparison and group-row text look names up here to choose the date-period handling.
        /// </summary>
        List<String> customDrawDateColumns = new List<String>();
        List<String> customDrawRoleColumns = new List<String>();

        /// <summary>
        /// Set through SearchControl. Only its paging control is used in this class.
        /// </summary>
        private EntitySearchControl searchControl = null;

        public List<String> Filters { get; set; }

        /// <summary>
        /// Caption of the column results are ordered on. It is compared case-insensitively with
        /// clicked column captions, starts as the NAME role constant, and is reset from the
        /// restored sort in LoadLayout.
        /// </summary>
        private string orderOn = KnownEntityAttributeRoles.NAME;
        /// <summary>
        /// Direction passed with orderOn in ResultOrderChanged. Clicking the same header again
        /// flips it.
        /// </summary>
        private bool orderAscending = true;

        // Returns the values of the task Recipients who are opted for managed visibility in taskcenter
        private List<CMS.Business.User.IUserInfo> taskRecipients = new List<CMS.Business.User.IUserInfo>();

        /// <summary>
        /// Row handles of resultsGridView in first-selected order. Handles that are no longer
        /// selected are removed on each selection change.
        /// </summary>
        private List<int> orderedRowsSelection = new List<int>();

        /// <summary>
        /// Search strings that returned nothing. SaveResults produces one empty report per entry,
        /// placed after the reports for grouped selection rows.
        /// </summary>
        public List<string> emptySearches = new List<string>();

        /// <summary>
        /// Filled by CheckInvolvmentsPermissions in the hide-and-alert mask modes and returned by
        /// SaveResults. Recipients are deduplicated by user ID when they are added.
        /// </summary>
        public List<CMS.Business.User.IUserInfo> TaskRecipients
        {
            get
            {
                return taskRecipients;
            }
            set
            {
                taskRecipients = value;
            }
        }

        #endregion

        #region Properties

        /// <summary>Property corresponding to the the focused Entity in the search results.
        /// Even if the MasterRow is active this should always give you the focused Entity.
        /// Returns (a copy of) the IDataDrivenEntityInfoDescriptor corresponding to the 
        /// entity or null if there is nothing selected
        /// </summary>
        public IDataDrivenEntityInfoDescriptor SelectedEntity
        {
            // Unwraps LocalDataDrivenEntityInfoDescriptor to its inner Descriptor, so callers
            // receive the underlying descriptor rather than the local wrapper.
            get
            {
                if (this.focusedRow == null)
                {
                    return null;
                }

                LocalDataDrivenEntityInfoDescriptor localEntity = this.focusedRow.Entity as LocalDataDrivenEntityInfoDescriptor;
                return localEntity != null ? localEntity.Descriptor : this.focusedRow.Entity;
            }
            // value must not be null, because value.ID is read in every path. The entity is stored
            // on the focused row, or else on the focused row of either view with the same ID. Its
            // cached children are then dropped, so the next expand fetches them again, unless
            // value is a local descriptor that carries its own children, which are seeded into the
            // cache.
            set
            {
                if (this.focusedRow != null)
                {
                    // A local wrapper is unwrapped before storing, matching what the getter
                    // returns. This keeps the stored entity's type the same whichever way it was
                    // set.
                    LocalDataDrivenEntityInfoDescriptor localValue = value as LocalDataDrivenEntityInfoDescriptor;
                    focusedRow.Entity = localValue != null ? localValue.Descriptor : value;
                }
                else
                {
                    // Only the focused row of each view is compared. A matching entity on any
                    // other row is left unchanged.
                    List<GridView> views = new List<GridView>(new GridView[] { this.resultsGridView, this.subResultsGridView });
                    foreach (GridView gridview in views)
                    {
                        IEntityGridRow row = this.GetEntityGridRow(gridview, gridview.FocusedRowHandle);
                        if (row != null && row.Entity.ID == value.ID)
                        {
                            row.Entity = value;
                            break;
                        }
                    }
                }

                // Both removals are needed together: with the cache entry gone,
                // OnMasterRowGetChildList and GetChildrenCount fetch the children from the session
                // again.
                this.masterRowChildListCache.Remove(value.ID);
                this.resolvedRelationCounts.Remove(value.ID);

                LocalDataDrivenEntityInfoDescriptor tempvalue = value as LocalDataDrivenEntityInfoDescriptor;
                // A local descriptor with at least one child supplies its own list. For example,
                // three children make the cache hold that list and set the count to 3.
                if (tempvalue != null && tempvalue.Children.Count > 0)
                {
                    this.masterRowChildListCache[value.ID] = tempvalue.Children;
                    this.resolvedRelationCounts[value.ID] = tempvalue.Children.Count;

                    IEntityGridRow row = this.GetEntityGridRow(this.resultsGridView, this.resultsGridView.FocusedRowHandle);
                    // Re-expanding is done only when the focused results row is this entity and is
                    // currently expanded. Collapsed rows pick up the new cache entry the next time
                    // they expand.
                    if (row != null && row.Entity.ID == value.ID && this.resultsGridView.GetMasterRowExpanded(this.resultsGridView.FocusedRowHandle))
                    {
                        // Hack work around to refresh child lists on expanded rows
                        this.resultsGridView.CollapseMasterRow(this.resultsGridView.FocusedRowHandle);
                        // Collapsing and then expanding makes the grid raise MasterRowGetChildList
                        // again, which now returns the list just cached.
                        this.resultsGridView.ExpandMasterRow(this.resultsGridView.FocusedRowHandle);
                    }
                }

                // Repaints the control so cell values from the replaced entity are shown.
                this.Refresh();
            }
        }

        /// <summary>Property corresponding to the the focused MasterEntity in the search results.
        /// </summary>
        public IDataDrivenEntityInfoDescriptor SelectedMasterEntity
        {
            // Unlike SelectedEntity, this returns the stored entity without unwrapping a local
            // descriptor.
            get { return masterFocusdRow == null ? null : masterFocusdRow.Entity; }
        }

        public IDataDrivenInfo SelectedEntityInfo
        {
            // Each read runs a FindByPrimaryKey call through the session, so callers that need the
            // result more than once should keep it.
            get
            {
                if (this.SelectedEntity == null)
                {
                    return null;
                }
                else
                {
                    // Looks the entity up by its model ID and entity ID, so the result reflects
                    // the session's data rather than the row's descriptor.
                    return EntityUtil.Instance.Session.FindByPrimaryKey(this.SelectedEntity.ModelId, this.SelectedEntity.ID);
                }
            }
        }

        public IDataDrivenInfo SelectedMasterEntityInfo
        {
            get
            {
                if (this.SelectedMasterEntity == null)
                {
                    return null;
                }
                else
                {
                    // Same lookup as SelectedEntityInfo, but for the master row. It differs from
                    // SelectedEntityInfo after a child row has been clicked.
                    return EntityUtil.Instance.Session.FindByPrimaryKey(this.SelectedMasterEntity.ModelId, this.SelectedMasterEntity.ID);
                }
            }
        }

        /// <summary>
        /// Finds the row's index in a fresh copy of the bound list and converts that list index to
        /// a row handle, so sorting and grouping in the view are taken into account.
        /// </summary>
        public IEntityGridRow FocusedRow { set { this.resultsGridView.FocusedRowHandle = this.resultsGridView.GetRowHandle(DataSource.IndexOf(value)); } }

        public int FocusedRowHandle { get { return this.resultsGridView.FocusedRowHandle; } set { this.resultsGridView.FocusedRowHandle = value; } }

        public string SortAttribute
        {
            get
            {
                // Returns an empty string when nothing is sorted. Otherwise only the first sorted
                // column's field name is reported.
                if (this.resultsGridView.SortedColumns.Count == 0)
                {
                    return string.Empty;
                }

                return this.resultsGridView.SortedColumns[0].FieldName;
            }
        }

        /// <summary>
        /// Exposes resultsGridView to callers such as menu commands and report code.
        /// </summary>
        public GridView View { get { return resultsGridView; } }

        public GridView SelectedItemsView { get { return this.selectedClientGridView; } }

        public XtraTabPage SelectionTabPage { get { return this.selectedTabPage; } }

        public XtraTabControl ResultTabControl { get { return tabCtrl; } }

        /// <summary>Property corresponding to the entities listed in the results area.
        /// Returns (a copy of) a List of IDataDrivenEntityInfoDescriptor(s) corresponding to the 
        /// entities currently listed in the results area.
        /// </summary>
        public List<IEntityGridRow> DataSource
        {
            // Unbinding first, then replacing both caches, means no cached child list or count
            // from an earlier result set survives, including entries written just before this
            // setter runs. Focus moves to the first row in view order, or to null for an empty
            // list.
            set
            {
                // Clears the binding before the caches are replaced, so the grid does not ask for
                // child data while the caches are being swapped.
                this.resultsControl.DataSource = null;

                this.searchActive = true;
                // New dictionaries are created rather than cleared, so lists already handed to the
                // grid as child lists are not emptied under it.
                this.resolvedRelationCounts = new Dictionary<int, int>();
                this.masterRowChildListCache = new Dictionary<int, BindingList<IEntityGridRow>>();

                // The grid is bound to a BindingList built over value, so GetEntityGridRow and the
                // getter can cast the data source back to BindingList.
                this.resultsControl.DataSource = new BindingList<IEntityGridRow>(value);

                // Row handle 0 is the first row as displayed, so with sorting applied this may not
                // be value[0].
                this.focusedRow = this.masterFocusdRow = value.Count == 0 ? null :
                    this.resultsGridView.GetRow(resultsGridView.GetRowHandle(0)) as IEntityGridRow;
            }
            get
            {
                // Returns a new List each time, so adding to it does not change the grid until the
                // list is assigned back, as Add does. An unbound grid gives an empty list.
                return new List<IEntityGridRow>(this.resultsControl.DataSource != null ?
                    this.resultsControl.DataSource as BindingList<IEntityGridRow> : new BindingList<IEntityGridRow>());
            }
        }

        public List<IEntityGridRow> SelectedDataSource
        {
            set
            {
                // Same reset as DataSource, applied to the selection grid. Because the caches are
                // shared, setting the selection also discards child caches built for the results
                // grid.
                this.selectedClientGridControl.DataSource = null;

                this.searchActive = true;
                this.resolvedRelationCounts = new Dictionary<int, int>();
                this.masterRowChildListCache = new Dictionary<int, BindingList<IEntityGridRow>>();

                this.selectedClientGridControl.DataSource = new BindingList<IEntityGridRow>(value);

                // Shows the row count on the tab, for example three rows give "Selection (3)".
                // TabCtrl_SelectedPageChanged relies on the word "Selection" staying in this text.
                this.selectedTabPage.Text = "Selection (" + value.Count + ")";
                // Focus moves to the first selection row, so SelectedEntity now reports a
                // selection row even if a results row was focused before.
                this.focusedRow = this.masterFocusdRow = value.Count == 0 ? null :
                    this.selectedClientGridView.GetRow(selectedClientGridView.GetRowHandle(0)) as IEntityGridRow;
            }
            get
            {
                return new List<IEntityGridRow>(this.selectedClientGridControl.DataSource != null ?
                    this.selectedClientGridControl.DataSource as BindingList<IEntityGridRow> : new BindingList<IEntityGridRow>());
            }
        }

        public bool IsMultiSelect
        {
            set
            {
                // Affects only resultsGridView. OnSelectionChanged and OnFocusedRowChanged check
                // this flag to decide which of them updates the focused entity.
                this.resultsGridView.OptionsSelection.MultiSelect = value;
            }
        }

        #endregion
        #region Public Events

        /// <summary>
        /// The attribute targets the compiler-generated delegate field, so handlers are excluded if
        /// the control is ever serialised.
        /// </summary>
        [field: NonSerialized]
        public event EntityEventHandler EntityClicked;
        [field: NonSerialized]
        public event EntityEventHandler EntityDoubleClicked;
        [field: NonSerialized]
        public event EntityKeyDownEventHandler SelectedEntityKeyDown;
        /// <summary>
        /// Raised with the column caption and direction after a header click and after LoadLayout
        /// restores a sort.
        /// </summary>
        [field: NonSerialized]
        public event ResultOrderEventHandler ResultOrderChanged;

        #endregion

        #region Non-Public / Non-Event Methods

        #region Custom Initialisation

        private IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Standard designer dispose pattern: owned components are disposed only on an explicit
            // dispose, never from a finaliser.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Grid on the search page. Its main view is resultsGridView, with subResultsGridView as
        /// the "Parties" level.
        /// </summary>
        DevExpress.XtraGrid.GridControl resultsControl = null;
        /// <summary>
        /// Grid on the selection page. Its main view is selectedClientGridView, which also uses
        /// subResultsGridView for its "Parties" level.
        /// </summary>
        DevExpress.XtraGrid.GridControl selectedClientGridControl = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            selectedClientGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            selectedClientGridControl = new DevExpress.XtraGrid.GridControl();
            selectedTabPage = new XtraTabPage();
            searchTabPage = new XtraTabPage();
            tabCtrl = new XtraTabControl();
            tabCtrl.TabPages.AddRange(new XtraTabPage[] { searchTabPage, selectedTabPage });
            this.Controls.Add(tabCtrl);
            tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultsControl = new DevExpress.XtraGrid.GridControl();
            this.resultsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.subResultsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.resultsControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subResultsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedClientGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedClientGridView)).BeginInit();
            this.tabCtrl.SuspendLayout();
            this.SuspendLayout();
            this.tabCtrl.Location = new System.Drawing.Point(0, 5);
            this.tabCtrl.Margin = new System.Windows.Forms.Padding(5);
            this.tabCtrl.SelectedTabPage = this.searchTabPage;
            this.tabCtrl.Size = new System.Drawing.Size(880, 480);
            this.tabCtrl.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
            this.tabCtrl.TabStop = true;
            this.tabCtrl.SelectedPageChanged += new TabPageChangedEventHandler(TabCtrl_SelectedPageChanged);
            // 
            // searchTabPage
            // 
            this.searchTabPage.Controls.Add(this.resultsControl);
            this.searchTabPage.Name = "searchTabPage";
            this.searchTabPage.Size = new System.Drawing.Size(715, 329);
            this.searchTabPage.Text = "Search Results";
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.Controls.Add(this.selectedClientGridControl);
            this.searchTabPage.Name = "selectedTabPage";
            this.selectedTabPage.Size = new System.Drawing.Size(715, 329);
            this.selectedTabPage.Text = "Selection (0)";
            this.selectedTabPage.PageVisible = false;

            GridLevelNode resultsLevelNode0 = new GridLevelNode();
            resultsLevelNode0.LevelTemplate = this.subResultsGridView;
            resultsLevelNode0.RelationName = "Parties";
            this.resultsControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            resultsLevelNode0});
            this.resultsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultsControl.Location = new System.Drawing.Point(0, 0);
            this.resultsControl.MainView = this.resultsGridView;
            this.resultsControl.Name = "resultsControl";
            this.resultsControl.Size = new System.Drawing.Size(575, 377);
            this.resultsControl.TabIndex = 0;
            this.resultsControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.resultsGridView,
            this.subResultsGridView});
            // 
            // resultsGridView
            // 
            this.resultsGridView.GridControl = this.resultsControl;
            this.resultsGridView.Name = "resultsGridView";
            this.resultsGridView.OptionsDetail.EnableDetailToolTip = false;
            this.resultsGridView.OptionsSelection.EnableAppearanceHideSelection = false;
            this.resultsGridView.OptionsSelection.EnableAppearanceFocusedRow = true;
            this.resultsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;

            this.resultsGridView.DoubleClick += new EventHandler(this.OnRowDoubleClicked);
            this.resultsGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.resultsGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.OnFocusedRowChanged);
            this.resultsGridView.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.OnRowClicked);
            this.resultsGridView.KeyUp += new KeyEventHandler(this.OnRowKeyUp);
            this.resultsGridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.OnCustomUnboundColumnData);
            this.resultsGridView.MasterRowEmpty += new DevExpress.XtraGrid.Views.Grid.MasterRowEmptyEventHandler(this.OnMasterRowEmpty);
            this.resultsGridView.MasterRowGetChildList += new DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventHandler(this.OnMasterRowGetChildList);
            this.resultsGridView.MasterRowGetRelationCount += new MasterRowGetRelationCountEventHandler(this.OnMasterRowGetRelationCount);
            this.resultsGridView.MasterRowGetRelationName += new MasterRowGetRelationNameEventHandler(this.OnMasterRowGetRelationName);
            this.resultsGridView.MasterRowGetRelationDisplayCaption += new MasterRowGetRelationNameEventHandler(this.OnMasterRowGetRelationDisplayCaption);
            this.resultsGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.OnCustomDrawCell);
            // 
            // subResultsGridView
            // 
            this.subResultsGridView.GridControl = this.resultsControl;
            this.subResultsGridView.Name = "subResultsGridView";
            this.subResultsGridView.OptionsView.ShowGroupPanel = false;
            this.subResultsGridView.OptionsSelection.EnableAppearanceHideSelection = false;
            this.subResultsGridView.OptionsSelection.EnableAppearanceFocusedRow = true;
            this.subResultsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;

            this.subResultsGridView.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.OnRowClicked);
            this.subResultsGridView.KeyUp += new KeyEventHandler(this.OnRowKeyUp);
            this.subResultsGridView.DoubleClick += new EventHandler(this.OnRowDoubleClicked);
            this.subResultsGridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.OnCustomUnboundColumnData);

            // selectedClientGridControl
            // 
            GridLevelNode selectedLevelNode0 = new GridLevelNode();
            selectedLevelNode0.LevelTemplate = this.subResultsGridView;
            selectedLevelNode0.RelationName = "Parties";
            this.selectedClientGridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            selectedLevelNode0});
            this.selectedClientGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectedClientGridControl.Location = new System.Drawing.Point(0, 0);
            this.selectedClientGridControl.MainView = this.selectedClientGridView;
            this.selectedClientGridControl.Name = "selectedClientGridControl";
            this.selectedClientGridControl.Size = new System.Drawing.Size(575, 377);
            this.selectedClientGridControl.TabIndex = 1;
            this.selectedClientGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.selectedClientGridView});
            // 
            // selectedClientGridView
            // 
            this.selectedClientGridView.GridControl = this.selectedClientGridControl;
            this.selectedClientGridView.Name = "selectedClientGridView";
            this.selectedClientGridView.OptionsDetail.EnableDetailToolTip = true;
            this.selectedClientGridView.OptionsSelection.EnableAppearanceHideSelection = false;
            this.selectedClientGridView.OptionsSelection.EnableAppearanceFocusedRow = true;
            this.selectedClientGridView.OptionsSelection.EnableAppearanceFocusedCell = false;

            this.selectedClientGridView.DoubleClick += new EventHandler(this.OnRowDoubleClicked);
            this.selectedClientGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.OnSelectionChanged);
            this.selectedClientGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.OnFocusedRowChanged);
            this.selectedClientGridView.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.OnRowClicked);
            this.selectedClientGridView.KeyUp += new KeyEventHandler(this.OnRowKeyUp);
            this.selectedClientGridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.OnCustomUnboundColumnData);
            this.selectedClientGridView.MasterRowEmpty += new DevExpress.XtraGrid.Views.Grid.MasterRowEmptyEventHandler(this.OnMasterRowEmpty);
            this.selectedClientGridView.MasterRowGetChildList += new DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventHandler(this.OnMasterRowGetChildList);
            this.selectedClientGridView.MasterRowGetRelationCount += new MasterRowGetRelationCountEventHandler(this.OnMasterRowGetRelationCount);
            this.selectedClientGridView.MasterRowGetRelationName += new MasterRowGetRelationNameEventHandler(this.OnMasterRowGetRelationName);
            this.selectedClientGridView.MasterRowGetRelationDisplayCaption += new MasterRowGetRelationNameEventHandler(this.OnMasterRowGetRelationDisplayCaption);

            // 
            // EntityContextControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "EntityContextControl";
            this.Size = new System.Drawing.Size(575, 377);
            ((System.ComponentModel.ISupportInitialize)(this.resultsControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subResultsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedClientGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedClientGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabCtrl)).EndInit();
            this.tabCtrl.ResumeLayout();
            this.searchTabPage.ResumeLayout();
            this.selectedTabPage.ResumeLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Attaches context menus and look-and-feel, then adds a column to each of the three views
        /// for every entity-model attribute marked for summary display, followed by a "Role" column
        /// bound to "_decorators_". All columns are unbound, so their values come from
        /// OnCustomUnboundColumnData. Date-formatted attributes get a DateTime type, date-range
        /// grouping and an entry in customDrawDateColumns. Sorting of data columns is custom, and
        /// the Role column cannot be sorted or grouped.
        /// </summary>
        private void CustomInitializeComponent()
        {
            ContextMenu resultsContextMenu = new ContextMenu();

            this.resultsControl.ContextMenu = new ContextMenu();
            this.resultsControl.ContextMenu.Popup += new EventHandler(this.OnBeforeContextPopup);
            this.resultsControl.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.resultsControl.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.resultsControl.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

            this.selectedClientGridControl.ContextMenu = new ContextMenu();
            this.selectedClientGridControl.ContextMenu.Popup += new EventHandler(this.OnBeforeContextPopup);
            this.selectedClientGridControl.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.selectedClientGridControl.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.selectedClientGridControl.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

            IDataDrivenModel ddModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY);

            this.resultsGridView.OptionsSelection.MultiSelect = true;

            this.resultsGridView.CustomColumnGroup += new CustomColumnSortEventHandler(this.OnCustomColumnGroup);
            this.resultsGridView.CustomDrawGroupRow += new RowObjectCustomDrawEventHandler(this.OnCustomDrawGroupRow);
            this.resultsGridView.MouseUp += new MouseEventHandler(this.OnResultsViewMouseUp);
            subResultsGridView.CustomColumnSort += this.OnCustomColumnSort;

            resultsGridView.OptionsDetail.EnableMasterViewMode = true;

            this.selectedClientGridView.OptionsSelection.MultiSelect = true;

            this.selectedClientGridView.CustomColumnGroup += new CustomColumnSortEventHandler(this.OnCustomColumnGroup);
            this.selectedClientGridView.CustomDrawGroupRow += new RowObjectCustomDrawEventHandler(this.OnCustomDrawGroupRow);
            this.selectedClientGridView.MouseUp += new MouseEventHandler(this.OnResultsViewMouseUp);

            selectedClientGridView.OptionsDetail.EnableMasterViewMode = true;

            List<GridView> views = new List<GridView>(new GridView[] { this.resultsGridView, this.subResultsGridView, this.selectedClientGridView });
            
            foreach (IDataDrivenAttributeModel attribute in ddModel.AttributeModels)
            {
                if (!EntityUtil.IsSummaryDisplay(attribute))
                {
                    continue;
                }

                string columnName = EntityUtil.GetNameOrTitle(attribute);

                foreach (GridView view in views)
                {
                    GridColumn myColumn = view.Columns.AddField(columnName);

                    //show update this to if it has a searchName, else don't change
                    if (attribute.Attributes.ContainsKey("searchName"))
                    {
                        myColumn.ToolTip = attribute.Attributes["searchName"];
                    }

                    myColumn.Caption = columnName;
                    myColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;

                    if (attribute.UiControl != null && (attribute.UiControl.Attributes.ContainsKey("dateformat") ||
                                                          attribute.UiControl.Attributes.ContainsKey("dataformat")))
                    {
                        myColumn.UnboundType = DevExpress.Data.UnboundColumnType.DateTime;
                        myColumn.GroupInterval = ColumnGroupInterval.DateRange;
                        customDrawDateColumns.Add(columnName);
                    }

                    myColumn.OptionsColumn.AllowEdit = false;
                    myColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
                    myColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
                    myColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                    myColumn.Visible = true;
                }
            }

            foreach (GridView view in views)
            {
                GridColumn myColumn = view.Columns.AddField("_decorators_");
                myColumn.Caption = "Role";
                myColumn.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                myColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;

                myColumn.OptionsColumn.AllowEdit = false;
                myColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
                myColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
                myColumn.Visible = true;
            }
        }

        /// <summary>
        /// Sorting by header click. Only a left click on a column header counts, and only when no
        /// drag or resize is under way and the header is not Role. A new column clears every
        /// existing sort and takes the current direction. The same column flips the direction. For
        /// example, with orderOn Name ascending, clicking Name gives Name descending, and clicking
        /// Type next gives Type descending.
        /// </summary>
        void OnResultsViewMouseUp(object sender, MouseEventArgs e)
        {
            // Hit-tests the current cursor position converted to the grid's client coordinates, to
            // find the header under the pointer.
            GridHitInfo info = resultsGridView.CalcHitInfo(resultsControl.PointToClient(Control.MousePosition));
            if (e.Button != MouseButtons.Left || !info.InColumn || resultsGridView.IsDraggingState || resultsGridView.IsSizingState || 
                String.Compare(info.Column.Caption, "Role", true) == 0)
            {
                return;
            }

            // Captions are compared case-insensitively, because orderOn may hold the role constant
            // or a restored caption that differs in case.
            if (String.Compare(info.Column.Caption, this.orderOn, true) != 0)
            {
                foreach (GridColumn column in resultsGridView.SortedColumns)
                {
                    column.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                }
                info.Column.SortOrder = this.orderAscending ?  DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.Descending;
                this.orderOn = info.Column.Caption;
            }
            else
            {
                this.orderAscending = !this.orderAscending;
                info.Column.SortOrder = this.orderAscending ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.Descending;
            }

            // Hosts are notified after the grid's own sort has been set, so they can re-run or
            // re-page the search in the same order.
            if (ResultOrderChanged != null)
            {
                ResultOrderChanged(this, this.orderOn, this.orderAscending);
            }
        }
        
        /// <summary>
        /// Compares two cell values for custom-sorted columns. Values that are not strings compare
        /// as empty. If an exception is thrown, it is logged and the event is left unhandled, so
        /// the grid falls back to its default ordering.
        /// </summary>
        void OnCustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            try
            {
                string text1 = e.Value1 is string ? e.Value1 as string : string.Empty;
                string text2 = e.Value2 is string ? e.Value2 as string : string.Empty;

                if (e.Column.UnboundType == DevExpress.Data.UnboundColumnType.DateTime)
                {
                    DateTime date1 = DateTimeUtil.MIN_VALUE;
                    // TryParse sets its out value to DateTime.MinValue on failure, overwriting the
                    // initial value, so empty and unparsable dates sort together at the start of
                    // an ascending order.
                    DateTime.TryParse(text1, out date1);

                    DateTime date2 = DateTimeUtil.MIN_VALUE;
                    DateTime.TryParse(text2, out date2);

                    e.Result = date1.CompareTo(date2);
                }
                else
                {
                    // Spaces are removed from both sides before the natural comparison, so "AB 12"
                    // and "AB12" are compared as the same text.
                    e.Result = NaturalSortUtil.Compare(
                        text1.Replace(" ", string.Empty), text2.Replace(" ", string.Empty));
                }
                // Marks the comparison as supplied, so the grid uses e.Result instead of its own
                // comparison.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                e.Result = 0;
                e.Handled = false;
            }
        }

        /// <summary>
        /// The menu is rebuilt on every popup, so the items always match the current selection.
        /// Both grids raise this handler; it fills the menu that raised it and reads the selection
        /// of that grid's view.
        /// </summary>
        void OnBeforeContextPopup(object sender, EventArgs e)
        {
            // Both grids raise this handler. Falling back to the results menu covers a sender that
            // is not a ContextMenu.
            ContextMenu menu = sender as ContextMenu ?? this.resultsControl.ContextMenu;
            // The grid is identified by comparing menu instances, and the view is then chosen from
            // the grid. Everything below reads the selection of that view.
            GridControl grid = menu == this.selectedClientGridControl.ContextMenu ? this.selectedClientGridControl : this.resultsControl;
            GridView view = grid == this.selectedClientGridControl ? this.selectedClientGridView : this.resultsGridView;

            // The menu is emptied first because it is rebuilt on every popup. Without this, the
            // items would pile up.
            menu.MenuItems.Clear();

            NewEntityMenuCommand newMenu = new NewEntityMenuCommand(this);
            // A New command with a single option is flattened. For example, a single option
            // "Person" appears at the top level as "New Person" rather than as a submenu.
            if (newMenu.MenuItems.Count == 1)
            {
                MenuItem newEntityMenuOption = newMenu.MenuItems[0];
                // The option is detached from the command's own list before it is added here, so
                // it belongs to one menu only.
                newMenu.MenuItems.Clear();

                newEntityMenuOption.Text = string.Format("New {0}", newEntityMenuOption.Text);

                menu.MenuItems.Add(newEntityMenuOption);
            }
            else
            {
                menu.MenuItems.Add(newMenu);
            }

            // Entries that depend on the selection. Exactly one selected row gives save,
            // documents, conflict checks, open, copy, delete and permissions. Two or more give a
            // separator and Merge.
            if (grid.DataSource != null && view.GetSelectedRows().Length > 0)
            {
                if (view.GetSelectedRows().Length == 1)
                {
                    menu.MenuItems.Add(new SaveAsEntityMenuCommand(this));
                    menu.MenuItems.Add(new System.Windows.Forms.MenuItem("-"));
                    menu.MenuItems.Add(new EntityDocumentsMenuCommand(this));
                    menu.MenuItems.Add(new System.Windows.Forms.MenuItem("-"));

                    menu.MenuItems.Add(new NewEntityConflictCheckMenuCommand(this));
                    menu.MenuItems.Add(new EntityConflictChecksMenuCommand(this));

                    menu.MenuItems.Add(new System.Windows.Forms.MenuItem("-"));

                    menu.MenuItems.Add(new OpenEntityMenuCommand(this));
                    menu.MenuItems.Add(new CopyEntityMenuCommand(this));
                    menu.MenuItems.Add(new CopyAllEntityMenuCommand(this));
                }
                else
                {
                    menu.MenuItems.Add(new System.Windows.Forms.MenuItem("-"));
                }

                if (view.GetSelectedRows().Length > 1)
                {
                    menu.MenuItems.Add(new MergeMenuCommand(this));
                }

                if (view.GetSelectedRows().Length == 1)
                {
                    menu.MenuItems.Add(new DeleteEntityMenuCommand(this));
                    menu.MenuItems.Add(new System.Windows.Forms.MenuItem("-"));
                    menu.MenuItems.Add(new PermissionsMenuCommand(this));
                }

                // Snap-in commands are built from SelectedEntityInfo, which queries the session
                // for the focused entity. With several rows selected, they still act on that one
                // entity.
                ArrayList commands = SnapInManager.Instance.GetSnapInMenuCommands(this.SelectedEntityInfo);
                if (commands.Count > 0)
                {
                    menu.MenuItems.Add(new System.Windows.Forms.MenuItem("-"));
                    foreach (CMSMenuCommand command in commands)
                    {
                        menu.MenuItems.Add(new MenuItemWrapper(command));
                    }
                }
            }

            else
            {
                // With no data or no selected row, the only entry offered besides New is a new
                // conflict check.
                menu.MenuItems.Add(new NewEntityConflictCheckMenuCommand(this));
            }

            // Print is offered only after a data source has been set, and Clear only when the
            // current view also has data rows.
            if (SearchActive)
            {
                menu.MenuItems.Add(new System.Windows.Forms.MenuItem("-"));
                menu.MenuItems.Add(new PrintMenuCommand(this));

                if (view.DataRowCount != 0)
                {
                    menu.MenuItems.Add(new ClearMenuCommand(this));
                }
            }
        }

        /// <summary>
        /// Builds a report from the whole result set, using SearchText as the heading, and shows it
        /// through the report UI factory. Errors are logged and shown as a message. The wait cursor
        /// is restored in every case.
        /// </summary>
        public void PrintResults(bool includeInvolvement)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                List<IReportRow> data = new List<IReportRow>();
                string reportText = string.Empty;
                // No row list is passed, so GetResultsReport reads the visible columns and rows of
                // resultsGridView.
                ReportInfo dataSource = GetResultsReport(includeInvolvement, out data, out reportText);
                ReportsUtil.Instance.ReportUiFactory.ShowReport(dataSource, data, reportText);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to generate the Print View", DomainManager.Instance.Domain,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Groups the selection rows by their search text and saves one report per group, then one
        /// empty report per entry in emptySearches, each to its own temporary PDF or XLS file.
        /// These files are then merged into one temporary file, which is returned with the
        /// collected task recipients and the joined search strings. For example, rows searched "a",
        /// "a" and "b" with emptySearches holding "c" give the reports a, b and c in that order.
        /// </summary>
        public Tuple<string, List<CMS.Business.User.IUserInfo>, string> SaveResults(bool includeInvolvement, bool saveAsPDF)
        {
            List<IReportRow> data = new List<IReportRow>();
            string reportText = string.Empty;

            //Grouping the selected entities based on search criteria
            List<List<IEntityGridRow>> result = this.SelectedDataSource.GroupBy(u => u.searchedText)
                                     .Select(grp => grp.ToList())
                                     .ToList();

            var reportitems = new List<CMS.Business.Doc.IDocumentInfo>();
            List<string> documentPaths = new List<string>();
            List<string> searchStrings = new List<string>();
            //Prepoulating reports for all grouped searches
            foreach (List<IEntityGridRow> tempResult in result)
            {
                // Each group passes its own rows and its first row's search text, so a group of
                // two rows searched "a" is headed 2 Results for "a". Each call can also add task
                // recipients through the permission check.
                ReportInfo dataSource = GetResultsReport(includeInvolvement, out data, out reportText, tempResult, tempResult[0].searchedText);
                documentPaths.Add(saveAsPDF ?
                    ReportsUtil.Instance.ReportUiFactory.SaveReportToPDF(dataSource, data, reportText) :
                    ReportsUtil.Instance.ReportUiFactory.SaveReportToXLS(dataSource, data, reportText));
                searchStrings.Add(tempResult[0].searchedText);

            }

            //Prepopulating reports for searches with zero results
            foreach (string emptySearch in emptySearches)
            {
                List<IEntityGridRow> tempResult = new List<IEntityGridRow>();
                // An empty row list still produces a report with headers and a "0 Results"
                // heading, so searches without hits appear in the bundle.
                ReportInfo dataSource = GetResultsReport(includeInvolvement, out data, out reportText, tempResult, emptySearch);
                documentPaths.Add(saveAsPDF ?
                    ReportsUtil.Instance.ReportUiFactory.SaveReportToPDF(dataSource, data, reportText) :
                    ReportsUtil.Instance.ReportUiFactory.SaveReportToXLS(dataSource, data, reportText));
                searchStrings.Add(emptySearch);
            }

            if (saveAsPDF)
            {

                // Every booklet extra is turned off, so the bundle holds only the reports, one
                // after another.
                PdfBundleBuilder pdfBundleBuilder = new PdfBundleBuilder();

                BookletConfig bookletConfig = new BookletConfig();
                bookletConfig.Appendix = false;
                bookletConfig.Introduction = false;
                bookletConfig.RetainDocumentBookmarks = false;
                bookletConfig.SaveBriefToArchive = false;
                bookletConfig.ShowDocumentsInBookMark = false;
                bookletConfig.TableOfContents = false;
                bookletConfig.UseSectionNumbering = false;
                bookletConfig.PageNumbers = false;
                pdfBundleBuilder.Config = bookletConfig;

                List<String> tempFiles = new List<string>();

                // One-based position of each report in the bundle, passed to AddDocument.
                int ixDoc = 1;
                foreach (string filePath in documentPaths)
                {
                    if (string.IsNullOrEmpty(filePath))
                    {
                        CMSLogger.Logger.Error("Failed to download latest version of document");
                    }

                    // Both the saved report and the file returned by AddDocument are recorded, so
                    // both are deleted once the bundle is saved.
                    tempFiles.Add(filePath);
                    tempFiles.Add(pdfBundleBuilder.AddDocument(filePath, Path.GetFileName(filePath), ixDoc));
                    // A page break after each report makes every search start on a new page.
                    pdfBundleBuilder.InsertBreak(DocBreakType.Page);
                    ixDoc++;
                }

                // The public SearchText becomes the joined list, for example "a, b, c", and is
                // also returned as the third tuple item.
                SearchText = string.Join(", ", searchStrings);
                string tempPath = FileSystemLayer.GetTempFileName(".pdf");
                pdfBundleBuilder.Save(tempPath);
                // Cleanup runs only after Save, because the bundle still reads the part files
                // while saving.
                CleanUpTempFiles(tempFiles);
                return new Tuple<string, List<CMS.Business.User.IUserInfo>, string>(tempPath, taskRecipients, searchText);
            }
            else
            {
                Aspose.Cells.Workbook finalWorkbook = new Aspose.Cells.Workbook();
                // Destination sheet index in the combined workbook. It advances once for every
                // worksheet copied, across all source files.
                int index = 0;
                foreach (string filePath in documentPaths)
                {
                    // Each saved XLS report is opened and all of its worksheets are copied in
                    // order, so sheets follow the report order.
                    Aspose.Cells.Workbook temp = new Aspose.Cells.Workbook(filePath);
                    for (int i = 0; i < temp.Worksheets.Count; i++)
                    {
                        finalWorkbook.Worksheets.Add();
                        finalWorkbook.Worksheets[index++].Copy(temp.Worksheets[i]);
                    }
                }
                SearchText = string.Join(", ", searchStrings);
                string tempPath = FileSystemLayer.GetTempFileName(".xls");
                finalWorkbook.Save(tempPath);
                // The individual XLS reports are deleted once the combined workbook has been
                // saved.
                CleanUpTempFiles(documentPaths);
                return new Tuple<string, List<CMS.Business.User.IUserInfo>, string>(tempPath, taskRecipients, searchText);
            }

        }

        /// <summary>
        /// Deletes each file and then its folder if the folder is now empty, except for a folder
        /// named exactly "Temp". For example, a file in ...\Temp\abc\ removes abc once it is empty,
        /// while a file directly in ...\Temp leaves Temp in place. Folder deletion errors are
        /// logged and the loop carries on.
        /// </summary>
        private static void CleanUpTempFiles(List<string> tempFiles)
        {
            foreach (string file in tempFiles)
            {
                string folder = Path.GetDirectoryName(file);
                string folderName = Path.GetFileName(folder);

                CMSLogger.Logger.Debug("Deleting Temp File " + file);
                FileSystemLayer.DeleteIfExists(file);

                // The name check is case-sensitive, and the folder is listed again after each
                // delete, so only the file that empties a folder removes it.
                if (!folderName.Equals("Temp") && Directory.GetFiles(folder).Length == 0)
                {
                    try
                    {
                        CMSLogger.Logger.Debug("Deleting folder " + folder);
                        Directory.Delete(folder);
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(e);
                    }

                }
            }
        }

        /// <summary>
        /// Builds the column layout from the visible columns of the selection view when a row list
        /// is given, or otherwise from the results view. It then adds one numbered row per distinct
        /// entity ID, with optional involvement sub-rows, narrows columns to their content, spreads
        /// spare width, and sets the heading. rows and reportText are always assigned, even when
        /// null is returned.
        /// </summary>
        private ReportInfo GetResultsReport(bool includeInvolvement, out List<IReportRow> rows, out string reportText, List<IEntityGridRow> selectedDataSource = null, string searchedText = "")
        {
            rows = new List<IReportRow>();
            reportText = string.Empty;

            Dictionary<string, int> columnWidths = new Dictionary<string, int>();
            System.Drawing.Font font = new System.Drawing.Font("Arial", 8.1F, System.Drawing.FontStyle.Regular);

            ReportInfo reportDataSource = new ReportInfo();

            List<string> columnSpecification = new List<string>();

            // Ends one past the highest visible index, so the involvement columns are appended
            // after the grid columns. For example, visible indexes 0 to 2 give Involved In index 3
            // and Involved As index 4.
            int maxIndex = -1;
            // Returns null when there is nothing to report from. The DataSource getter builds a
            // list, so for the results path this is decided by the view.
            if (selectedDataSource == null && (this.View == null || this.DataSource == null))
            {
                return null;
            }
            if (this.SelectedItemsView == null || this.SelectedDataSource == null)
            {
                return null;
            }

            //Return the ColumnView.VisibleColumns collection.
            DevExpress.XtraGrid.Columns.GridColumnReadOnlyCollection gridColumns = selectedDataSource != null ?
                                                        this.SelectedItemsView.VisibleColumns : this.View.VisibleColumns;


            foreach (GridColumn column in gridColumns)
            {
                ReportColumn reportColumn = new ReportColumn(column.FieldName, column.VisibleIndex);
                reportColumn.Width = column.Width;
                reportColumn.Title = column.Caption;
                if (reportColumn.Index >= maxIndex)
                {
                    maxIndex = reportColumn.Index + 1;
                }
                reportDataSource.Columns.Add(reportColumn);
                columnSpecification.Add(column.Name);
                // Widths are tracked by column title starting at zero. Two visible columns with
                // the same caption would make Add throw here.
                columnWidths.Add(reportColumn.Title, 0);
            }

            IReportColumn cinvolvedInColumn = null;
            IReportColumn cinvolvedAsColumn = null;

            if (includeInvolvement)
            {
                // Involvement columns get MultilineStringHorizontal format and no tracked width,
                // so the width trimming below leaves them alone.
                cinvolvedInColumn = new ReportColumn("Involved In", maxIndex++);
                cinvolvedInColumn.Title = "Involved In";
                cinvolvedInColumn.Format = ColumnFormat.MultilineStringHorizontal;

                cinvolvedAsColumn = new ReportColumn("Involved As", maxIndex++);
                cinvolvedAsColumn.Format = ColumnFormat.MultilineStringHorizontal;
                cinvolvedAsColumn.Title = "Involved As";

                reportDataSource.Columns.Add(cinvolvedInColumn);
                reportDataSource.Columns.Add(cinvolvedAsColumn);
            }

            // Rows are keyed by entity ID, so an entity listed twice appears once, using the row
            // that comes last.
            Dictionary<int, EntityGridRow> rowsData = new Dictionary<int, EntityGridRow>();
            List<IEntityGridRow> childEntities = selectedDataSource != null ? selectedDataSource : this.DataSource;
            foreach (EntityGridRow row in childEntities)
            {
                rowsData[row.Entity.ID] = row;
            }

            // Involvements are fetched only when requested and there is at least one entity. The
            // session returns compressed serialised bytes that are decoded into a map from entity
            // ID to involvements.
            Dictionary<int, List<EntityInvolvement>> involvements = 
                rowsData.Count > 0 && includeInvolvement == true ?
                ZipUtil.DecompressSerialisedBytes<Dictionary<int, List<EntityInvolvement>>>(
                EntityUtil.Instance.Session.FindEntityInvolvement(new List<int>(rowsData.Keys))) :
                new Dictionary<int, List<EntityInvolvement>>();

            // Applies the configured mask mode. Hidden involvements are removed and masked ones
            // are flagged before any sub-row is built.
            involvements = this.CheckInvolvmentsPermissions(involvements);

            int ix = 1;
            
            IDataDrivenModel entityModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY);

            Dictionary<string, string> columnMap = new Dictionary<string, string>();
            foreach (IDataDrivenAttributeModel attributeModel in entityModel.AttributeModels)
            {
                string columnTitle = attributeModel.Name;
                if (attributeModel.UiControl != null && attributeModel.UiControl.Attributes.ContainsKey("label.title"))
                {
                    columnTitle = (string)attributeModel.UiControl.Attributes["label.title"];
                    if (string.IsNullOrEmpty(columnTitle))
                    {
                        columnTitle = attributeModel.Name;
                    }
                }
                columnMap[columnTitle] = attributeModel.Name;
            }

            foreach (EntityGridRow gridRow in rowsData.Values)
            {
                ReportRow reportRow = new ReportRow();
                reportRow.ID = gridRow.Entity.ID;
                // The "#" cell carries the running row number ix, starting at 1, and a fixed width
                // of 30.
                reportRow.Cells.Add(new ReportCell(string.Empty, string.Empty, "#", ix, 30));
                rows.Add(reportRow);

                foreach (IReportColumn resportColumn in reportDataSource.Columns)
                {

                    // Involvement columns are skipped here. Their cells are appended after this
                    // loop so they are always the last cells in the row.
                    if (resportColumn == cinvolvedInColumn || resportColumn == cinvolvedAsColumn)
                    {

                    }
                    else
                    {
                        reportRow.Cells.Add(new ReportCell(resportColumn.Attribute, string.Empty, resportColumn.Title, Convert.ToString(gridRow.GetFieldValue(resportColumn.Attribute)), resportColumn.Width));

                        // Measures each value in the report font to find the widest rendered text
                        // per column title. This width is used in the trimming pass below.
                        System.Drawing.Size size = System.Windows.Forms.TextRenderer.MeasureText(Convert.ToString(gridRow.GetFieldValue(resportColumn.Attribute)), font);
                        if (columnWidths.ContainsKey(resportColumn.Title) && columnWidths[resportColumn.Title] < size.Width)
                        {
                            columnWidths[resportColumn.Title] = size.Width;
                        }
                    }
                }

                if (includeInvolvement)
                {
                    reportRow.Cells.Add(new ReportCell(string.Empty, string.Empty, cinvolvedInColumn.Title, string.Empty, cinvolvedInColumn.Width));
                    reportRow.Cells.Add(new ReportCell(string.Empty, string.Empty, cinvolvedAsColumn.Title, string.Empty, cinvolvedAsColumn.Width));

                    // An entity without involvements keeps its two empty involvement cells and
                    // still advances the row number.
                    if (!involvements.ContainsKey(gridRow.Entity.ID))
                    {
                        ix++;
                        continue;
                    }
                    // Involvements of one entity are merged by "id:model", case-insensitively. For
                    // example, two entries 42:Case with decorators "Plaintiff" and "Witness"
                    // become one entry with "Plaintiff; Witness".
                    Dictionary<string, EntityInvolvement> involvementMap = new Dictionary<string, EntityInvolvement>(StringComparer.OrdinalIgnoreCase);
                    foreach (EntityInvolvement involvement in involvements[gridRow.Entity.ID])
                    {
                        IDataDrivenModel childModel = DDMdlCache.Instance.GetModel(involvement.ModelName);
                        if (childModel == null)
                        {
                            continue;
                        }

                        string involvementKey = string.Format("{0}:{1}", involvement.Id, involvement.ModelName);
                        if (!involvementMap.ContainsKey(involvementKey))
                        {
                            involvementMap[involvementKey] = involvement;
                        }


                        // Case involvements are labelled with the domain's singular case name,
                        // whether or not they are merged into an earlier entry.
                        if (childModel is IDataDrivenCaseModel)
                        {
                            involvement.ContextType = DomainManager.Instance.CaseSingular;
                        }

                        EntityInvolvement currentInvolvement = involvementMap[involvementKey];
                        bool found = false;
                        // Checks the trimmed, semicolon-separated decorators case-insensitively.
                        // The first involvement for a key is compared with itself, so it is always
                        // found and left unchanged.
                        foreach (string currentDecorator in currentInvolvement.Decorator.Split(';'))
                        {
                            if (string.Compare(currentDecorator.Trim(), involvement.Decorator, true) == 0)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            // Rebuilds the decorator list sorted, with blank parts dropped and ";
                            // " between entries. For example, "Witness" plus "Plaintiff" gives
                            // "Plaintiff; Witness".
                            List<string> decorators = new List<string>(currentInvolvement.Decorator.Split(';'));
                            decorators.Add(involvement.Decorator);
                            decorators.Sort();
                            System.Text.StringBuilder newDecorator = new StringBuilder();
                            foreach (string dec in decorators)
                            {
                                if (string.IsNullOrEmpty(dec.Trim()))
                                {
                                    continue;
                                }
                                if (newDecorator.Length > 0)
                                {
                                    newDecorator.Append("; ");
                                }
                                newDecorator.Append(dec.Trim());
                            }
                            currentInvolvement.Decorator = newDecorator.ToString();
                        }
                    }

                    // Sub-rows are numbered under their parent, so row 3 has sub-rows 3.1, 3.2 and
                    // so on. The number is built as text and converted to decimal.
                    int subix = 1;
                    foreach (EntityInvolvement involvement in involvementMap.Values)
                    {
                        IDataDrivenModel childModel = DDMdlCache.Instance.GetModel(involvement.ModelName);
                        if (childModel == null)
                        {
                            continue;
                        }
                        ReportRow subRow = new ReportRow();
                        subRow.Cells.Add(new ReportCell(string.Empty, string.Empty, "#", Convert.ToDecimal(string.Format("{0}.{1}", ix, subix++)), ColumnFormat.MultilineStringHorizontal, default(bool), default(bool), default(bool), default(bool), 30));
                        foreach (IReportColumn resportColumn in reportDataSource.Columns)
                        {
                            if (resportColumn == cinvolvedInColumn || resportColumn == cinvolvedAsColumn)
                            {

                            }
                            else
                            {
                                // Grid columns stay empty in sub-rows, so only the involvement
                                // columns carry data there.
                                subRow.Cells.Add(new ReportCell(resportColumn.Attribute, string.Empty, resportColumn.Title, string.Empty, resportColumn.Width));
                            }
                        }

                        // Case models show the domain's singular case name and other models their
                        // model name. The resulting cell reads, for example, "Matter: Smith v
                        // Jones".
                        string type = childModel is IDataDrivenCaseModel ? DomainManager.Instance.CaseSingular : childModel.ModelName;

                        // Sub-rows carry the parent entity's ID, linking them to the entity row
                        // above.
                        subRow.ID = gridRow.Entity.ID;
                        subRow.Cells.Add(new ReportCell(string.Empty, string.Empty, cinvolvedInColumn.Title, string.Format("{0}: {1}", type, involvement.DisplayName), cinvolvedInColumn.Width));
                        subRow.Cells.Add(new ReportCell(string.Empty, string.Empty, cinvolvedAsColumn.Title, involvement.Decorator, cinvolvedAsColumn.Width));
                        rows.Add(subRow);
                    }
                }
                ix++;
            }

            // Narrows columns. A column with no non-empty values shrinks to its header width when
            // that is narrower. Otherwise it shrinks to its widest value when the header fits
            // within that value. For example, width 150 with a 60-wide header and a 90-wide widest
            // value becomes 90.
            foreach (KeyValuePair<string, int> entry in columnWidths)
            {
                int totalDim = System.Windows.Forms.TextRenderer.MeasureText(entry.Key, font).Width;

                if (entry.Value == 0 && totalDim < reportDataSource.Columns.Where(c => c.Title == entry.Key).First().Width)
                {
                    reportDataSource.Columns.Where(c => c.Title == entry.Key).First().Width = totalDim;
                }
                else if (reportDataSource.Columns.Where(c => c.Title == entry.Key).First().Width > entry.Value && totalDim <= entry.Value)
                {
                    reportDataSource.Columns.Where(c => c.Title == entry.Key).First().Width = entry.Value;
                }
            }

            //Finding the total page size as of now
            //It might vary as per paper settings
            int totalPageSize = 1000;
            // When the columns total less than 1000, the gap is shared equally using integer
            // division. For example, 5 columns totalling 700 each gain 60, while 7 columns
            // totalling 700 each gain 42, leaving 6 unused.
            if (reportDataSource.Columns.Select(c => c.Width).Sum() < totalPageSize)
            {
                //Redistributing the empty space in the report page
                int freeSpaceOnPaper = totalPageSize - reportDataSource.Columns.Select(c => c.Width).Sum();
                reportDataSource.Columns.ForEach(c => c.Width += freeSpaceOnPaper / reportDataSource.Columns.Count);
            }

            // The count is the number of distinct entities. Double quotes are removed from the
            // search text, so a search of "ac"me" is headed 4 Results for "acme".
            reportText = string.Format("{0} Results for \"{1}\"", rowsData.Count, searchedText != "" ? searchedText.Replace("\"", "") : SearchText.Replace("\"", ""));
            return reportDataSource;
        }

        private Dictionary<int, List<EntityInvolvement>> CheckInvolvmentsPermissions(Dictionary<int, List<EntityInvolvement>> involvements)
        {
            string maskType = "Show All";
            // Mode names are matched by exact, case-sensitive string comparison, so a value in any
            // other spelling changes nothing.
            IConfigKey key = BusinessAdapter.Instance.RemoteConfiguration.ReadKey("cms.conflict.check.masktype");

            if (key != null)
                maskType = key.Value;

            foreach (KeyValuePair<int, List<EntityInvolvement>> record in involvements)
            {
                foreach (EntityInvolvement item in record.Value)
                {
                    if (maskType != "Show All")
                    {
                        IDataDrivenModel itemModel = DDMdlCache.Instance.GetModel(item.ModelName);
                        if (itemModel == null)
                        {
                            // Involvements whose model is not in the cache are left as they are
                            // and stay visible.
                            continue;
                        }

                        DataDrivenCaseModel caseModel = itemModel as DataDrivenCaseModel;
                        if (caseModel != null)
                        {
                            // A case that cannot be found is left unchanged. Only found cases
                            // without permission are masked or hidden.
                            ICaseInfoDescriptor isCase = DDCaseMgmtSession.Session.GetCaseDescriptorById(item.Id);
                            if (!(isCase is null) && !BusinessAdapter.Instance.Security.HasPermission(CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID, isCase))
                            {
                                switch (maskType)
                                {
                                    case "Obfuscate":
                                        item.RequiresMasking = true;
                                        break;
                                    case "Hide And Alert Owner":
                                        // The owner is the "Client Partner" of the case's client,
                                        // fetched with only that attribute requested.
                                        IClientInfo customer = CMS.Business.Client.ClientMgmtSession.Session.GetClientByID(isCase.ClientId, new List<string>(new string[] { "Client Partner" }));
                                        IDataDrivenAttribute customerOwner = EntityUtil.GetAttribute("Client Partner", customer);
                                        if (customerOwner != null)
                                        {
                                            object value = customerOwner.Value;

                                            CMS.Business.User.UserInfo userInfo = value as CMS.Business.User.UserInfo;

                                            if (userInfo != null)
                                            {
                                                // A partner whose ID is -1 is replaced by the user
                                                // configured under the default alert owner key. Any
                                                // other partner is added once per user ID.
                                                if (userInfo.ID == -1)
                                                {
                                                    taskRecipients = GetTaskRecipient("cms.conflict.check.default_alert_owner_recipient", taskRecipients);
                                                }
                                                else if (!taskRecipients.Any(a => a.ID == userInfo.ID))
                                                {
                                                    taskRecipients.Add(userInfo);
                                                }
                                            }
                                        }

                                        // Marks the involvement for removal at the end of this
                                        // method.
                                        item.Id = -1;
                                        break;
                                    case "Hide and Alert Designated Person":
                                        // Adds the configured designated person, without looking
                                        // up any client partner.
                                        taskRecipients = GetTaskRecipient("cms.conflict.check.designated_recipient", taskRecipients);

                                        item.Id = -1;
                                        break;
                                }
                            }
                        }
                        else
                        {
                            DataDrivenClientModel clientModel = itemModel as DataDrivenClientModel;
                            if (clientModel != null)
                            {
                                // Client involvements are checked the same way as cases, but
                                // against the client descriptor itself.
                                IClientInfoDescriptor isClient = CMS.Business.Client.ClientMgmtSession.Session.GetClientDescriptor(item.Id);
                                if (!(isClient is null) && !BusinessAdapter.Instance.Security.HasPermission(CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID, isClient))
                                {
                                    switch (maskType)
                                    {
                                        case "Obfuscate":
                                            item.RequiresMasking = true;
                                            break;
                                        case "Hide And Alert Owner":
                                            // The lookup uses item.Id, so marking the item with -1
                                            // has to stay after this lookup in this branch.
                                            IClientInfo customer = CMS.Business.Client.ClientMgmtSession.Session.GetClientByID(item.Id, new List<string>(new string[] { "Client Partner" }));
                                            IDataDrivenAttribute customerOwner = EntityUtil.GetAttribute("Client Partner", customer);
                                            if (customerOwner != null)
                                            {
                                                object value = customerOwner.Value;

                                                CMS.Business.User.UserInfo userInfo = value as CMS.Business.User.UserInfo;

                                                if (userInfo != null)
                                                {
                                                    if (userInfo.ID == -1)
                                                    {
                                                        taskRecipients = GetTaskRecipient("cms.conflict.check.default_alert_owner_recipient", taskRecipients);
                                                    }
                                                    else if (!taskRecipients.Any(a => a.ID == userInfo.ID))
                                                    {
                                                        taskRecipients.Add(userInfo);
                                                    }
                                                }
                                            }

                                            item.Id = -1;
                                            break;
                                        case "Hide and Alert Designated Person":
                                            taskRecipients = GetTaskRecipient("cms.conflict.check.designated_recipient", taskRecipients);

                                            item.Id = -1;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Hidden items, marked with ID -1, are removed whenever a mask type is in force, even
            // when no recipient was collected.
            if (maskType != "Show All")
            {
                // removing the masked cases so that they don't appear in Subresults if they were modified prior.
                foreach (KeyValuePair<int, List<EntityInvolvement>> record in involvements)
                {
                    // Removes every involvement marked -1, so hidden cases and clients get no
                    // sub-row in the report.
                    record.Value.RemoveAll(a => a.Id == -1);
                }
            }
            return involvements;
        }

        // This function is used to prePopulate Task Recipients
        private List<CMS.Business.User.IUserInfo> GetTaskRecipient(string configKey, List<CMS.Business.User.IUserInfo> taskRecipients)
        {
            IConfigKey key = BusinessAdapter.Instance.RemoteConfiguration.ReadKey(configKey);
            if (key != null && key.Value != null)
            {
                CMS.Business.User.IUserInfo recipientUserInfo = UserSessionProxy.Instance.GetUserByID(int.Parse(key.Value));
                if (recipientUserInfo != null)
                {
                    if (!taskRecipients.Any(a => a.ID == recipientUserInfo.ID))
                        taskRecipients.Add(recipientUserInfo);
                }
            }

            return taskRecipients;
        }

        #region Event Handlers
        /// <summary>
        /// The argument is passed to resultsGridView as a row handle.
        /// </summary>
        public void RefreshRow(int rowIndex)
        {
            this.resultsGridView.RefreshRow(rowIndex);
        }

        /// <summary>
        /// Writes the layouts of the results and child views to two XML files under the client
        /// preference folder, creating the folder first. LoadLayout reads back the same file names.
        /// </summary>
        public void SaveLayout()
        {
            string path = string.Format(@"{0}\{1}", PreferenceController.ConfigRoot, PreferenceController.ClientPath);
            FileSystemLayer.GetOrCreateDirectory(path);
            this.resultsGridView.SaveLayoutToXml(string.Format(@"{0}\EntityContextView.xml", path));
            this.subResultsGridView.SaveLayoutToXml(string.Format(@"{0}\SubEntityContextView.xml", path));
        }

        /// <summary>
        /// Adds an entity to the results or refreshes an existing one. Other models are first
        /// resolved to their ENTITY attribute. A row with the same ID gets a new descriptor,
        /// otherwise a new row is appended. The entity's party child rows are then cached and the
        /// list is rebound. Any exception is logged and does not reach the caller.
        /// </summary>
        public void Add(IDataDrivenInfo info, bool focused = false)
        {
            try
            {
                // The getter returns a copy, so changes below take effect only when the copy is
                // assigned back to DataSource.
                List<IEntityGridRow> rows = this.DataSource;
                if (rows == null)
                {
                    rows = new List<IEntityGridRow>();
                }

                //This happens when showing Off-line data or contruct from partial selection of DD models
                if (string.Compare(info.ModelId, KnownDataDrivenEntities.ENTITY, true) != 0)
                {
                    IDataDrivenAttribute attribute = EntityUtil.GetAttribute(KnownDataDrivenEntities.ENTITY, info);
                    if (attribute != null && attribute.Value is IDataDrivenInfo)
                    {
                        info = attribute.Value as IDataDrivenInfo;
                    }
                    else
                    {
                        CMSLogger.Logger.ErrorFormat("The model '{0}' does not define the mandatory '{1}' attribute for extending entities", info.ModelId, KnownDataDrivenEntities.ENTITY);
                        MessageBox.Show("It was not possible to obtain the Entity, please contact technical support", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                EntityGridRow matchingRow = null;
                foreach (EntityGridRow row in rows)
                {
                    if (row != null && row.Entity != null && row.Entity.ID == info.ID)
                    {
                        matchingRow = row;
                        // An existing row keeps its place in the list. Only its descriptor is
                        // replaced with one built from the new info.
                        matchingRow.Entity = new DataDrivenEntityInfoDescriptor(info);
                        break;
                    }
                }

                if (matchingRow == null)
                {
                    matchingRow = new EntityGridRow(new DataDrivenEntityInfoDescriptor(info), new List<string>());
                    rows.Add(matchingRow);
                }

                // This is the index in list order. It is converted to a row handle when focusing,
                // because sorting can change the displayed order.
                int rowIndex = rows.IndexOf(matchingRow);

                IDataDrivenAttribute parties = EntityUtil.GetAttribute(KnownEntityAttributeRoles.PARTIES, info);
                BindingList<IEntityGridRow> partiesRowList = new BindingList<IEntityGridRow>();

                if (parties != null && parties.Value is OneToManyCollection &&
                    (parties.Value as OneToManyCollection).Count > 0)
                {
                    foreach (IDataDrivenOneToManyInfo ddinfo in (parties.Value as OneToManyCollection))
                    {
                        IDataDrivenAttribute attribute = EntityUtil.GetAttribute("Party", ddinfo);
                        // Only a party collection with exactly one item produces a child row.
                        // Empty or multi-item collections are skipped.
                        if (attribute != null && attribute.Value is OneToManyCollection &&
                            (attribute.Value as OneToManyCollection).Count == 1)
                        {
                            IDataDrivenInfo partyinfo = (attribute.Value as OneToManyCollection)[0];

                            List<IDataDrivenEntityDescriptorAttribute> descriptors = EntityUtil.GetDescriptorAttributes(partyinfo);

                            partiesRowList.Add(new InnerEntityGridRow(new DataDrivenEntityInfoDescriptor(partyinfo), new List<string>()));
                        }
                    }
                }

                // The caches are keyed by the resolved entity ID. Rebinding below replaces both
                // cache dictionaries, so children are fetched again from the session when the row
                // is expanded or drawn.
                this.masterRowChildListCache[info.ID] = partiesRowList;
                this.resolvedRelationCounts[info.ID] = partiesRowList.Count;

                // Rebinds the grid to the updated list, which also resets both focused rows to the
                // first displayed row.
                this.DataSource = rows;

                // Focusing moves to the added row and notifies listeners as if the row had been
                // clicked.
                if (focused)
                {
                    this.resultsGridView.FocusedRowHandle = this.resultsGridView.GetRowHandle(rowIndex);
                    EntityClicked(this, matchingRow.Entity);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Restores the saved layout of the results view, then makes "Display Name" visible and
        /// first. If the restored layout leaves no visible column besides Role, the columns visible
        /// before the restore are shown again. The order state is then synced from the first sorted
        /// column and hosts are notified. The child view layout is restored when its file exists.
        /// </summary>
        public void LoadLayout()
        {
            string path = string.Format(@"{0}\{1}", PreferenceController.ConfigRoot, PreferenceController.ClientPath);
            FileSystemLayer.GetOrCreateDirectory(path);
            string reactivePath = string.Format(@"{0}\EntityContextView.xml", path);
            // Forces the grid to create its views and columns, so the visibility snapshot and the
            // restore work on the current columns.
            this.resultsControl.ForceInitialize();

            if (FileSystemLayer.FileExists(reactivePath))
            {
                // Snapshot of the visible column indexes before the restore, used as the fallback
                // when the saved layout hides every data column.
                List<int> visibleColumnIndexs = new List<int>();

                for (int i = 0; i < this.resultsGridView.Columns.Count; i++)
                {
                    if (this.resultsGridView.Columns[i].Visible)
                    {
                        visibleColumnIndexs.Add(i);
                    }
                }

                this.resultsGridView.RestoreLayoutFromXml(reactivePath);

                int visibleColumns = 0;
                var col = this.resultsGridView.Columns.Where(c => c.Caption == "Display Name").FirstOrDefault();
                if (col != null)
                {
                    col.Visible = true;
                    col.VisibleIndex = 0;
                }
                foreach (GridColumn item in this.resultsGridView.Columns)
                {
                    // The Role column does not count, so a layout that shows only Role falls back
                    // to the snapshot.
                    if (item.Visible && string.Compare(item.FieldName, "_decorators_", true) != 0)
                    {
                        visibleColumns++;
                    }
                }

                if (visibleColumns == 0)
                {
                    foreach (int i in visibleColumnIndexs)
                    {
                        this.resultsGridView.Columns[i].Visible = true;
                    }
                }

                // Keeps orderOn and orderAscending consistent with the restored sort, so the next
                // header click toggles or replaces it correctly.
                if (this.resultsGridView.SortedColumns.Count > 0)
                {
                    this.orderOn = this.resultsGridView.SortedColumns[0].Caption;
                    this.orderAscending = this.resultsGridView.SortedColumns[0].SortOrder == DevExpress.Data.ColumnSortOrder.Ascending;

                    if (ResultOrderChanged != null)
                    {
                        ResultOrderChanged(this, this.orderOn, this.orderAscending);
                    }
                }
            }

            reactivePath = string.Format(@"{0}\SubEntityContextView.xml", path);
            if (FileSystemLayer.FileExists(reactivePath))
            {
                this.subResultsGridView.RestoreLayoutFromXml(reactivePath);
            }

            // Lets Tab move focus out of both views instead of between cells.
            resultsGridView.OptionsBehavior.FocusLeaveOnTab =
                subResultsGridView.OptionsBehavior.FocusLeaveOnTab = true;
        }

        /// <summary>
        /// Decides whether two rows fall into the same group. A field named "role", compared
        /// case-insensitively, is grouped by shared role. Date columns are grouped by period. Other
        /// columns are not handled, so the grid groups them by value.
        /// </summary>
        void OnCustomColumnGroup(object sender, CustomColumnSortEventArgs e)
        {
            IEntityGridRow entity1 = this.GetEntityGridRow(sender as GridView, e.ListSourceRowIndex1);
            IEntityGridRow entity2 = this.GetEntityGridRow(sender as GridView, e.ListSourceRowIndex2);

            // Both rows are looked up by list source index. The values are cast to string, so
            // these columns must hold text.
            string value1 = (string)entity1.GetFieldValue(e.Column.FieldName);
            string value2 = (string)entity2.GetFieldValue(e.Column.FieldName);

            if (string.Compare(e.Column.FieldName, "role", true) == 0)
            {
                e.Result = this.CustomGroupByRole(value1, value2);
                e.Handled = true;
            }
            else if (this.customDrawDateColumns.Contains(e.Column.FieldName))
            {
                DateTime date1 = DateTimeUtil.MIN_VALUE.Date;
                // A failed parse leaves DateTime.MinValue, so empty or invalid dates group
                // together.
                DateTime.TryParse(value1, out date1);

                DateTime date2 = DateTimeUtil.MIN_VALUE.Date;
                DateTime.TryParse(value2, out date2);

                e.Result = this.CustomGroupByDate(date1, date2);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Sets the header text of group rows for role and date columns. Other group rows keep the
        /// grid's default text.
        /// </summary>
        void OnCustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            GridGroupRowInfo group = e.Info as GridGroupRowInfo;
            if (group == null) return;

            // The group value is read as text and, for date columns, parsed again. A failed parse
            // leaves DateTime.MinValue, which is labelled "Very Old".
            string value = Convert.ToString((sender as GridView).GetGroupRowValue(group.RowHandle));
            if (string.Compare(group.Column.FieldName, "role", true) == 0)
            {
                group.GroupText = this.CustomGroupByRoleText(value);
            }
            else if (this.customDrawDateColumns.Contains(group.Column.FieldName))
            {
                DateTime date = DateTimeUtil.MIN_VALUE.Date;
                DateTime.TryParse(value, out date);

                group.GroupText = this.CustomGroupByDateText(date);
            }
        }

        /// <summary>
        /// Gives the detail level a blank caption.
        /// </summary>
        void OnMasterRowGetRelationDisplayCaption(object sender, MasterRowGetRelationNameEventArgs e)
        {
            e.RelationName = string.Empty;
        }

        /// <summary>
        /// Hides the expand button in the first visible column for rows with no children that are
        /// not expanded, unless the view always enables the button. The child count comes from
        /// GetChildrenCount, so drawing a row the first time can trigger a session call for that
        /// row.
        /// </summary>
        void OnCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            GridView view = sender as GridView;

            if (e.Column.VisibleIndex == 0 && view.OptionsDetail.SmartDetailExpandButtonMode != DetailExpandButtonMode.AlwaysEnabled &&
                    this.GetChildrenCount(view, e.RowHandle) == 0 && !this.resultsGridView.GetMasterRowExpanded(e.RowHandle))
            {
                (e.Cell as GridCellInfo).CellButtonRect = System.Drawing.Rectangle.Empty;
            }
        }

        /// <summary>
        /// Returns the number of children of a row, fetching them from the session and caching them
        /// on first request. For example, an entity with two related entities gets a cached list of
        /// two rows, and 2 is returned on every later call without another fetch. A row handle
        /// without an entity row gives 0.
        /// </summary>
        public int GetChildrenCount(GridView sender, int rowHandle)
        {
            Cursor.Current = Cursors.Default;

            BindingList<IEntityGridRow> partiesRowList = new BindingList<IEntityGridRow>();

            IEntityGridRow currentRow = sender.GetRow(rowHandle) as IEntityGridRow;
            if (currentRow == null)
            {
                return 0;
            }

            if (!this.masterRowChildListCache.ContainsKey(currentRow.Entity.ID))
            {
                byte[] childrenBytes = EntityUtil.Instance.Session.FindEntityChildrenWithContexts(currentRow.Entity);
                Dictionary<IDataDrivenEntityInfoDescriptor, List<string>> children =
                    ZipUtil.DecompressSerialisedBytes<Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>>(childrenBytes);

                foreach (IDataDrivenEntityInfoDescriptor descriptor in children.Keys)
                {
                    partiesRowList.Add(new InnerEntityGridRow(descriptor, children[descriptor]));
                }
                if (partiesRowList.Count > 0)
                {
                    this.masterRowChildListCache[currentRow.Entity.ID] = partiesRowList;
                }
                else
                {
                    // An empty list is cached when nothing is found, so childless rows are not
                    // fetched again on every repaint.
                    this.masterRowChildListCache[currentRow.Entity.ID]  = new BindingList<IEntityGridRow>();
                }
            }

            return this.masterRowChildListCache[currentRow.Entity.ID].Count;
        }

        /// <summary>
        /// All master rows share the single relation "Parties", or none when ShowParties is false.
        /// </summary>
        void OnMasterRowGetRelationName(object sender, MasterRowGetRelationNameEventArgs e)
        {
            e.RelationName = this.showParties ? "Parties" : string.Empty;
        }

        /// <summary>
        /// Reports one relation per master row while parties are shown, which lets the grid offer
        /// the "Parties" detail level.
        /// </summary>
        void OnMasterRowGetRelationCount(object sender, MasterRowGetRelationCountEventArgs e)
        {
            e.RelationCount = this.showParties ? 1 : 0;
        }

        /// <summary>
        /// Supplies the "Parties" child rows from the shared cache, fetching and caching them first
        /// when absent. The same list instance is returned on later expands until the cache entry
        /// is removed or the data source is reset.
        /// </summary>
        void OnMasterRowGetChildList(object sender, MasterRowGetChildListEventArgs e)
        {
            if (!this.showParties)
            {
                return;
            }

            try
            {
                Cursor.Current = Cursors.Default;

                BindingList<IEntityGridRow> partiesRowList = new BindingList<IEntityGridRow>();
                // An empty list is assigned first, so the grid still receives a child list if the
                // row is missing or the fetch throws.
                e.ChildList = partiesRowList;

                IEntityGridRow currentRow = (sender as GridView).GetRow(e.RowHandle) as IEntityGridRow;
                if (currentRow == null)
                {
                    return;
                }

                if (!this.masterRowChildListCache.ContainsKey(currentRow.Entity.ID))
                {
                    byte[] parentBytes = EntityUtil.Instance.Session.FindEntityChildrenWithContexts(currentRow.Entity);
                    Dictionary<IDataDrivenEntityInfoDescriptor, List<string>> children =
                        ZipUtil.DecompressSerialisedBytes<Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>>(parentBytes);

                    foreach (IDataDrivenEntityInfoDescriptor descriptor in children.Keys)
                    {
                        partiesRowList.Add(new InnerEntityGridRow(descriptor, children[descriptor]));
                    }
                    if (partiesRowList.Count > 0)
                    {
                        this.masterRowChildListCache[currentRow.Entity.ID] = partiesRowList;
                    }
                    else
                    {
                        this.masterRowChildListCache[currentRow.Entity.ID] = new BindingList<IEntityGridRow>();
                    }
                }
                // Returns the cached instance rather than the local list, so a list seeded by
                // SelectedEntity or GetChildrenCount is used as it is.
                e.ChildList = this.masterRowChildListCache[currentRow.Entity.ID];
                this.resolvedRelationCounts[currentRow.Entity.ID] = partiesRowList.Count;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// A master row counts as empty when parties are hidden, when it has no entity, when its
        /// Type is "Individual" (compared case-insensitively), or when its Type contains "Matter -
        /// " (compared case-sensitively). Empty rows cannot be expanded.
        /// </summary>
        void OnMasterRowEmpty(object sender, MasterRowEmptyEventArgs e)
        {
            if (!this.showParties)
            {
                e.IsEmpty = true;
                return;
            }

            IEntityGridRow currentRow = (sender as GridView).GetRow(e.RowHandle) as IEntityGridRow;

            e.IsEmpty = currentRow.Entity == null || 
                string.Compare(Convert.ToString(currentRow.GetFieldValue("Type")), "Individual", true) == 0 ||
                Convert.ToString(currentRow.GetFieldValue("Type")).Contains("Matter - ");
        }

        /// <summary>
        /// Supplies values for all the unbound columns. The Role column shows the row's decorators
        /// as text, and other columns read the entity field named after the column. Rows not found
        /// through GetEntityGridRow leave the value unset.
        /// </summary>
        void OnCustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            IEntityGridRow entity = this.GetEntityGridRow(sender as GridView, e.ListSourceRowIndex);
            if (entity != null)
            {
                e.Value = string.Compare(e.Column.FieldName, "_decorators_") == 0 ?
                    entity.DecoratorsAsString : entity.GetFieldValue(e.Column.FieldName);
            }
        }

        /// <summary>
        /// Records the clicked row as focusedRow and, for rows of resultsGridView only, as
        /// masterFocusdRow, then raises EntityClicked. A click that does not land on a row changes
        /// nothing.
        /// </summary>
        void OnRowClicked(object sender, RowClickEventArgs e)
        {
            this.focusedRow = (sender as GridView).GetRow(e.RowHandle) as IEntityGridRow;

            if (this.focusedRow == null)
            {
                return;
            }
            else
            {
                //Store the dominant role in the MasterRow, even if later you re-focus on a sub row
                if (sender == resultsGridView)
                {
                    this.masterFocusdRow = this.focusedRow;
                }
                if (this.focusedRow != null && this.EntityClicked != null)
                {
                    this.EntityClicked(this, this.focusedRow.Entity);
                }
            }
        }

        /// <summary>
        /// Up, Down, Page Up and Page Down focus the first selected row of the view. For
        /// resultsGridView this also sets the master row, and EntityClicked is raised. Return acts
        /// like a double click. Every other key is passed on through SelectedEntityKeyDown.
        /// </summary>
        void OnRowKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up || e.KeyCode == Keys.Next || e.KeyCode == Keys.Prior)
            {
                if (sender == this.resultsGridView && this.resultsGridView.SelectedRowsCount > 0)
                {
                    this.focusedRow = this.masterFocusdRow = this.resultsGridView.GetRow(this.resultsGridView.GetSelectedRows()[0]) as IEntityGridRow;
                }
                else if (sender is GridView && (sender as GridView).SelectedRowsCount > 0)
                {
                    this.focusedRow = (sender as GridView).GetRow((sender as GridView).GetSelectedRows()[0]) as IEntityGridRow;
                }

                if (this.focusedRow != null && this.EntityClicked != null)
                {
                    this.EntityClicked(this, this.focusedRow.Entity);
                }
            }
            else if(e.KeyCode == Keys.Return)
            {
                this.OnRowDoubleClicked(sender, EventArgs.Empty);
            }
            else if (this.SelectedEntityKeyDown != null)
            {
                this.SelectedEntityKeyDown(this, e);
            }
        }

        /// <summary>
        /// Keeps the handles that are still selected in their original order and appends newly
        /// selected ones. For example, [5, 2] with selection {2, 5, 9} becomes [5, 2, 9], and a
        /// later selection of {2, 9} gives [2, 9].
        /// </summary>
        private void UpdateOrderedRowSelection(int[] selectedRows)
        {
            this.orderedRowsSelection.RemoveAll(a => !selectedRows.Contains(a));
            this.orderedRowsSelection.AddRange(selectedRows.Where(a => !this.orderedRowsSelection.Contains(a)));
        }

        /// <summary>
        /// In multi-select mode, each selection change in resultsGridView focuses the first
        /// selected row as both focused and master row, raises EntityClicked and updates the
        /// ordered selection. Changes in the other views are ignored here.
        /// </summary>
        void OnSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            if (this.resultsGridView.OptionsSelection.MultiSelect &&
                        sender == this.resultsGridView && this.resultsGridView.SelectedRowsCount > 0)
            {
                int[] selectedRows = this.resultsGridView.GetSelectedRows();

                this.focusedRow = this.masterFocusdRow = this.resultsGridView.GetRow(selectedRows[0]) as IEntityGridRow;

                if (this.focusedRow != null && this.EntityClicked != null)
                {
                    this.EntityClicked(this, this.focusedRow.Entity);
                }
                this.UpdateOrderedRowSelection(selectedRows);
            }
        }

        /// <summary>
        /// Does the same as OnSelectionChanged but only in single-select mode, so exactly one of
        /// the two handlers acts on resultsGridView.
        /// </summary>
        void OnFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (!this.resultsGridView.OptionsSelection.MultiSelect &&
                        sender == this.resultsGridView && this.resultsGridView.SelectedRowsCount > 0)
            {
                this.focusedRow = this.masterFocusdRow = this.resultsGridView.GetRow(this.resultsGridView.GetSelectedRows()[0]) as IEntityGridRow;

                if (this.focusedRow != null && this.EntityClicked != null)
                {
                    this.EntityClicked(this, this.focusedRow.Entity);
                }
            }
        }

        /// <summary>
        /// Hides the search control's paging on the selection tab and shows it on the results tab.
        /// Pages are told apart by text, so renaming either tab changes this behaviour.
        /// </summary>
        void TabCtrl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            if (e.Page.Text.Contains("Selection"))
                this.SearchControl.PagControl.Visible = false;
            else if(e.Page.Text.Contains("Results"))
                this.SearchControl.PagControl.Visible = true;
        }

        /// <summary>
        /// Acts on focusedRow, the row last recorded by click, key or selection handling, rather
        /// than on the row under the pointer.
        /// </summary>
        void OnRowDoubleClicked(object sender, EventArgs e)
        {
            if (this.focusedRow == null)
            {
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (this.focusedRow != null && this.EntityDoubleClicked != null)
                {
                    this.EntityDoubleClicked(this, this.focusedRow.Entity);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Two semicolon-separated role lists are in the same group when they share any trimmed
        /// role, compared case-sensitively. Two empty values also match. For example, "Plaintiff;
        /// Witness" and "Witness" give 0. Lists with no shared role give -1 in either argument
        /// order.
        /// </summary>
        private int CustomGroupByRole(string role1, string role2)
        {
            if (string.IsNullOrEmpty(role1) && string.IsNullOrEmpty(role2))
            {
                return 0;
            }

            string[] tempRoles = (role1 ?? string.Empty).Split(';');
            string[] tempOtherRoles = (role2 ?? string.Empty).Split(';');

            foreach (string tempRole in tempRoles)
            {
                foreach (string tempOtherRole in tempOtherRoles)
                {
                    if (string.Compare(tempRole.Trim(), tempOtherRole.Trim()) == 0)
                    {
                        return 0;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// This returns 1 when date1 is earlier, so newer groups come first. Two dates in the
        /// same period (current week, month or year) compare as equal.
        /// </summary>
        private int CustomGroupByDate(DateTime date1, DateTime date2)
        {
            // The periods are measured from the current time, so the same data can group
            // differently on another day.
            DateTime now = DateTime.Now;

            // A date outside the current year is compared by year alone. For example, a date1 in
            // an earlier year than date2 gives 1, so date1 is placed after date2.
            if (now.Year == date1.Year && now.Year == date2.Year)
            {
                if (now.Month == date1.Month && now.Month == date2.Month)
                {
                    bool week1 = DateTimeUtil.StartOfWeek(now) == DateTimeUtil.StartOfWeek(date1);
                    bool week2 = DateTimeUtil.StartOfWeek(now) == DateTimeUtil.StartOfWeek(date2);
                    // Within the current month, the two dates match when both or neither fall in
                    // the current week. When date1 alone is in the current week, it sorts first
                    // with -1.
                    if (week1 == week2)
                    {
                        return 0;
                    }
                    else
                    {
                        return week1 ? -1 : 1;
                    }
                }
                else
                {
                    // Within the current year but not both in the current month, the dates are
                    // compared by month, later month first.
                    return date2.Month.CompareTo(date1.Month);
                }
            }
            else
            {
                return date2.Year.CompareTo(date1.Year);
            }
        }

        /// <summary>
        /// Turns a date into a group label relative to today. Future dates give This Month, Next
        /// Month, a month name or a year. Past dates give This Week, This Month, Last Month, a
        /// month name or a year. Dates no later than the year of DateTimeUtil.MIN_VALUE give "Very
        /// Old".
        /// </summary>
        private string CustomGroupByDateText(DateTime date)
        {
            DateTime now = DateTime.Now.Date;

            // now is truncated to midnight, so a time later today counts as a future date and is
            // labelled "This Month".
            if (date > now)
            {
                if (date.Year == now.Year && date.Month == now.Month)
                {
                    return "This Month";
                }
                else if (date.Year == now.Year && date.Month == now.Month + 1)
                {
                    return "Next Month";
                }
                else if (date.Year == now.Year)
                {
                    return date.ToString("MMMM");
                }
                else
                {
                    return date.ToString("yyyy");
                }
            }
            else if (date <= now && date.Year > DateTimeUtil.MIN_VALUE.Year)
            {
                if (now.Year == date.Year)
                {
                    if (now.Month == date.Month)
                    {
                        if (DateTimeUtil.StartOfWeek(now) == DateTimeUtil.StartOfWeek(date))
                        {
                            return "This Week";
                        }
                        else
                        {
                            return "This Month";
                        }
                    }
                    else if (date.Month == now.Month - 1)
                    {
                        return "Last Month";
                    }
                    else
                    {
                        return date.ToString("MMMM");
                    }
                }
                else
                {
                    return date.ToString("yyyy");
                }
            }

            return "Very Old";
        }

        /// <summary>
        /// Role group headers show the raw role text unchanged.
        /// </summary>
        private string CustomGroupByRoleText(string role)
        {
            return role;
        }
        #endregion

        #endregion

        /// <summary>
        /// Indexes the view's bound list directly by the value given, so it must be a list source
        /// index. Group row handles, negative values, out-of-range values and views not bound to a
        /// BindingList all return null.
        /// </summary>
        private IEntityGridRow GetEntityGridRow(GridView gridView, int rowHandle)
        {
            if (gridView == null)
            {
                return null;
            }

            BindingList<IEntityGridRow> entities = gridView.DataSource as BindingList<IEntityGridRow>;
            if (entities == null || rowHandle < 0 || rowHandle >= entities.Count)
            {
                return null;
            }

            return entities[rowHandle];
        }

        #endregion
    }
}
