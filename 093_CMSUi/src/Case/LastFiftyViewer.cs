/*
 * User control that shows the last-accessed cases as nodes in a tree, with a name/value properties
 * list under it for the selected case. InitializeData creates an event sink and registers it, so
 * later CASE_LAST_ACCESSED notifications keep the tree in step. It then fills the tree from
 * LastAccessedMattersManager's list in that list's order. Selecting a case node loads its summary
 * attributes into the list view, a right-button release builds a popup menu for the selected node,
 * and expanding an info node loads its children. Shutdown unregisters the sink.
 */
namespace CMS.Ui.Case
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;   
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Business.DataDriven;
    using Business.Util;
    using Ui.Scanning.Wizard;
    using Ui.Util;
    using Ui.Case.TreeNodes;
    using Ui.Case.TreeView;
    using Ui.Client.Util;
    using Ui.Forms;
    using Ui.Images;
    using MenuCommands;
    using CMS.Ui.MenuCommands;
    using Notification;
    using Preference;
    using Business.Case;
    using Util;
    using SnapIn;
    using System.Threading;

    public class LastFiftyViewer : System.Windows.Forms.UserControl, IViewer
    {
		/// <summary>
		/// Tree that holds the case nodes; the event sink, the find source and all handlers work
		/// through it.
		/// </summary>
		protected MyProjectsTreeView _innerTreeView;
		/// <summary>
		/// Null until InitializeData creates it; Shutdown unregisters it.
		/// </summary>
		protected LastFiftyViewerEventSink _eventSink = null;
        
		/// <summary>
		/// Required designer variable.
		/// </summary>
		protected System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Gets the inner PropertiesListView.
        /// </summary>
        internal PropertiesListView PropertiesListView
        {
            get { return propertiesListView; }
        }

        /// <summary>
        /// Gets the find source.
        /// </summary>
        public IClientFind FindSource
        {
            get
            {
                // Null when the tree does not implement IClientFind.
                return this._innerTreeView as IClientFind;
            }
        }

        #region Window Form Designer Generated Code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
                if (components != null)
                    components.Dispose();

            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.splitter1 = new System.Windows.Forms.Splitter();
            this._innerTreeView = new CMS.Ui.Case.TreeView.MyProjectsTreeView();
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
            // _innerTreeView
            // 
            this._innerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._innerTreeView.ImageIndex = -1;
            this._innerTreeView.Location = new System.Drawing.Point(0, 0);
            this._innerTreeView.Name = "innerTreeView";
            this._innerTreeView.SelectedImageIndex = -1;
            this._innerTreeView.Size = new System.Drawing.Size(10, 10);
            this._innerTreeView.Sorted = true;
            this._innerTreeView.TabIndex = 0;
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
            this.Controls.Add(this._innerTreeView);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.propertiesListView);
            this.Name = "ClientCaseViewer";
            this.Size = new System.Drawing.Size(288, 528);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.ColumnHeader nameColumnHeader;
		private System.Windows.Forms.ColumnHeader valueColumnHeader;
		private PropertiesListView propertiesListView;
        private Splitter splitter1;
		
        private ScanDocumentListView _scanDocumentListView = null;
        /// <summary>
        /// Setting a list view also turns on dropping onto and into the tree; there is no getter,
        /// and only the tree keeps the value.
        /// </summary>
        public ScanDocumentListView ScanDocumentListView
        {
            set
            {
                _innerTreeView.ScanDocumentListView = value;
                _innerTreeView.AllowDrop = _innerTreeView.AllowDropInto = true;
            }
        }
		
		public LastFiftyViewer()
		{
			InitializeComponent();
			// The designer layout runs first, so the tree exists before handlers are attached to
			// it.
			CustomInitializeComponent();
        }
      
        /// <summary>
        /// A right-button release opens the popup menu, BeforeExpand loads children lazily, and
        /// AfterSelect fills the properties list.
        /// </summary>
        private void CustomInitializeComponent()
        {
            // set image list for icons
			this._innerTreeView.ImageList = CMSImageList.Instance.Icons;

            // setup viewer events
            this._innerTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(OnPopup);
            this._innerTreeView.BeforeExpand += new TreeViewCancelEventHandler(OnExpanded);
            this._innerTreeView.AfterSelect += new TreeViewEventHandler(OnCaseClientSelect);
        }        

        public void InitializeData()
        {
            try
            {
                // assign viewer
                this._innerTreeView.Viewer = this;
                // The designer turns sorting on; turning it off keeps nodes in the order they are
                // added, which is the manager's newest-first order.
                this._innerTreeView.Sorted = false;

                // The sink uses the calling thread's SynchronizationContext and is registered
                // before the tree is filled.
                this._eventSink = new LastFiftyViewerEventSink(this._innerTreeView,  System.Threading.SynchronizationContext.Current);
                this._eventSink.Initialize();

                Business.DataDriven.Timesheet.IDataDrivenTimesheetMgmtSession timesheetSession =
                   SessionResolver.Resolve<Business.DataDriven.Timesheet.IDataDrivenTimesheetMgmtSession>("TimesheetDataDrivenMgmtSession");

                List<int> lastAccessed = LastAccessedMattersManager.Instance.LastAccessed;
                // IDs whose descriptor lookup returns null are skipped, so the tree can show fewer
                // cases than the stored IDs.
                foreach (int caseID in lastAccessed)
                {
                    ICaseInfoDescriptor caseDes = DDCaseMgmtSession.Session.GetCaseDescriptorById(caseID);
                    if (caseDes == null)
                        continue;
                    _innerTreeView.AddCaseInstanceTreeNode(caseDes);
                }

                // Expects the tree to have at least one top-level node; if it has none, the
                // exception is logged and the tree stays as filled so far.
                this._innerTreeView.Nodes[0].Expand();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Re-runs the selection handler for the current node to refresh the properties list, and
        /// does nothing when no node is selected.
        /// </summary>
        public void InvalidateProperties()
        {
            if (this._innerTreeView.SelectedNode == null)
            {
                return;
            }

            this.OnCaseClientSelect(this, new System.Windows.Forms.TreeViewEventArgs(this._innerTreeView.SelectedNode, System.Windows.Forms.TreeViewAction.Unknown));
        }


        public void OnCaseClientSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Only case nodes show properties; selecting any other node leaves the earlier
            // properties in place.
            if (this._innerTreeView.SelectedNode != null && _innerTreeView.SelectedNode is CaseInstanceTreeNode)
            {
                OnCaseTreeNodeSelect();
            }
        }

        private void OnCaseTreeNodeSelect()
        {
            try
            {
                // Summary attributes are fetched by the ID in the descriptor held by the selected
                // case node.
                ShowDisplayProperties(
                    EntityUtil.GetSummaryAttributes(
                        KnownDataDrivenEntities.CASE, (this._innerTreeView.SelectedNode as CaseInstanceTreeNode).InfoDescriptor.ID));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

        }

        private void ShowDisplayProperties(Dictionary<string, string> displayProperties)
        {
            try
            {
                // The list is cleared first so each selection shows only its own attributes, one
                // row per key.
                this.propertiesListView.Items.Clear();
                foreach (string key in displayProperties.Keys)
                {
                    string displayAttributeValue = displayProperties[key];
                    this.propertiesListView.Items.Add(
                        new ListViewItem(new string[] { key, displayAttributeValue } ));
                }

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Builds the root node's popup from the snap-in commands registered for the root object.
        /// </summary>
        private void DisplayRootNodeMenuCommands(IMyProjectsRoot myProjectsRoot, MouseEventArgs e)
        {
            // Root node commands
            ArrayList menuCommands = new ArrayList();

            ArrayList aggregatedObjectMenus = SnapInManager.Instance.GetSnapInMenuCommands(myProjectsRoot);

            if (aggregatedObjectMenus.Count > 0 && menuCommands.Count > 0)
                menuCommands.Add(new SeparatorMenuCommand());
            menuCommands.AddRange(aggregatedObjectMenus);

            PopupMenu parentMenu = new PopupMenu();
            parentMenu.MenuCommands.AddRange(menuCommands);

            parentMenu.TrackPopup(
                   this._innerTreeView,
                   this._innerTreeView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
        }

        protected void OnPopup(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Only a right-button release opens the menu. The menu applies to the selected
                // node, which BaseTreeView has already moved to the node under the cursor.
                if (e.Button != System.Windows.Forms.MouseButtons.Right)
                {
                    return;
                }

                if (this._innerTreeView.SelectedNode == null)
                {
                    return;
                }

                TreeNode node = this._innerTreeView.SelectedNode;

                // The root node is recognised by its Tag and handled before the info-node path.
                if (node != null && node.Tag != null && node.Tag is IMyProjectsRoot)
                {
                    DisplayRootNodeMenuCommands(node.Tag as IMyProjectsRoot, e);
                    return;
                }

                IInfoTreeNode infoNode = this._innerTreeView.SelectedNode as IInfoTreeNode;
                if (infoNode == null)
                {
                    return;
                }

                // Creating the aggregated ObjectMenus.
                ArrayList menuCommands = new ArrayList();

                // The node's own commands come first, then a separator only when both groups are
                // non-empty, then the snap-in commands for the node's object.
                foreach (CMSMenuCommand cmsMenu in infoNode.MenuCommands)
                {
                    menuCommands.Add(cmsMenu);
                }            

                ArrayList aggregatedObjectMenus = SnapInManager.Instance.GetSnapInMenuCommands(infoNode.SnapInObject);

                if (aggregatedObjectMenus.Count > 0 && menuCommands.Count > 0)
                    menuCommands.Add(new SeparatorMenuCommand());
                menuCommands.AddRange(aggregatedObjectMenus);

                // Creating menu and tracking it.
                PopupMenu parentMenu = new PopupMenu();
                parentMenu.MenuCommands.AddRange(menuCommands);

                // The menu opens at the mouse point, converted from tree coordinates to screen
                // coordinates.
                parentMenu.TrackPopup(
                    this._innerTreeView,
                    this._innerTreeView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Wired to BeforeExpand, so an info node loads its children just before they are shown;
        /// other node types expand unchanged.
        /// </summary>
        public void OnExpanded(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            if (e.Node == null || !(e.Node is InfoTreeNode))
            {
                return;
            }

            // Polymorphic call
            ((InfoTreeNode)e.Node).Load();
        }

        /// <summary>
        /// Needs the sink created by InitializeData; before that call _eventSink is null.
        /// </summary>
        public void Shutdown()
        {
            this._eventSink.Shutdown();
        }
    }
}
