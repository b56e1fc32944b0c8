/*
 * Shows data-driven case models in a tree, grouped under category nodes, with a name/value
 * properties list docked below it. The constructor builds the controls and wires the tree's
 * events. InitializeData then binds an event sink to the tree on the current synchronization
 * context, adds one category node per distinct model category and initializes each one. When a
 * client or case instance node is selected, the properties list is filled with summary attributes
 * looked up by model id and id. A right click builds a context menu from the node's commands,
 * client find commands and snap-in commands, expanding a node loads its children, and Shutdown
 * stops the sink.
 */
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Ui.Desktop;
using CMS.Ui.Forms;
using CMS.Ui.SnapIn;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Case.TreeNodes;
using IClientFind = CMS.Ui.Client.Util.IClientFind;
using ClientTreeNode = CMS.Ui.Client.TreeView.TreeNodes.ClientTreeNode;
using MyClientTreeNode = CMS.Ui.Client.TreeView.TreeNodes.MyClientTreeNode;
using IClientDescriptor = CMS.Business.DataDriven.IClientInfoDescriptor;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Case
{
    public class MyCaseClientViewer : UserControl, IViewer
    {
        /// <summary>
        /// Tree holding the category nodes; it is handed to the event sink and exposed through
        /// FindSource.
        /// </summary>
        protected TreeView.CaseClientTreeView innerTreeView;
        /// <summary>
        /// Holds the Event Sink object.
        /// </summary>
        protected CaseClientViewerEventSink eventSink = null;

        // <summary>
        // Required designer variable.
        // </summary>
        protected System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.ColumnHeader valueColumnHeader;
        private CMS.Ui.Forms.PropertiesListView propertiesListView;
        private System.Windows.Forms.Splitter splitter1;

        /// <summary>
        /// Order matters: InitializeComponent creates the controls that CustomInitializeComponent
        /// subscribes to and that InitializeData fills.
        /// </summary>
        public MyCaseClientViewer()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            CustomInitializeComponent();
            InitializeData();
        }
        internal PropertiesListView PropertiesListView
        {
            get
            {
                return propertiesListView;
            }
        }
        /// <summary>
        /// Uses an as cast, so this is null when the tree view does not implement IClientFind.
        /// </summary>
        public IClientFind FindSource
        {
            get
            {
                return innerTreeView as IClientFind;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.innerTreeView = new CMS.Ui.Case.TreeView.CaseClientTreeView();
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
            this.innerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.innerTreeView.ImageIndex = -1;
            this.innerTreeView.Location = new System.Drawing.Point(0, 0);
            this.innerTreeView.Name = "innerTreeView";
            this.innerTreeView.SelectedImageIndex = -1;
            this.innerTreeView.Size = new System.Drawing.Size(10, 10);
            this.innerTreeView.Sorted = true;
            this.innerTreeView.TabIndex = 0;
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "Name";
            this.nameColumnHeader.Width = 80;
            this.nameColumnHeader.Name = "name";
            // 
            // valueColumnHeader
            // 
            this.valueColumnHeader.Text = "Value";
            this.valueColumnHeader.Width = 208;
            this.valueColumnHeader.Name = "value";
            // 
            // propertiesListView
            // 
            this.propertiesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumnHeader,
            this.valueColumnHeader});
            this.propertiesListView.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.propertiesListView.FullRowSelect = true;
            this.propertiesListView.GridLines = true;
            this.propertiesListView.Location = new System.Drawing.Point(0, 453);
            this.propertiesListView.Name = "propertiesListView";
            this.propertiesListView.Size = new System.Drawing.Size(288, 96);
            this.propertiesListView.TabIndex = 3;
            this.propertiesListView.View = System.Windows.Forms.View.Details;

            // 
            // ClientCaseViewer
            // 
            this.Controls.Add(this.innerTreeView);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.propertiesListView);
            this.Name = "ClientCaseViewer";
            this.Size = new System.Drawing.Size(288, 528);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Both AfterSelect handlers run in subscription order, so the properties list is refreshed
        /// before the desktop options are updated.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.innerTreeView.ImageList = Images.CMSImageList.Instance.Icons;
            this.innerTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnPopup);
            this.innerTreeView.BeforeExpand += new TreeViewCancelEventHandler(this.OnExpanded);
            this.innerTreeView.AfterSelect += new TreeViewEventHandler(this.OnCaseClientSelect);
            this.innerTreeView.AfterSelect += new TreeViewEventHandler(this.OnAfterClientSelect);
        }

        /// <summary>
        /// Virtual, so a derived viewer can replace how the tree is populated; it is still called
        /// from this constructor.
        /// </summary>
        protected virtual void InitializeData()
        {
            //initialize the viewer
            this.innerTreeView.Viewer = this;

            //initialize the eventSink
            this.eventSink = new CaseClientViewerEventSink( innerTreeView,
                System.Threading.SynchronizationContext.Current );
            // The flag is assigned before Initialize runs, so the sink's setup sees it set to
            // true.
            this.eventSink.MyClientEventSink = true;
            this.eventSink.Initialize();

            // one category node per distinct case model category
            Dictionary<string, CategoryTreeNode> hashCategoryTreeNode =
                new Dictionary<string, CategoryTreeNode>(StringComparer.OrdinalIgnoreCase);

            // Only the dictionary's values are read; its keys are ignored.
            IDictionary clientCaseModels = DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>( true );

            foreach (IDataDrivenCaseModel model in clientCaseModels.Values)
            {
                // The lookup ignores case, so the first spelling seen names the node: categories
                // "Intake", "intake" and "Review" give two nodes, "Intake" and "Review".
                if (!hashCategoryTreeNode.ContainsKey(model.Category))
                {
                    hashCategoryTreeNode[model.Category] = new CategoryTreeNode(model.Category, false);
                    this.innerTreeView.Nodes.Add(hashCategoryTreeNode[model.Category]);
                }
            }
            // Categories are initialized only after every one has been added; the foreach cast
            // needs each root node to be a CategoryTreeNode.
            foreach (CategoryTreeNode categoryTreeNode in this.innerTreeView.Nodes)
            {
                categoryTreeNode.Initialize();
            }
        }
        /// <summary>
        /// Re-runs the selection logic so the properties list reflects the current node again; does
        /// nothing when no node is selected.
        /// </summary>
        public void InvalidateProperties()
        {
            if (this.innerTreeView.SelectedNode == null)
            {
                return;
            }
            OnCaseClientSelect(this, new TreeViewEventArgs(this.innerTreeView.SelectedNode,
                    TreeViewAction.Unknown));
        }
		/// <summary>
		/// Reads SelectedNode rather than e.Node. Other node types, such as categories, leave the
		/// properties list as it was rather than clearing it.
		/// </summary>
		public void OnCaseClientSelect(object sender, TreeViewEventArgs e)
        {
            if (this.innerTreeView.SelectedNode is ClientTreeNode ||
                this.innerTreeView.SelectedNode is MyClientTreeNode)
            {
                OnClientTreeNodeSelect();

            }
            else if (this.innerTreeView.SelectedNode is CaseInstanceTreeNode)
            {
                OnCaseTreeNodeSelect();
            }
        }
        private void OnClientTreeNodeSelect()
        {
            ClientTreeNode treeNode = this.innerTreeView.SelectedNode as ClientTreeNode;
            var clientCaseDescriptor = treeNode.InfoDescriptor as IClientInfoDescriptor;

            // Summary attributes are looked up by the descriptor's model id and entity id.
            ShowDisplayProperties(EntityUtil.GetSummaryAttributes(clientCaseDescriptor.ModelId, 
                clientCaseDescriptor.ID));
        }

        private void OnCaseTreeNodeSelect()
        {
            CaseInstanceTreeNode treeNode = this.innerTreeView.SelectedNode as CaseInstanceTreeNode;
            var caseInstanceDescriptor = treeNode.InfoDescriptor as ICaseInfoDescriptor;

            ShowDisplayProperties(EntityUtil.GetSummaryAttributes(caseInstanceDescriptor.ModelId, 
                caseInstanceDescriptor.ID));
        }

        /// <summary>
        /// Clears the list, then adds one row per entry with the key in the Name column and the
        /// value in the Value column: {"Status":"Open"} gives one row "Status | Open". An empty
        /// dictionary leaves the list empty.
        /// </summary>
        private void ShowDisplayProperties( Dictionary<string, string> displayProperties)
        {
            this.propertiesListView.Items.Clear();
            foreach( string displayProperty in displayProperties.Keys)
            {
                string valueKey = displayProperties[ displayProperty ];

                propertiesListView.Items.Add(new
                    ListViewItem(new string[] { displayProperty, valueKey }));
            }
        }

        // <summary>
        // Menu Popup event handler.
        // </summary>
        protected void OnPopup(object sender, MouseEventArgs e)
        {
            //show popup menu only when right button is clicked.
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            if (innerTreeView.SelectedNode == null)
            {
                return;
            }

            // Direct cast, so the selected node must implement IInfoTreeNode.
            IInfoTreeNode treeNode = (IInfoTreeNode)this.innerTreeView.SelectedNode;     
            ArrayList contextMenuList = new ArrayList();
            foreach (CMSMenuCommand menuCommand in treeNode.MenuCommands)
            {
                contextMenuList.Add(menuCommand);
            }
            // Client nodes also get find-for-client commands, built from a descriptor fetched
            // through the session by the node's ID.
            if (treeNode is ClientTreeNode)
            {
                var clientTreeNode = treeNode as ClientTreeNode;
                IClientDescriptor clientDescriptor = ClientMgmtSessionSingleton.Session.GetClientDescriptor( clientTreeNode.InfoDescriptor.ID );
                contextMenuList.AddRange(FindForClientMenuCommandManager.Instance.GetMenuCommands(clientDescriptor));
            }
            ArrayList snapInContextMenuList = SnapInManager.Instance.GetSnapInMenuCommands(treeNode.SnapInObject);
            // A separator is added only when both groups are non-empty. For example, three node
            // commands and no snap-in commands give three items and no separator.
            if (snapInContextMenuList.Count != 0 && contextMenuList.Count != 0)
            {
                contextMenuList.Add(new SeparatorMenuCommand());
            }
            contextMenuList.AddRange(snapInContextMenuList);
            // Display the shortcut menu
            PopupMenu popupMenu = new PopupMenu();
            popupMenu.MenuCommands.AddRange(contextMenuList);
            // The mouse position is relative to the tree, so it is converted to screen coordinates
            // before the menu is shown.
            popupMenu.TrackPopup(this.innerTreeView, this.innerTreeView.PointToScreen(new Point(e.X, e.Y)));
            return;

        }

        /// <summary>
        /// Runs on BeforeExpand so children are loaded on demand; the cast requires every
        /// expandable node to be an InfoTreeNode.
        /// </summary>
        public void OnExpanded(object sender, TreeViewCancelEventArgs e)
        {
            ((InfoTreeNode)e.Node).Load();
        }

        /// <summary>
        /// Publishes the node's commands to the desktop, keyed by the node's runtime type name. It
        /// is skipped when no desktop parent exists or the node is not an IInfoTreeNode.
        /// </summary>
        public void OnAfterClientSelect(object sender, TreeViewEventArgs e)
        {
            if (DesktopMdiParent.Instance == null)
            {
                return;
            }
            IInfoTreeNode treeNode = e.Node as IInfoTreeNode;
            if (treeNode == null)
            {
                return;
            }
            DesktopMdiParent.Instance.SetOptions(treeNode.GetType().ToString(), treeNode.MenuCommands);
        }

        /// <summary>
        /// Relies on InitializeData, which the constructor calls, having created the sink.
        /// </summary>
        public void Shutdown()
        {
            this.eventSink.Shutdown();
        }
    }
}
