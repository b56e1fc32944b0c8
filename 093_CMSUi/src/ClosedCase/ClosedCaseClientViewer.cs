/*
 * Shows closed cases in a tree grouped by case category, with a list under the tree that shows
 * summary attributes of the selected client or closed case. The constructor lays out the controls,
 * hooks the tree events and then builds the category nodes, and each category node fills in its
 * own subtree. Selecting a node feeds both the properties list and the desktop menu options.
 * Right-clicking builds a popup menu from the node's commands plus any snap-in commands, and child
 * nodes are loaded just before a node expands. An event sink created here keeps the tree in step
 * with case and client notifications until Shutdown unregisters it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Crownwood.DotNetMagic.Controls;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Client;
using CMS.Ui.Client.TreeView;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Ui.Client.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.ClosedCase.TreeView;
using CMS.Ui.Notification;
using CMS.Ui.ClosedCase.TreeNodes;
using CMS.Ui.Util;

using log4net;
using System.Collections.Generic;
using CMS.Business;
using CMS.Business.Util;
using CMS.Config;
using CMS.Util;
using System.Threading;

namespace CMS.Ui.ClosedCase
{
    public class ClosedCaseClientViewer : UserControl, IViewer
    {
        #region instance variables
        protected ClosedCaseClientViewerEventSink eventSink = null;
        protected ClosedCaseClientTreeView innerTreeView;
        protected System.ComponentModel.IContainer components;
        private ColumnHeader nameColumnHeader;
        private ColumnHeader valueColumnHeader;
        private PropertiesListView propertiesListView;
        private Splitter splitter1;

        private void InitializeComponent()
        {
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.innerTreeView = new CMS.Ui.ClosedCase.TreeView.ClosedCaseClientTreeView();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.valueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.propertiesListView = new CMS.Ui.Forms.PropertiesListView();
            this.SuspendLayout();
            //
            // splitter1
            //
            this.splitter1.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 450);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(288, 3);
            this.splitter1.TabIndex = 4;
            this.splitter1.TabStop = false;
            //
            // innerTreeView
            //
            this.innerTreeView.Dock = DockStyle.Fill;
            this.innerTreeView.ImageIndex = -1;
            this.innerTreeView.Location = new Point(0, 0);
            this.innerTreeView.Name = "innerTreeView";
            this.innerTreeView.SelectedImageIndex = -1;
            this.innerTreeView.Size = new Size(10, 10);
            this.innerTreeView.Sorted = true;
            this.innerTreeView.TabIndex = 0;
            //
            // propertiesListView
            //
            this.propertiesListView.Columns.AddRange(
                            new ColumnHeader[] { this.nameColumnHeader,
                                                        this.valueColumnHeader});

            this.nameColumnHeader.Text = "Name";
            this.nameColumnHeader.Width = 80;
            this.nameColumnHeader.Name = "name";

            this.valueColumnHeader.Text = "Value";
            this.valueColumnHeader.Width = 208;
            this.valueColumnHeader.Name = "value";

            this.propertiesListView.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.propertiesListView.FullRowSelect = true;
            this.propertiesListView.GridLines = true;
            this.propertiesListView.Location = new System.Drawing.Point(0, 453);
            this.propertiesListView.Name = "propertiesListView";
            this.propertiesListView.Size = new System.Drawing.Size(288, 96);
            this.propertiesListView.TabIndex = 3;
            this.propertiesListView.View = System.Windows.Forms.View.Details;

            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                            this.innerTreeView,
                                            this.splitter1,
                                            this.propertiesListView});
            this.Name = "ClientCaseViewer";
            this.Size = new System.Drawing.Size(288, 528);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Runs after InitializeComponent because it needs the tree that call creates. Both
        /// AfterSelect handlers fire on each selection in subscription order: the properties list
        /// is refreshed first and the desktop menu second.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.innerTreeView.ImageList = CMSImageList.Instance.Icons;
            this.innerTreeView.MouseUp += new MouseEventHandler(OnPopup);
            this.innerTreeView.BeforeExpand += new TreeViewCancelEventHandler(OnExpanded);
            this.innerTreeView.AfterSelect += new TreeViewEventHandler(OnClosedCaseClientSelect);
            this.innerTreeView.AfterSelect += new TreeViewEventHandler(OnAfterClientSelect);
        }

        internal PropertiesListView PropertiesListView
        {
            get { return this.propertiesListView; }
        }

        /// <summary>
        /// Exposes the tree itself, which implements IClientFind, as the find source.
        /// </summary>
        public IClientFind FindSource
        {
            get { return this.innerTreeView; }
        }
        #endregion

        #region construction & destruction
        /// <summary>
        /// Order matters: InitializeData hooks the sink to the tree and fills the tree, so the tree
        /// must already exist and be set up.
        /// </summary>
        public ClosedCaseClientViewer()
        {
            InitializeComponent();
            CustomInitializeComponent();
            InitializeData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region implementation

        /// <summary>
        /// The tree's Viewer is set before the sink is created because the sink calls back through
        /// it to refresh the properties list. SynchronizationContext.Current is read on the thread
        /// running the constructor and handed to the sink's base class.
        /// </summary>
        protected virtual void InitializeData()
        {
            // Instantiate the event sink
            this.innerTreeView.Viewer = this;
            this.eventSink = new ClosedCaseClientViewerEventSink(this.innerTreeView, SynchronizationContext.Current);
            this.eventSink.Initialize();

            // Keys ignore case, so models with categories "A" and "a" share one category node, and
            // each distinct category is added to the tree once.
            Dictionary<string, ClosedCategoryTreeNode> categoryTreeNodes = new Dictionary<string, ClosedCategoryTreeNode>(StringComparer.OrdinalIgnoreCase);
            // First Add the category
            foreach (IDataDrivenCaseModel closedCaseModel in DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true).Values)
            {
                if (!categoryTreeNodes.ContainsKey(closedCaseModel.Category))
                {
                    categoryTreeNodes[closedCaseModel.Category] = new ClosedCategoryTreeNode(closedCaseModel.Category);
                    innerTreeView.Nodes.Add(categoryTreeNodes[closedCaseModel.Category]);
                }
            }

            // Initialize each tree node to add it's respective DD trees.
            foreach (ClosedCategoryTreeNode clientCatTreeNode in innerTreeView.Nodes)
            {
                // Second pass, after every category node exists: each node builds its own subtree.
                clientCatTreeNode.Initialize();
            }
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Shrinks an oversized list on load. With a parent 100 pixels high and the 0.8
            // default, the limit is 80; the 96-pixel list exceeds it and is resized to 100 × 0.25
            // = 25. With a parent 400 high, the limit is 320 and nothing changes.
            if (this.Parent != null && this.propertiesListView.Height > Convert.ToInt32(this.Parent.Height * CMSConfigurationSettings.GetConfigDouble("cms.max.search.properties.percentage", 0.8)))
            {
                this.propertiesListView.Size = new Size(this.propertiesListView.Width, Convert.ToInt32(this.Parent.Height * CMSConfigurationSettings.GetConfigDouble("cms.default.search.properties.percentage", 0.25)));
            }
        }

        /// <summary>
        /// Forces the currently selected node to redisplay its properties
        /// </summary>
        public void InvalidateProperties()
        {
            if (innerTreeView.SelectedNode == null)
            {
                return;
            }
            // Replays the selection handler with the current node so the list shows freshly
            // fetched data.
            OnClosedCaseClientSelect(this, new TreeViewEventArgs(innerTreeView.SelectedNode, TreeViewAction.Unknown));
        }

        public void OnClosedCaseClientSelect(object sender, TreeViewEventArgs e)
        {
            // Client nodes and closed-case nodes each get their own summary; any other node type
            // leaves the list as it was.
            if (innerTreeView.SelectedNode as ClientTreeNode != null || innerTreeView.SelectedNode as MyClientTreeNode != null)
            {
                OnClientTreeNodeSelect();
            }
            else if (innerTreeView.SelectedNode as ClosedCaseTreeNode != null)
            {
                OnClosedCaseTreeNodeSelect();
            }
        }
        
        private void OnClientTreeNodeSelect()
        {
            var selectedClient = (innerTreeView.SelectedNode as ClientTreeNode).InfoDescriptor;
            ShowDisplayProperties(EntityUtil.GetSummaryAttributes(KnownDataDrivenEntities.CLIENT, selectedClient.ID));
        }

        private void OnClosedCaseTreeNodeSelect()
        {
            ICaseInfoDescriptor caseInfoDescriptor = (innerTreeView.SelectedNode as ClosedCaseTreeNode).ClosedCase;
            // Fetches the full case again by ID to get its model id. If the lookup gives nothing
            // that is a CaseInfo, the list is left unchanged.
            CaseInfo selectedClosedCase = BusinessAdapter.Instance.Case.GetCaseByCaseID(caseInfoDescriptor.ID) as CaseInfo;
            if (selectedClosedCase != null)
            {
                ShowDisplayProperties(EntityUtil.GetSummaryAttributes(selectedClosedCase.ModelId, selectedClosedCase.ID));
            }
        }

        private void ShowDisplayProperties(Hashtable displayProperties)
        {
            propertiesListView.Items.Clear();
            foreach (string n in displayProperties.Keys)
            {
                string v = (string)displayProperties[n];
                propertiesListView.Items.Add(new ListViewItem(new string[] { n, v }));
            }

            // The height fits the rows: 21 plus 15 per item, with one extra row. So 4 items give
            // 21 + 5 × 15 = 96 pixels, and an empty set gives 36.
            this.propertiesListView.Size = new Size(this.propertiesListView.Width, 21 + (propertiesListView.Items.Count + 1) * 15);
        }

        /// <summary>
        /// Same as the Hashtable overload but for a typed dictionary; rows follow the dictionary's
        /// key order.
        /// </summary>
        private void ShowDisplayProperties(Dictionary<string, string> displayProperties)
        {
            propertiesListView.Items.Clear();
            foreach (string n in displayProperties.Keys)
            {
                string v = displayProperties[n];
                propertiesListView.Items.Add(new ListViewItem(new string[] { n, v }));
            }

            this.propertiesListView.Size = new Size(this.propertiesListView.Width, 21 + (propertiesListView.Items.Count + 1) * 15);
        }

        /// <summary>
        /// A menu appears only for a right-click while a node is selected. The selected node must
        /// be an InfoTreeNode for the cast below to work.
        /// </summary>
        protected void OnPopup(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            if (innerTreeView.SelectedNode == null)
            {
                return;
            }

            InfoTreeNode infoNode = (InfoTreeNode)(innerTreeView.SelectedNode);
            ArrayList menuCommands = new ArrayList();
            menuCommands.AddRange(infoNode.MenuCommands);

            ArrayList snapInCommands = CMS.Ui.SnapIn.SnapInManager.Instance.GetSnapInMenuCommands(infoNode.SnapInObject);
            // A separator goes in only when both the node's own commands and the snap-in commands
            // are present, so an empty list on either side adds no stray separator.
            if (snapInCommands.Count > 0 && menuCommands.Count > 0)
            {
                menuCommands.Add(new SeparatorMenuCommand());
            }
            menuCommands.AddRange(snapInCommands);

            PopupMenu popup = new PopupMenu();
            popup.MenuCommands.AddRange(menuCommands);
            // The mouse position is converted from tree coordinates to screen coordinates to place
            // the menu.
            popup.TrackPopup(innerTreeView, innerTreeView.PointToScreen(new Point(e.X, e.Y)));

        }

        /// <summary>
        /// Handles BeforeExpand, so a node's children load just before it opens. A failed load is
        /// logged, and the expansion still goes ahead because Cancel is never set.
        /// </summary>
        public void OnExpanded(object sender, TreeViewCancelEventArgs e)
        {

            try
            {
                ((InfoTreeNode)(e.Node)).Load();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Forwards the selected events to the desktop's MDI parent, so it can update the menu
        /// </summary>
        public void OnAfterClientSelect(object sender, TreeViewEventArgs e)
        {
            // Nothing is updated when there is no desktop parent or the node is not an
            // InfoTreeNode. Otherwise the node's type name keys its menu options.
            if (DesktopMdiParent.Instance == null)
            {
                return;
            }
            InfoTreeNode infoNode = e.Node as InfoTreeNode;

            if (infoNode == null)
            {
                return;
            }

            DesktopMdiParent.Instance.SetOptions(infoNode.GetType().ToString(), infoNode.MenuCommands);
        }

        #region IViewer Members


        /// <summary>
        /// Unregisters the sink's notifications so no more events reach the tree.
        /// </summary>
        public void Shutdown()
        {
            this.eventSink.Shutdown();
        }

        #endregion
    }
}
