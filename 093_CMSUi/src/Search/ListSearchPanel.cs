/*
 * Shows search results in one of three views stacked in the container's main panel: a table of
 * result labels with Previous and Next links, a tree of clients, cases and documents with a
 * properties list beneath it, or a document grid that fetches more rows as it is scrolled.
 * DisplayResults chooses the view from the "cms.search.list" setting, the configView flag and its
 * own displayResultDetails argument, and CheckedItems, Clear and DisplayNextPrevLabels test that
 * same setting and flag. The controller supplies the initial row count, the sort attribute and the
 * next pages. Checks, clicks and selections in every view are passed out through this class's
 * events. The hierarchy panel's height is loaded while the controls are built, updated when its
 * splitter moves, and saved on Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CMS.Ui.Util;
using CMS.Business.Search;
using CMS.Ui.Forms;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Ui.Client;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Scanning.Wizard.TreeView;
using CMS.Ui.DataDriven.TreeNodes;
using CMS.Business.Case;
using CMS.Ui.ClosedCase.TreeNodes;
using CMS.Ui.Preference;
using CMS.Config;
using CMS.Business.Doc;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using CMS.Ui.Forms.Document;
using CMS.Ui.DataDriven.Forms;
using System.Threading.Tasks;
using System.Threading;

namespace CMS.Ui.Search
{
    /// <summary>
    /// <para>Summary description for ListSearchControl.</para>
    /// </summary>	
    public class ListSearchPanel : System.Windows.Forms.UserControl, CMS.Ui.Shared.ISearchView
    {
        #region Private properties
        /// <summary>
        /// Lists the key and value pairs of the node selected in listView, docked below it with the
        /// splitter between them.
        /// </summary>
        private CMS.Ui.Forms.PropertiesListView propertiesListView;		
        private System.Windows.Forms.Splitter splitter;
		private TableLayoutPanel layoutPanel = null;
        private Panel listResultPanel = null;
        /// <summary>
        /// Tree used only when "cms.search.list" is off and configView is true; every result node
        /// hangs under a search category root.
        /// </summary>
        private Ui.Client.TreeView.ClientCaseTreeView listView = null;
        /// <summary>
        /// Document grid used only when "cms.search.list" is off and configView is false; it pages
        /// by scrolling rather than through the paging links.
        /// </summary>
        private Ui.Forms.Search.DocumentDataDrivenSearchView gridView = null;
        /// <summary>
        /// Both paging links route to OnLinkClicked, which passes the link's own text ("Previous"
        /// or "Next") to SearchPageSelected, so changing their text changes what subscribers
        /// receive.
        /// </summary>
        private LinkLabel _prevLabel = new LinkLabel();
        private LinkLabel _nextLabel = new LinkLabel();
        private Label _resultsLabel = new Label();
        /// <summary>
        /// Must be set before InitializeComponent runs, because layout setup reads its DisplayTotal
        /// and the grid later reads SortAttribute and GetNextPage from it.
        /// </summary>
        private CMS.Ui.Shared.ISearchViewController _controller = null;
        /// <summary>
        /// Mirrors the CheckBoxes property; also copied to each label as DisplayResultsDetails
        /// creates it.
        /// </summary>
        private bool checkboxes = false;
        /// <summary>
        /// Labels built by the last DisplayResultsDetails call, in result order; null until that
        /// first runs, which CheckedItems and CheckBoxes both allow for.
        /// </summary>
        private List<SearchResultsLabel> results = null;
        private ListSearchPanelContainer container = null;
        /// <summary>
        /// Together with the "cms.search.list" setting, chooses between the label table, the tree
        /// and the grid.
        /// </summary>
        private bool configView = true;
        /// <summary>
        /// Captured on the thread that builds the control; DisplayResultsDetails posts its work
        /// here so labels are created on that thread.
        /// </summary>
        private SynchronizationContext syncContext = null;
        /// <summary>
        /// Read only while nodes and labels are being created, so a change affects the next results
        /// shown, not those already on screen.
        /// </summary>
        private CMS.Search.SearchResultOpenActionType actionType = CMS.Search.SearchResultOpenActionType.CONFIGURED;
        /// <summary>
        /// Keys "CLIENT", "CASE" and "DOCUMENT" decide which category nodes
        /// DisplayCategorisedResultsList adds; each tuple is passed to that node's ExtendLabelText.
        /// </summary>
        private Dictionary<string, Tuple<int, int>> CategorisedSearchLabelInfo = null;
        /// <summary>
        /// When set, new labels get no link action, no click forwarding and no popup menu options.
        /// </summary>
        private bool disableAllMenuOptions = false;
        #endregion
        #region Public events
        /// <summary>
        /// Event fired when one of the links in the result set is clicked
        /// </summary>
        [field: NonSerialized]
        public event System.Action<string> SearchPageSelected;
        /// <summary>
        /// Event fired when the result details are displayed and one of the details is selected
        /// </summary>
        [field: NonSerialized]
        public event System.Action<ISearchResult> SearchResultSelected;
        /// <summary>
        /// Occurs when a result is clicked (not necessarily opened)
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Clicked;
        /// <summary>
        /// Occours after the control has been removed/disposed
        /// </summary>
        [field: NonSerialized]
        public event EventHandler OnClose;
        /// <summary>
        /// Raised for check changes on result labels and, when checkboxes are on, on document nodes
        /// in the tree.
        /// </summary>
        [field: NonSerialized]
        public event ItemCheckedEventHandler ItemCheckChanged;

        #endregion

        #region Public properties        
        /// <summary>
        /// Gets the DocumentsDataGrid grid view
        /// </summary>
        public Forms.Document.DocumentDataDrivenGridView GridView
        {
            // Returns the search view typed as its grid base; after Dispose it returns null.
            get
            {
                return gridView;
            }
        }

        /// <summary>
        /// Reads and writes the grid's menu factory.
        /// </summary>
        public CMS.Ui.Forms.IDocumentMenuFactory DocumentMenuFactory
        {
            get
            {
                return gridView.MenuFactory;
            }
            set
            {
                // The "as" cast stores null for any factory that is not a DocumentMenuFactory.
                gridView.MenuFactory = value as CMS.Ui.Forms.Document.DocumentMenuFactory;
            }
        }

        public CMS.Search.SearchResultOpenActionType ActionType
        {
            get
            {
                return actionType;
            }
            set
            {
                actionType = value;
            }
        }
        /// <summary>
        /// Flag determining whether all the menu options will be disabled or not.
        /// </summary>
        public bool DisableAllMenuOptions
        {
            get
            {
                return disableAllMenuOptions;
            }
            set
            {
                this.disableAllMenuOptions = value;
            }
        }

        /// <summary>
        /// Gets or sets a value determining whether to display checkboxes next to 
        /// the results.
        /// </summary>
        public bool CheckBoxes
        {
            get
            {
                return checkboxes;
            }
            set
            {
                // The tree and any existing labels are updated straight away; labels created later
                // pick the value up from the field.
                checkboxes = value;
                listView.CheckBoxes = value;
                if (results != null)
                {
                    foreach (SearchResultsLabel label in results)
                    {
                        label.CheckBoxes = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets a collection of items that are currently checked (Such as DocumentInfoDescriptor).
        /// </summary>
        public List<IDDInfoDescriptor> CheckedItems
        {
            get
            {
                List<IDDInfoDescriptor> ids = new List<IDDInfoDescriptor>();
                // Uses the same test as DisplayResults: labels are read when configView is false
                // or the list setting is on, otherwise the tree is walked. Example: configView
                // true and the setting off gives the tree walk.
                if(!configView || CMSConfigurationSettings.GetConfigBoolean("cms.search.list", true))
                {
                    // No labels have been built yet, so nothing can be checked.
                    if (results == null) return ids;
                    foreach (SearchResultsLabel displayLabel in results)
                    {
                        if (displayLabel.Checked)
                        {
                            ids.Add(displayLabel.SearchResult.InfoDes);
                        }
                    }
                }
                else
                {
                    // Walks the whole tree depth first, so checked nodes at any level are
                    // returned, parents before their children.
                    AddCheckedNodes(listView.Nodes, ref ids);
                }
                return ids;
            }
        }
        public CMS.Document.Ui.DocumentPreviewControl Preview
        {
            get
            {
                return gridView.Preview;
            }
            set
            {
                gridView.Preview = value;
            }
        }
        #endregion

        #region Preferences

        /// <summary>
        /// Holds the preference group key, the stored key for the hierarchy height and the height
        /// kept in memory between load and save.
        /// </summary>
        private class Preferences
        {
            #region Preference keys
            public const string LIST_SEARCH = "oe.ui.panel.listsearch";
            public const string HIERARCHY_PANEL_HEIGHT_KEY = "oe.ui.panel.listsearch.hierarchy.height";
            #endregion
            #region Properties
            /// <summary>
            /// Stays 0 when no preference is stored and the splitter has not moved; ShowInHierarchy
            /// then uses half the panel's height.
            /// </summary>
            public int HIERARCHY_PANEL_HEIGHT { get; set; }
            #endregion
        }

        Preferences _preferences = new Preferences();

        #endregion
        #region Ctor
        /// <summary>
        /// <para>Initializes a new instance of the ListSearchPanel class.</para>
        /// </summary>
        public ListSearchPanel(CMS.Ui.Shared.ISearchViewController controller, bool configView = true)
        {
            // Both fields are read inside InitializeComponent and the display methods, so they are
            // assigned first.
            this._controller = controller;
            this.configView = configView;
            InitializeComponent();
            // In grid mode an empty grid is shown at once so that view is the visible one before
            // any search runs.
            if(!CMSConfigurationSettings.GetConfigBoolean("cms.search.list", true) && !this.configView) DisplayResultsGrid(new List<ISearchResult>());
        }
        #endregion

        /// <summary>
        /// Builds the container, the label table, the tree with its properties list, the grid and a
        /// 60 pixel bottom strip holding the paging links and the results text, then loads
        /// preferences. The three result views share MainPanel filled to its size, so each Display
        /// method hides the others and calls BringToFront on its own. The strip is added last, so
        /// it docks first and keeps the bottom edge. Any exception is logged and the panel is left
        /// as far as it got.
        /// </summary>
        private void InitializeComponent()
        {
            try
            {
                this.SuspendLayout();
                syncContext = SynchronizationContext.Current;
                
                //
                // Configure the Main Layout panel
                //
                this.container = new CMS.Ui.Forms.ListSearchPanelContainer();
                this.container.HideButton.Click += new EventHandler(OnContainerHide);
                this.container.Dock = DockStyle.Fill;
                this.Controls.Add(this.container);

                this.container.TopPanel.Height = 1;
                this.container.TopPanel.Visible = false;

                this.container.Splitter.SplitterMoved += new SplitterEventHandler(OnContainerSplitterMoved);
                                
                this.layoutPanel = new TableLayoutPanel();
                this.layoutPanel.AutoScroll = true;
                this.layoutPanel.BackColor = Color.White;
                this.layoutPanel.Dock = DockStyle.Fill;
                this.layoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
                this.layoutPanel.Margin = new Padding(0, 0, 0, 0);
                this.layoutPanel.RowCount = this._controller.DisplayTotal;
                this.layoutPanel.ColumnCount = 1;
                this.container.MainPanel.Controls.Add(this.layoutPanel);

                this.listResultPanel = new Panel();
                this.listResultPanel.Dock = DockStyle.Fill;

                this.propertiesListView = new CMS.Ui.Forms.PropertiesListView();
                this.propertiesListView.Dock = System.Windows.Forms.DockStyle.Bottom;
                this.propertiesListView.FullRowSelect = true;
                this.propertiesListView.GridLines = true;
                this.propertiesListView.Location = new System.Drawing.Point(0, 453);
                this.propertiesListView.Name = "propertiesListView";
                this.propertiesListView.Size = new System.Drawing.Size(288, 96);
                this.propertiesListView.View = System.Windows.Forms.View.Details;

                // List view
                this.listView = new CMS.Ui.Client.TreeView.ClientCaseTreeView();
                this.listView.AllowMultipleCaseOccurrences = true;
                this.listView.IsSorted = false;
                this.listView.Dock = DockStyle.Fill;
                this.listView.DisplayArchiveFolders = false;

                this.listView.MouseUp += new MouseEventHandler(OnPopup);

                this.listView.BeforeExpand += new TreeViewCancelEventHandler(this.OnExpanded);
                this.listView.AfterSelect += new TreeViewEventHandler(this.OnInfoSelect);
                this.listView.AfterSelect += new TreeViewEventHandler(this.OnAfterInfoSelect);
                this.listView.AfterCheck +=new TreeViewEventHandler(OnDisplayResultsListChecked);
                
                this.splitter = new Splitter();
                this.splitter.Dock = DockStyle.Bottom;

                this.listResultPanel.Controls.Add(this.listView);
                this.listResultPanel.Controls.Add(this.splitter);
                this.listResultPanel.Controls.Add(this.propertiesListView);
                this.container.MainPanel.Controls.Add(this.listResultPanel);

                 // Advanced document search
                this.gridView = new Forms.Search.DocumentDataDrivenSearchView();
                this.gridView.Dock = DockStyle.Fill;
                this.gridView.Name = "AdvancedDocumentSearch";
                this.gridView.LocationColumn = this.gridView.PathColumn = true;
                this.gridView.MenuFactory = new CMS.Ui.Forms.Document.DocumentMenuFactory(new Forms.Document.DocumentExplorerDataGridMenuDataSource(this.gridView, null));
                this.gridView.SelectionChanged += new DataDrivenGridView.DataDrivenEventHandler(OnSelectedGridDocumentChanged);
                this.gridView.ScrollDownEvent += OnDataGridScrollDownEvent;
                this.container.MainPanel.Controls.Add(this.gridView);
                
                Panel bottomPanel = new Panel();
                bottomPanel.BackColor = Color.White;
                bottomPanel.Dock = DockStyle.Bottom;
                this.container.MainPanel.Controls.Add(bottomPanel);
                bottomPanel.AutoScroll = true;

                this._prevLabel.BackColor = Color.White;
                this._prevLabel.TextAlign = ContentAlignment.MiddleCenter;
                this._prevLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLinkClicked);
                this._prevLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                this._prevLabel.Text = "Previous";
                this._prevLabel.Enabled = false;
                bottomPanel.Controls.Add(this._prevLabel);

                this._nextLabel.BackColor = Color.White;
                this._nextLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLinkClicked);
                this._nextLabel.TextAlign = ContentAlignment.MiddleLeft;
                this._nextLabel.Location = new Point(this._prevLabel.Location.X + this._prevLabel.Width, this._prevLabel.Location.Y);
                this._nextLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                this._nextLabel.Text = "Next";
                this._nextLabel.Enabled = false;
                bottomPanel.Controls.Add(this._nextLabel);

                this._resultsLabel.Text = string.Empty;
                this._resultsLabel.Location = new Point(this._prevLabel.Location.X, this._prevLabel.Height + 5);
                this._resultsLabel.Width = bottomPanel.Width;
                this._resultsLabel.Anchor = AnchorStyles.Top;
                this._resultsLabel.TextAlign = ContentAlignment.MiddleLeft;
                bottomPanel.Controls.Add(this._resultsLabel);

                bottomPanel.Height = 60; 

                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.ResumeLayout(false);
                this.PerformLayout();

                LoadPreferences();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        #region System events
        /// <summary>
        /// Triggers the OnClose event
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Raised before the base call, while the control still has its handle; with no
            // subscriber nothing is raised.
            if (OnClose != null)
            {
                OnClose(this, e);
            }

            base.OnHandleDestroyed(e);
        }
        #endregion

        #region Interface methods        
        public void DisplayError(string errorText)
        {
            // Uses the current domain name as the caption.
            System.Windows.Forms.MessageBox.Show(errorText, CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Only empties the label table and disables the paging links; the tree and grid keep their
        /// contents.
        /// </summary>
        public void ClearCurrentPage()
        {
            ClearControls();
        }

        public void SetResultsLabelText(string text)
        {
            this._resultsLabel.Text = text;
        }

        /// <summary>
        /// Visible and Enabled are set together, so a disabled link is also hidden.
        /// </summary>
        public void EnablePrevious(bool enable)
        {
            this._prevLabel.Visible = this._prevLabel.Enabled = enable;
        }

        public void EnableNext(bool enable)
        {
            this._nextLabel.Visible = this._nextLabel.Enabled = enable;
        }

        public void SetCategorisedSearchLabelInfo(Dictionary<string, Tuple<int, int>> info)
        {
            this.CategorisedSearchLabelInfo = info;
        }

        /// <summary>
        /// With null or no results and the prompt setting on, only a message is shown and the
        /// current view is left as it is. Otherwise displayResultDetails or the list setting picks
        /// the label table; failing both, configView picks the tree and its absence the grid.
        /// Example: setting off, configView false, no details flag gives DisplayResultsGrid.
        /// </summary>
        public void DisplayResults(List<ISearchResult> results, bool displayResultDetails = false)
        {
            if ((results == null || results.Count == 0) && CMSConfigurationSettings.GetConfigBoolean("cms.search.zero.results.prompt", true))
            {
                MessageBox.Show("No results found.", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (displayResultDetails)
            {
                DisplayResultsDetails(results);
            }
            else if (CMSConfigurationSettings.GetConfigBoolean("cms.search.list", true))
            {
                DisplayResultsDetails(results);
            }
            else
            {
                if (this.configView)
                {
                    DisplayResultsList(results);
                }
                else
                {
                    DisplayResultsGrid(results);
                }
            }
        }
        /// <summary>
        /// Field name the grid sorts by after each full load; "_Rank_" is the unbound rank column
        /// set in DisplayResultsGrid.
        /// </summary>
        string sortColumn = "_Rank_";
        /// <summary>
        /// Maps a controller sort attribute name to the field of the grid column with a matching
        /// Name; any other name, or a column that is absent, gives "_Rank_". Example: "docSize"
        /// finds the column named "colSize" and uses its FieldName.
        /// </summary>
        private void SetSortColumnText(string name)
        {
            // Reset first so a name that matches no case does not keep the previous sort field.
            sortColumn = "_Rank_";
            switch(name)
            {
                case "created":
                    sortColumn = gridView.View.Columns.FirstOrDefault(c => c.Name == "colCreated")?.FieldName ?? "_Rank_";
                    break;
                case "modified":
                    sortColumn = gridView.View.Columns.FirstOrDefault(c => c.Name == "colModified")?.FieldName ?? "_Rank_";
                    break;
                case "docOwner":
                    sortColumn = gridView.View.Columns.FirstOrDefault(c => c.Name == "colOwner")?.FieldName ?? "_Rank_";
                    break;
                case "docLastModifiedBy":
                    sortColumn = gridView.View.Columns.FirstOrDefault(c => c.Name == "colLastModifiedBy")?.FieldName ?? "_Rank_";
                    break;
                case "docCreatedBy":
                    sortColumn = gridView.View.Columns.FirstOrDefault(c => c.Name == "colCreatedBy")?.FieldName ?? "_Rank_";
                    break;
                case "docSize":
                    sortColumn = gridView.View.Columns.FirstOrDefault(c => c.Name == "colSize")?.FieldName ?? "_Rank_";
                    break;
                case "DocNameNoExt":
                    sortColumn = gridView.View.Columns.FirstOrDefault(c => c.Name == "colName")?.FieldName ?? "_Rank_";
                    break;
            }
        }

        /// <summary>
        /// Switches to the grid, hides the paging links and marks the grid as having more pages for
        /// scroll loading. It then looks up every result's entity by ID, fills the grid, sets rank
        /// and context columns and sorts. Exceptions are logged and the wait cursor is always
        /// restored.
        /// </summary>
        private void DisplayResultsGrid(List<ISearchResult> results)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                gridView.Visible = true;
                gridView.MorePages = true;
                this._nextLabel.Visible = false;
                this._prevLabel.Visible = false;
                listResultPanel.Visible = false;
                layoutPanel.Visible = false;
                gridView.BringToFront();

                // With no results the view is switched but no lookup or grid update is done.
                if (results.Count == 0) return;

                // Documents and shortcuts are looked up under different entity keys, so their ID
                // parameters are kept in separate single-key dictionaries.
                Dictionary<string, List<DDQueryParameter>> docPars = new Dictionary<string, List<DDQueryParameter>>()
                { { KnownDataDrivenEntities.DOCUMENT, new List<DDQueryParameter>() } };

                Dictionary<string, List<DDQueryParameter>> shortcutPars = new Dictionary<string, List<DDQueryParameter>>()
                { { KnownDataDrivenEntities.DOCUMENT_SHORTCUT, new List<DDQueryParameter>() } };

                foreach (ISearchResult result in results)
                {
                    // Each ID becomes one " = " parameter joined with " OR ", so one lookup
                    // matches any of the IDs in its list.
                    if (result.InfoDes.ModelId == KnownDataDrivenEntities.DOCUMENT_SHORTCUT)
                        shortcutPars[KnownDataDrivenEntities.DOCUMENT_SHORTCUT].Add(new DDQueryParameter(KnownDocumentAttributeRoles.ID, result.InfoDes.ID, " OR ", " = "));
                    else
                        docPars[KnownDataDrivenEntities.DOCUMENT].Add(new DDQueryParameter(KnownDocumentAttributeRoles.ID, result.InfoDes.ID, " OR ", " = "));
                }

                List<IDataDrivenInfo> docs = new List<IDataDrivenInfo>();

                // Documents are processed before shortcuts; an entity with no IDs makes no lookup.
                foreach(var pars in new List<Dictionary<string, List<DDQueryParameter>>> { docPars, shortcutPars })
                {
                    var key = pars.Keys.First();
                    if (pars[key].Count == 0) continue;
                    // Longer lists are split into batches of at most MAX_PARAMETERS. Example: with
                    // a limit of N and 2N+1 IDs, the stack gives three lookups of N, N and 1
                    // parameters. Popping takes IDs in reverse order, and the grid is sorted once
                    // all are added.
                    if (pars[key].Count > DDQueryParameter.MAX_PARAMETERS)
                    {
                        Stack<DDQueryParameter> toAdd = new Stack<DDQueryParameter>(pars[key]);
                        while (toAdd.Count != 0)
                        {
                            var newPars = new List<DDQueryParameter>();
                            for (int i = 0; i < DDQueryParameter.MAX_PARAMETERS && toAdd.Count != 0; i++)
                            {
                                newPars.Add(toAdd.Pop());
                            }
                            docs.AddRange(EntityUtil.Instance.FindInfo(key, newPars));
                        }
                    }
                    else
                        docs.AddRange(EntityUtil.Instance.FindInfo(key, pars[key]));

                }

                // The grid is emptied only after all lookups have finished, so a failed lookup
                // leaves the earlier rows shown.
                gridView.Clear();
                gridView.View.BeginUpdate();
                gridView.AddDataDrivenInfos(docs);

                // Keyed by entity ID; if two results share an ID, the later result's rank and
                // context win.
                Dictionary<int, object    > ranks     = new Dictionary<int, object>();
                Dictionary<int, object    > abstracts = new Dictionary<int, object>();

                foreach (ISearchResult result in results)
                {
                    ranks[result.InfoDes.ID]     = result.Rank;
                    // Removes bold tags from the context text so the grid shows plain text.
                    abstracts[result.InfoDes.ID] = result.Abstract.Replace("<B>", string.Empty).Replace("</B>", string.Empty);
                }

                // Rank and context go into unbound columns named "_Rank_" and "_Abstract_", with
                // captions "Rank" and "Search Context", matched to rows by ID.
                gridView.SetFieldValues("_Rank_",     "Rank",           UnboundColumnType.Decimal, ranks);
                gridView.SetFieldValues("_Abstract_", "Search Context", UnboundColumnType.String,  abstracts);

                // With no sort attribute the field from the previous call is kept.
                if (_controller.SortAttribute != null)
                {
                    SetSortColumnText(_controller.SortAttribute.Name);
                }
                
                // Always descending, whichever column was chosen: highest rank or latest date
                // first.
                gridView.Sort(sortColumn, ColumnSortOrder.Descending);
                gridView.View.EndUpdate();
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
        /// The shared SearchTextBox.CategorisedSearch flag, not a setting of this panel, chooses
        /// the grouped or flat tree.
        /// </summary>
        private void DisplayResultsList(List<ISearchResult> results)
        {
            if (Forms.SearchTextBox.CategorisedSearch)
            {
                DisplayCategorisedResultsList(results);
            }
            else
            {
                DisplayStandardResultsList(results);
            }
        }

        /// <summary>
        /// Builds a flat tree: a single search category root whose children are the results in the
        /// order given, each labelled with its client, case and document path.
        /// </summary>
        private void DisplayStandardResultsList(List<ISearchResult> results)
        {
            this.listResultPanel.Visible = true;
            this.gridView.Visible = false;
            this.layoutPanel.Visible = false;
            this.listResultPanel.BringToFront();

            // Shrinks the properties list when it is taller than the maximum share of the parent's
            // height (default 0.8), resetting it to the default share (default 0.25). Example:
            // parent 600 and list 500 exceeds 480, so the list becomes 150 high.
            if (this.Parent != null && this.propertiesListView.Height > Convert.ToInt32(this.Parent.Height * CMSConfigurationSettings.GetConfigDouble("cms.max.search.properties.percentage", 0.8)))
            {
                this.propertiesListView.Size = new Size(this.propertiesListView.Width, Convert.ToInt32(this.Parent.Height * CMSConfigurationSettings.GetConfigDouble("cms.default.search.properties.percentage", 0.25)));
            }
            try
            {
                // BeginUpdate is paired with EndUpdate in the finally block, so the tree is
                // redrawn even when building fails.
                listView.BeginUpdate();
                listView.Nodes.Clear();
                this.listView.IsSorted = false;
                Client.TreeView.TreeNodes.ClientCategoryTreeNode root = new Client.TreeView.TreeNodes.ClientCategoryTreeNode(DisplayType.Search);
                listView.Nodes.Add(root);
                // The root is initialised only after it is attached to the tree.
                root.Initialize();
                for (int i = 0; i < results.Count; i++)
                {
                    try
                    {
                        // Get path as a string, excluding files, folders and documents
                        StringBuilder builder = new StringBuilder();
                        // The path is built only from client, case and document parts, joined by
                        // backslashes. Example: parts ClientA, a folder and Case1 give
                        // "ClientA\Case1".
                        if (results[i].Path != null && results[i].Path.Parts != null)
                        {
                            foreach (ISearchPathPart part in results[i].Path.Parts)
                            {
                                if (part == null) continue;
                                if (!(part.Oid is IClientInfoDescriptor) &&
                                    !(part.Oid is ICaseInfoDescriptor) &&
                                    !(part.Oid is IDocumentInfoDescriptor))
                                {
                                    continue;
                                }
                                if (builder.Length != 0)
                                {
                                    builder.Append('\\');
                                }
                                builder.Append(part.PartDisplayName);
                            }
                        }

                        TreeNode node = null;
                        // Client nodes get the full client loader so their children can load when
                        // expanded.
                        if (results[i].InfoDes is IClientInfoDescriptor)
                        {
                            IClientInfoDescriptor client = results[i].InfoDes as IClientInfoDescriptor;
                            Client.TreeView.TreeNodes.ClientTreeNode n = new Client.TreeView.TreeNodes.ClientTreeNode(client, this.listView.DisplayClientFolders);
                            n.Loader = Client.TreeView.TreeNodes.FullClientLoader.Instance;
                            n.Initialize();
                            root.Nodes.Add(n);
                            node = n;
                        }
                        else if (results[i].InfoDes is ICaseInfoDescriptor)
                        {
                            ICaseInfoDescriptor aCase = results[i].InfoDes as ICaseInfoDescriptor;
                            // Closed cases get a closed-case node; open cases get a data-driven
                            // node that is handed the tree.
                            if (aCase.Closed)
                            {
                                ClosedCaseTreeNode n = new ClosedCaseTreeNode(aCase);
                                n.Initialize();
                                root.Nodes.Add(n);
                                node = n;
                            }
                            else
                            {
                                // The index that Add returns is used to fetch the node back for
                                // the path suffix.
                                int index = root.Nodes.Add(new CMS.Ui.DataDriven.TreeNodes.DataDrivenCaseSearchInstanceTreeNode(listView, aCase));
                                node = root.Nodes[index];
                            }
                        }
                        else if (results[i].InfoDes is IDocumentInfoDescriptor)
                        {
                            // Document nodes take this panel's action type and their text from
                            // DocumentTitleOrName; unlike the other node kinds they are not
                            // initialised here.
                            Client.TreeView.TreeNodes.DocumentTreeNode n = new Client.TreeView.TreeNodes.DocumentTreeNode();
                            n.ActionType = this.ActionType;
                            n.InfoDescriptor = results[i].InfoDes;
                            n.Text = DocumentHelper.DocumentTitleOrName(results[i].InfoDes.Name);
                            root.Nodes.Add(n);
                            node = n;
                        }
                        // A result of any other type makes no node and is skipped. Example:
                        // "Report" with path "ClientA\Case1" becomes "Report (ClientA\Case1)"; an
                        // empty path adds nothing.
                        if (node != null)
                        {
                            node.Text = string.Format("{0}{1}", node.Text, (builder.Length == 0 ? string.Empty : string.Concat(" (", builder.ToString(), ")")));
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one result is logged with its index and the loop carries on
                        // with the next result.
                        CMSLogger.Logger.WarnFormat("Failed to load result {0}:{1}", i, ex.Message);
                    }
                }

                // The root is expanded only when it has children.
                if (root.Nodes.Count != 0)
                {
                    root.Expand();
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Warn(ex);
            }
            finally
            {
                listView.EndUpdate();
            }
        }

        /// <summary>
        /// Builds a grouped tree: a search root holding client, case and document category nodes,
        /// each result placed under the node for its type and labelled with its path as in the flat
        /// tree.
        /// </summary>
        private void DisplayCategorisedResultsList(List<ISearchResult> results)
        {
            this.listResultPanel.Visible = true;
            this.gridView.Visible = false;
            this.layoutPanel.Visible = false;
            this.listResultPanel.BringToFront();

            if (this.Parent != null && this.propertiesListView.Height > Convert.ToInt32(this.Parent.Height * CMSConfigurationSettings.GetConfigDouble("cms.max.search.properties.percentage", 0.8)))
            {
                this.propertiesListView.Size = new Size(this.propertiesListView.Width, Convert.ToInt32(this.Parent.Height * CMSConfigurationSettings.GetConfigDouble("cms.default.search.properties.percentage", 0.25)));
            }
            try
            {
                listView.BeginUpdate();
                listView.Nodes.Clear();
                this.listView.IsSorted = false;
                Client.TreeView.TreeNodes.ClientCategoryTreeNode root = new Client.TreeView.TreeNodes.ClientCategoryTreeNode(DisplayType.Search);
                Client.TreeView.TreeNodes.ClientCategoryTreeNode clientCategoryNode = new Client.TreeView.TreeNodes.ClientCategoryTreeNode(DisplayType.Clients);
                Client.TreeView.TreeNodes.ClientCategoryTreeNode caseCategoryNode = new Client.TreeView.TreeNodes.ClientCategoryTreeNode(DisplayType.Cases);
                Client.TreeView.TreeNodes.ClientCategoryTreeNode docCategoryNode = new Client.TreeView.TreeNodes.ClientCategoryTreeNode(DisplayType.Documents);

                List<TreeNode> nodesToAdd = new List<TreeNode>();

                // A category node is attached to the root only when the label info has its key.
                // Results of a category whose key is absent are added to a node that is not in the
                // tree, so they do not appear.
                if (CategorisedSearchLabelInfo != null && CategorisedSearchLabelInfo.ContainsKey("CLIENT"))
                {
                    clientCategoryNode.ExtendLabelText(CategorisedSearchLabelInfo["CLIENT"]);
                    nodesToAdd.Add(clientCategoryNode);
                }
                if (CategorisedSearchLabelInfo != null && CategorisedSearchLabelInfo.ContainsKey("CASE"))
                {
                    caseCategoryNode.ExtendLabelText(CategorisedSearchLabelInfo["CASE"]);
                    nodesToAdd.Add(caseCategoryNode);
                }
                if (CategorisedSearchLabelInfo != null && CategorisedSearchLabelInfo.ContainsKey("DOCUMENT"))
                {
                    docCategoryNode.ExtendLabelText(CategorisedSearchLabelInfo["DOCUMENT"]);
                    nodesToAdd.Add(docCategoryNode);
                }

                // Category nodes are attached before the root joins the tree, and the root is
                // initialised after that.
                root.Nodes.AddRange(nodesToAdd.ToArray());
                listView.Nodes.Add(root);
                root.Initialize();

                // All three category nodes are initialised, whether or not they were attached.
                clientCategoryNode.Initialize();
                caseCategoryNode.Initialize();
                docCategoryNode.Initialize();
                for (int i = 0; i < results.Count; i++)
                {
                    try
                    {
                        // Get path as a string, excluding files, folders and documents
                        StringBuilder builder = new StringBuilder();
                        if (results[i].Path != null && results[i].Path.Parts != null)
                        {
                            foreach (ISearchPathPart part in results[i].Path.Parts)
                            {
                                if (part == null) continue;
                                if (!(part.Oid is IClientInfoDescriptor) &&
                                    !(part.Oid is ICaseInfoDescriptor) &&
                                    !(part.Oid is IDocumentInfoDescriptor))
                                {
                                    continue;
                                }
                                if (builder.Length != 0)
                                {
                                    builder.Append('\\');
                                }
                                builder.Append(part.PartDisplayName);
                            }
                        }

                        TreeNode node = null;
                        if (results[i].InfoDes is IClientInfoDescriptor)
                        {
                            IClientInfoDescriptor client = results[i].InfoDes as IClientInfoDescriptor;
                            Client.TreeView.TreeNodes.ClientTreeNode n = new Client.TreeView.TreeNodes.ClientTreeNode(client, this.listView.DisplayClientFolders);
                            n.Loader = Client.TreeView.TreeNodes.FullClientLoader.Instance;
                            n.Initialize();
                            clientCategoryNode.Nodes.Add(n);
                            node = n;
                        }
                        else if (results[i].InfoDes is ICaseInfoDescriptor)
                        {
                            ICaseInfoDescriptor aCase = results[i].InfoDes as ICaseInfoDescriptor;
                            if (aCase.Closed)
                            {
                                ClosedCaseTreeNode n = new ClosedCaseTreeNode(aCase);
                                n.Initialize();
                                caseCategoryNode.Nodes.Add(n);
                                node = n;
                            }
                            else
                            {
                                int index = caseCategoryNode.Nodes.Add(new CMS.Ui.DataDriven.TreeNodes.DataDrivenCaseSearchInstanceTreeNode(listView, aCase));
                                node = caseCategoryNode.Nodes[index];
                            }
                        }
                        else if (results[i].InfoDes is IDocumentInfoDescriptor)
                        {
                            Client.TreeView.TreeNodes.DocumentTreeNode n = new Client.TreeView.TreeNodes.DocumentTreeNode();
                            n.ActionType = this.ActionType;
                            n.InfoDescriptor = results[i].InfoDes;
                            n.Text = DocumentHelper.DocumentTitleOrName(results[i].InfoDes.Name);
                            docCategoryNode.Nodes.Add(n);
                            node = n;
                        }
                        if (node != null)
                        {
                            node.Text = string.Format("{0}{1}", node.Text, (builder.Length == 0 ? string.Empty : string.Concat(" (", builder.ToString(), ")")));
                        }
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.WarnFormat("Failed to load result {0}:{1}", i, ex.Message);
                    }
                }

                // Each level is expanded only when it has children, so empty categories stay
                // collapsed.
                if (root.Nodes.Count != 0)
                {
                    root.Expand();
                }
                if (clientCategoryNode.Nodes.Count != 0)
                {
                    clientCategoryNode.Expand();
                }
                if (caseCategoryNode.Nodes.Count != 0)
                {
                    caseCategoryNode.Expand();
                }
                if (docCategoryNode.Nodes.Count != 0)
                {
                    docCategoryNode.Expand();
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Warn(ex);
            }
            finally
            {
                listView.EndUpdate();
            }
        }

        /// <summary>
        /// Posts the label building to the captured context and returns at once; this catch covers
        /// only the Post call, not errors raised later while the labels are built. Each result gets
        /// one label in its own fixed-height row, in result order.
        /// </summary>
        private void DisplayResultsDetails(List<ISearchResult> results)
        {
            try
            {
                syncContext.Post(delegate
                {
                    this.layoutPanel.Visible = true;
                    this.gridView.Visible = false;
                    this.listResultPanel.Visible = false;
                    this.layoutPanel.BringToFront();
                    this.layoutPanel.SuspendLayout();
                    // Clear also resets paging links, row styles and tree nodes, except in grid
                    // mode, where it clears the grid instead.
                    Clear();
                    this.results = new List<SearchResultsLabel>();
                    this.layoutPanel.RowCount = results.Count;
                    for (int i = 0; i < results.Count; i++)
                    {
                        ISearchResult result = results[i];
                        SearchResultsLabel resultsLabel = new SearchResultsLabel();

                        // configView turns the link action on; disableAllMenuOptions then
                        // overrides it to off, whatever configView is.
                        if (this.configView)
                        {
                            resultsLabel.LinkClickActionEnabled = true;
                        }

                        if (this.disableAllMenuOptions)
                        {
                            resultsLabel.LinkClickActionEnabled = false;
                        }

                        // Clicks are forwarded to the Clicked event only outside the config view
                        // and when menus are not disabled.
                        if (!this.configView && !this.disableAllMenuOptions)
                        {
                            resultsLabel.LabelClicked += new ItemEventHandler(OnLabelClicked);
                        }
                        resultsLabel.DisableAllPopUpMenuOptions = this.disableAllMenuOptions;
                        resultsLabel.CheckBoxes = this.checkboxes;
                        resultsLabel.ActionType = actionType;
                        // Alternating shading: rows 0, 2 and 4 are white and rows 1, 3 and 5 take
                        // the system control colour.
                        resultsLabel.DefaultColor = (i == 0 || i % 2 == 0) ? Color.White : SystemColors.Control;
                        resultsLabel.Dock = DockStyle.Fill;
                        resultsLabel.Width = this.Width;

                        // Handlers are hooked before SearchResult is assigned, so the label can
                        // report events for this result.
                        resultsLabel.ResultSelectedEvent += OnResultSelected;
                        resultsLabel.SearchResult = result;
                        resultsLabel.ItemCheckChanged += new ItemCheckedEventHandler(OnResultCheckChanged);
                        // Each label is placed in column 0 at its own row index, which
                        // OnResultSelected reads back by position.
                        this.layoutPanel.Controls.Add(resultsLabel, 0, i);
                        this.results.Add(resultsLabel);
                        // Each row gets an absolute height equal to its label's height.
                        this.layoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, resultsLabel.Height));
                    }

                    // A zero-height label is added without a cell, so it takes the next free cell
                    // after the last result.
                    Label l = new Label();
                    l.Height = 0;
                    this.layoutPanel.Controls.Add(l);

                    this.layoutPanel.ResumeLayout(true);
                    this.layoutPanel.AutoScroll = false;
                    this.layoutPanel.AutoScroll = true;

                    // Scrolls back to the first control so a new result set starts at the top.
                    if (this.layoutPanel.Controls.Count > 0)
                    {
                        this.layoutPanel.ScrollControlIntoView(this.layoutPanel.Controls[0]);
                    }
                }, null);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Grid mode, the same test as in the constructor, clears only the grid; the other views
        /// have their links, results text, rows, tree nodes and labels reset.
        /// </summary>
        public void Clear()
        {
            if (!CMSConfigurationSettings.GetConfigBoolean("cms.search.list", true) && !this.configView)
            {
                gridView.Clear();
            }
            else
            {
                try
                {
                    this._nextLabel.Enabled = false;
                    this._prevLabel.Enabled = false;
                    this._resultsLabel.Text = string.Empty;
                    // Setting RowCount to 0 and then 1 leaves a single row for the next results.
                    this.layoutPanel.RowCount = 0;
                    this.layoutPanel.RowCount = 1;
                    this.layoutPanel.RowStyles.Clear();
                    this.layoutPanel.ColumnStyles.Clear();
                    this.listView.Nodes.Clear();

                    ClearControls();
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Acts on the grid's view whichever result view is shown.
        /// </summary>
        public void ShowLoadingPanel()
        {
            this.gridView.View.ShowLoadingPanel();
        }

        public void HideLoadingPanel()
        {
            this.gridView.View.HideLoadingPanel();
        }
        #endregion
        #region Helper methods
        /// <summary>
        /// Depth-first walk that adds the descriptor of every checked InfoTreeNode, then descends
        /// into its children whether or not it is checked.
        /// </summary>
        private void AddCheckedNodes(TreeNodeCollection collection, ref List<IDDInfoDescriptor> infos)
        {
            foreach (TreeNode tn in collection)
            {
                if (tn is Ui.Case.TreeNodes.InfoTreeNode && tn.Checked)
                {
                    infos.Add((tn as Ui.Case.TreeNodes.InfoTreeNode).InfoDescriptor);
                }
                AddCheckedNodes(tn.Nodes, ref infos);
            }
        }
        #endregion 
        #region Event handlers       
        private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                LinkLabel label = sender as LinkLabel;
                // With no subscriber the Invoke throws, and the catch logs it.
                SearchPageSelected.Invoke(label.Text);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Forwards a label's check change unchanged.
        /// </summary>
        private void OnResultCheckChanged(IDDInfoDescriptor oid, bool isChecked)
        {
            if (ItemCheckChanged != null)
            {
                ItemCheckChanged(oid, isChecked);
            }
        }

        private void OnDisplayResultsListChecked(object sender, TreeViewEventArgs e)
        {
            // Only document nodes are reported, and only while checkboxes are on; client and case
            // nodes can still be checked but raise nothing.
            if (ItemCheckChanged != null && this.checkboxes)
            {
                if (!(e.Node is Client.TreeView.TreeNodes.DocumentTreeNode)) return;
                ItemCheckChanged((e.Node as Client.TreeView.TreeNodes.DocumentTreeNode).InfoDescriptor, e.Node.Checked);
            }
        }

        /// <summary>
        /// A height of 1 collapses the hierarchy panel rather than removing it, as at start-up.
        /// </summary>
        private void OnContainerHide(object sender, EventArgs e)
        {
            this.container.TopPanel.Visible = false;
            this.container.TopPanel.Height = 1;
        }

        /// <summary>
        /// Shows the result in the hierarchy panel at the stored height, or half of this panel's
        /// height when none is stored. Example: a 400 high panel with no stored height gives 200.
        /// </summary>
        public void ShowInHierarchy(IDDInfoDescriptor oid)
        {
            this.container.AddSearchResult(oid);
            this.container.TopPanel.Visible = true;
            this.container.TopPanel.Height = (_preferences.HIERARCHY_PANEL_HEIGHT > 0) ? _preferences.HIERARCHY_PANEL_HEIGHT : this.Height / 2;
        }

        /// <summary>
        /// Reads the stored hierarchy height and the properties list's layout. A missing key leaves
        /// the height at 0. A stored text that does not parse makes TryParse give 0, which, like
        /// any value at or below 0, becomes 100. Example: "abc" gives 100 and "250" gives 250.
        /// </summary>
        private void LoadPreferences()
        {
            Dictionary<string, object> prefs = PreferenceController.Instance.ReadPreferences(Preferences.LIST_SEARCH);
            if (prefs.ContainsKey(Preferences.HIERARCHY_PANEL_HEIGHT_KEY))
            {
                int height = 100;
                int.TryParse((string)prefs[Preferences.HIERARCHY_PANEL_HEIGHT_KEY], out height);
                if (height <= 0)
                {
                    height = 100;
                }

                _preferences.HIERARCHY_PANEL_HEIGHT = height;
            }
            this.propertiesListView.Initialise();
            this.propertiesListView.LoadPreferences("searchResultsListView");
        }

        /// <summary>
        /// Writes the current hierarchy height and the properties list's layout under the same
        /// "searchResultsListView" name that LoadPreferences reads.
        /// </summary>
        private void SavePreferences()
        {
            Dictionary<string, object> prefs = new Dictionary<string, object>();
            prefs.Add(Preferences.HIERARCHY_PANEL_HEIGHT_KEY, _preferences.HIERARCHY_PANEL_HEIGHT);
            PreferenceController.Instance.SavePreferences(prefs);
            this.propertiesListView.SavePreferences("searchResultsListView");
        }

        /// <summary>
        /// Saves preferences on every Dispose call, then stops the grid's event sink and drops the
        /// grid, so GridView, Preview and DocumentMenuFactory cannot be used afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.SavePreferences();
            if (gridView != null)
            {
                if (gridView.EventSink != null)
                {
                    gridView.EventSink.Stop();
                    gridView.EventSink = null;
                }

                gridView = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Keeps the dragged height in memory; it is written out only when the panel is disposed.
        /// </summary>
        private void OnContainerSplitterMoved(object sender, SplitterEventArgs e)
        {
            _preferences.HIERARCHY_PANEL_HEIGHT = this.container.TopPanel.Height;
        }

        /// <summary>
        /// Set while a scroll page loads, so scroll events that arrive during the await are ignored
        /// rather than loading the same page again.
        /// </summary>
        bool isAdding = false;
        /// <summary>
        /// Appends the controller's next page to the grid when the grid reports scrolling down. The
        /// page is fetched on the UI thread, and only the document lookup runs on a pool thread.
        /// Rank and context are set as in DisplayResultsGrid, but all IDs go through a single
        /// GetDocuments call with no shortcut lookup or batching.
        /// </summary>
        private async void OnDataGridScrollDownEvent(object sender, EventArgs e)
        {
            if (isAdding) return;
            Cursor.Current = Cursors.WaitCursor;
            isAdding = true;
            var nextPage = _controller.GetNextPage();
            // On the last page the grid is told there are no more pages; this page is still added.
            if (nextPage.IsLastPage) gridView.MorePages = false;
            // The top row is saved before adding and restored afterwards, so the user's scroll
            // position does not jump.
            int rowIndex = gridView.View.TopRowIndex;
            var docs = await System.Threading.Tasks.Task.Run(() => new List<IDataDrivenInfo>(DocumentMgmtSessionSingleton.MasterSession.GetDocuments(nextPage.Results.Select(r => r.InfoDes.ID).ToList())));

            gridView.View.BeginUpdate();
            gridView.AddDataDrivenInfos(docs);

            Dictionary<int, object> ranks = new Dictionary<int, object>();
            Dictionary<int, object> abstracts = new Dictionary<int, object>();

            foreach (ISearchResult result in nextPage.Results)
            {
                ranks[result.InfoDes.ID] = result.Rank;
                abstracts[result.InfoDes.ID] = result.Abstract.Replace("<B>", string.Empty).Replace("</B>", string.Empty);
            }

            gridView.SetFieldValues("_Rank_", "Rank", UnboundColumnType.Decimal, ranks);
            gridView.SetFieldValues("_Abstract_", "Search Context", UnboundColumnType.String, abstracts);
            gridView.View.TopRowIndex = rowIndex;
            gridView.View.EndUpdate();
            isAdding = false;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Reports only the first selected row, wrapped as a document descriptor; an empty
        /// selection or no subscriber raises nothing.
        /// </summary>
        private void OnSelectedGridDocumentChanged(List<IDataDrivenInfo> infos)
        {
            if (infos.Count == 0 || Clicked == null) return;
            Clicked.Invoke(new CMS.Business.Doc.Impl.DocumentInfoDescriptor(infos[0] as IDocumentInfo), EventArgs.Empty);
        }
        /// <summary>
        /// Walks every table row, raises SearchResultSelected for each label whose ID matches, and
        /// deselects any other selected label, so at most the matching results stay selected. Any
        /// exception is logged.
        /// </summary>
        private void OnResultSelected(IDDInfoDescriptor result)
        {
            try
            {
                for (int i = 0; i < this.layoutPanel.RowCount; i++)
                {
                    SearchResultsLabel label = this.layoutPanel.GetControlFromPosition(0, i) as SearchResultsLabel;
                    if (label.SearchResult.InfoDes.ID == result.ID && SearchResultSelected != null)
                    {
                        SearchResultSelected(label.SearchResult);
                    }

                    if (label.Selected && label.SearchResult.InfoDes.ID != result.ID)
                    {
                        label.Deselect();
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

        }
        #region Drop down menu and tree nodes events
        /// <summary>
        /// When the listview is selected the pop menu is displayed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnPopup(object sender, MouseEventArgs e)
        {
            // Only the right button opens the menu.
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            if (this.listView.SelectedNode == null)
            {
                return;
            }

            CMS.Ui.Case.TreeNodes.InfoTreeNode node = this.listView.SelectedNode as CMS.Ui.Case.TreeNodes.InfoTreeNode;
            // Nodes that are not InfoTreeNodes, such as category nodes, get no menu.
            if (node == null)
            {
                return;
            }

            System.Collections.ArrayList menuCommands = new System.Collections.ArrayList();
            foreach (CMS.Ui.MenuCommands.CMSMenuCommand menuCommand in node.MenuCommands)
            {
                menuCommands.Add(menuCommand);
            }

            if (node is Client.TreeView.TreeNodes.ClientTreeNode)
            {
                Client.TreeView.TreeNodes.ClientTreeNode clientNode = node as Client.TreeView.TreeNodes.ClientTreeNode;
                menuCommands.AddRange(CMS.Ui.MenuCommands.FindForClientMenuCommandManager.Instance.GetMenuCommands(clientNode.InfoDescriptor as IClientInfoDescriptor));
            }

            CMS.Ui.MenuCommands.PopupMenu mnuPrintCommand = new CMS.Ui.MenuCommands.PopupMenu();
            mnuPrintCommand.MenuCommands.AddRange(CMS.Ui.SnapIn.SnapInManager.Instance.GetSnapInMenuCommands(node.SnapInObject, menuCommands));
            mnuPrintCommand.TrackPopup(this.listView, this.listView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
        }

        private void OnLabelClicked(IDDInfoDescriptor desc)
        {
            if (Clicked != null)
            {
                Clicked(desc, EventArgs.Empty);
            }
        }

        /// <summary>
        /// When a tree node is expanded it starts loading
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnExpanded(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                if (e.Node is FolderTreeNode)
                {
                    (e.Node as FolderTreeNode).Load();
                    return;
                }

                if (e.Node is DocumentTreeNode)
                {
                    (e.Node as DocumentTreeNode).Load();
                    return;
                }
                (e.Node as CMS.Ui.Case.TreeNodes.InfoTreeNode).Load();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        /// <summary>
        /// When a tree node is selected it sets the context menuCommands available based on the tree node
        /// type.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnAfterInfoSelect(object sender, TreeViewEventArgs e)
        {
            if (CMS.Ui.Desktop.DesktopMdiParent.Instance == null)
            {
                return;
            }

            if (e.Node is FolderTreeNode)
            {
                return;
            }

            CMS.Ui.Case.TreeNodes.InfoTreeNode node = (e.Node as CMS.Ui.Case.TreeNodes.InfoTreeNode);
            if (node == null)
            {
                return;
            }

            CMS.Ui.Desktop.DesktopMdiParent.Instance.SetOptions(node.GetType().ToString(), node.MenuCommands);

        }

        /// <summary>
        /// Shows summary properties for the selected node according to its type; nodes of other
        /// types leave the list as it is.
        /// </summary>
        public void OnInfoSelect(object sender, TreeViewEventArgs e)
        {
            if (listView.SelectedNode is Client.TreeView.TreeNodes.ClientTreeNode
            || listView.SelectedNode is Client.TreeView.TreeNodes.MyClientTreeNode)
            {
                OnClientTreeNodeSelect();
            }
            else if (listView.SelectedNode is ClosedCaseTreeNode)
            {
                OnClosedCaseTreeNodeSelect();
            }
            else if (listView.SelectedNode is Case.TreeNodes.CaseInstanceTreeNode)
            {
                OnCaseTreeNodeSelect();
            }
            else if (listView.SelectedNode is Client.TreeView.TreeNodes.DocumentTreeNode)
            {
                OnDocumentTreeNodeSelect();
            }
        }

        private void OnClientTreeNodeSelect()
        {
            IClientInfoDescriptor client = (this.listView.SelectedNode as Client.TreeView.TreeNodes.ClientTreeNode).InfoDescriptor as IClientInfoDescriptor;
            ShowDisplayProperties(EntityUtil.GetSummaryAttributes(client.ModelId, client.ID));
        }

        private void OnCaseTreeNodeSelect()
        {
            ICaseInfoDescriptor caseInfo = (this.listView.SelectedNode as CaseInstanceTreeNode).InfoDescriptor as ICaseInfoDescriptor;
            ShowDisplayProperties(EntityUtil.GetSummaryAttributes(caseInfo.ModelId, caseInfo.ID));
        }

        /// <summary>
        /// The closed-case node's descriptor is used only for its ID; the case is fetched again to
        /// get the model ID for the summary lookup. If it is not found, an error is logged and the
        /// list is left unchanged.
        /// </summary>
        private void OnClosedCaseTreeNodeSelect()
        {
            ClosedCaseTreeNode closedCase = this.listView.SelectedNode as ClosedCaseTreeNode;
            if (closedCase == null) return;
            ICaseInfoDescriptor caseInfo = closedCase.ClosedCase;
            CaseInfo origCase = BusinessAdapter.Instance.Case.GetCaseByCaseID(caseInfo.ID) as CaseInfo;
            if (origCase == null)
            {
                CMSLogger.Logger.Error("ClientCaseViewer::OnCaseTreeNodeSelect-Case is null");
                return;
            }
            ShowDisplayProperties(EntityUtil.GetSummaryAttributes(origCase.ModelId, origCase.ID));
        }

        private delegate void ThreadSafeShowDisplayProperties(Dictionary<string, string> displayProperties);
        /// <summary>
        /// Raises Clicked with the document descriptor, loads the document to show its properties,
        /// and then raises SearchResultSelected with a result built here with an empty abstract and
        /// a one-part path. A missing descriptor or document stops it early.
        /// </summary>
        private void OnDocumentTreeNodeSelect()
        {
            IDocumentInfoDescriptor doc = (this.listView.SelectedNode as Client.TreeView.TreeNodes.DocumentTreeNode).InfoDescriptor as IDocumentInfoDescriptor;
            if (doc == null) return;

            if (Clicked != null)
            {
                Clicked(doc, EventArgs.Empty);
            }
            IDocumentInfo info = DocumentMgmtSessionSingleton.MasterSession.GetDocument(doc.ID, null);
            if (info == null) return;
            var props = Ui.Doc.Controller.DocumentController.GetDisplayProperties(info);

            // Need to use Invoke rather than begininvoke because begininvoke seems to mess with the listviewitem images
            if (this.propertiesListView.InvokeRequired)
            {
                this.propertiesListView.Invoke(new ThreadSafeShowDisplayProperties(ShowDisplayProperties), new object[] { props });
            }
            else
            {
                ShowDisplayProperties(props);
            }

            if (SearchResultSelected != null)
            {
                SearchResultSelected(new SearchResult()
                    {
                        InfoDes = doc,
                        Abstract = string.Empty,
                        Path = new SearchPath(new List<ISearchPathPart>() { new SearchPathPart(doc.Name, doc) }),
                        Description = string.Empty
                    });
            }
        }

        /// <summary>
        /// Replaces the list with one two-column row, key then value, per property, in the
        /// dictionary's key order.
        /// </summary>
        private void ShowDisplayProperties(Dictionary<string, string> displayProperties)
        {
            this.propertiesListView.Items.Clear();
            foreach (string key in displayProperties.Keys)
            {
                string value = displayProperties[key];
                this.propertiesListView.Items.Add(new ListViewItem(new String[] { key, value }));
            }
        }

        /// <summary>
        /// Signature for the check events raised by labels and by this panel.
        /// </summary>
        public delegate void ItemCheckedEventHandler(IDDInfoDescriptor oid, bool isChecked);
        public delegate void ItemEventHandler(IDDInfoDescriptor desc);
        public delegate void ThreadSafeTreeNodeMethod(object[] args);
        #endregion

        /// <summary>
        /// Disables the paging links and removes every label control from the table; rows and
        /// styles are left for Clear to reset. Exceptions are logged.
        /// </summary>
        private void ClearControls()
        {
            try
            {
                this._prevLabel.Enabled = false;
                this._nextLabel.Enabled = false;
                this.layoutPanel.SuspendLayout();
                this.layoutPanel.Controls.Clear();
                this.layoutPanel.PerformLayout();
                this.layoutPanel.ResumeLayout(true);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// True for every mode except grid mode, which loads further pages by scrolling instead of
        /// through the links.
        /// </summary>
        public bool DisplayNextPrevLabels()
        {
            return configView || CMSConfigurationSettings.GetConfigBoolean("cms.search.list", true);
        }

        #endregion
    }
}

namespace CMS.Ui.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using CMS.Business.DataDriven;
    using CMS.Business.Search;
    using CMS.Ui.Client;
    /// <summary>
    /// The list search's frame: the results in the main panel and, above a splitter, a panel that shows a chosen
    /// result within its clients and cases until its hide button is pressed.
    /// </summary>
    public class ListSearchPanelContainer : UserControl
    {
        /// <summary>
        /// Tree placed in the top panel; it lists whatever AddSearchResult last put into it.
        /// </summary>
        private readonly SearchResultsPanel hierarchyPanel = new SearchResultsPanel();

        /// <summary>
        /// MainPanel is added first and TopPanel last; docking runs from the last added, so
        /// TopPanel takes the top edge, the splitter sits under it and MainPanel fills the rest.
        /// Inside TopPanel the hide button, added last, docks above the tree.
        /// </summary>
        public ListSearchPanelContainer()
        {
            MainPanel = new Panel { Dock = DockStyle.Fill };
            Splitter = new Splitter { Dock = DockStyle.Top };
            TopPanel = new Panel { Dock = DockStyle.Top };
            HideButton = new Button { Text = "Hide", Dock = DockStyle.Top };
            hierarchyPanel.Dock = DockStyle.Fill;
            TopPanel.Controls.Add(hierarchyPanel);
            TopPanel.Controls.Add(HideButton);
            Controls.Add(MainPanel);
            Controls.Add(Splitter);
            Controls.Add(TopPanel);
        }

        public Panel TopPanel { get; private set; }

        public Panel MainPanel { get; private set; }

        public Splitter Splitter { get; private set; }

        public Button HideButton { get; private set; }

        /// <summary>
        /// Shows the result in the top panel's tree, under its client and case.
        /// </summary>
        public void AddSearchResult(IDDInfoDescriptor oid)
        {
            // Replaces the tree's contents with one result wrapping the descriptor, so each call
            // shows only the latest result.
            hierarchyPanel.SearchObjects = new List<ISearchResult> { new SearchResult { InfoDes = oid } };
        }
    }
}
