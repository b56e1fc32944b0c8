/*
 * Lists the logged-on user's cases as tree nodes above a name/value properties list. Unlike the
 * other viewers, the constructor only builds and wires the controls. The tree stays empty and no
 * event sink exists until a caller invokes InitializeData, which attaches the sink and adds one
 * node per non-null case descriptor returned for the user. Selecting a case instance shows that
 * case's summary attributes, and a right click shows either a root menu with a create-case command
 * or the node's own and snap-in commands. Most handlers log exceptions and return instead of
 * letting them propagate to the UI.
 */
using CMS.Business.Util;
using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Case.TreeView;
using CMS.Ui.Client.MenuItems;
using IClientFind = CMS.Ui.Client.Util.IClientFind;


namespace CMS.Ui.Case
{
    public class MyProjectsViewer : UserControl, IViewer
    {
        protected TreeView.MyProjectsTreeView _innerTreeView;
        /// <summary>
        /// Holds the Event Sink object.
        /// </summary>
        protected MyProjectsViewerEventSink _eventSink = null;

        // <summary>
        // Required designer variable.
        // </summary>
        protected System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.ColumnHeader valueColumnHeader;
        private CMS.Ui.Forms.PropertiesListView propertiesListView;
        private System.Windows.Forms.Splitter splitter1;

        /// <summary>
        /// InitializeData is deliberately not called here; the owner must call it before the tree
        /// has content or Shutdown can be used.
        /// </summary>
        public MyProjectsViewer()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            CustomInitializeComponent();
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
                return _innerTreeView as IClientFind;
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

        /// <summary>
        /// Only one AfterSelect handler is attached, so selection here does not publish commands to
        /// the desktop.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this._innerTreeView.ImageList = Images.CMSImageList.Instance.Icons;
            this._innerTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnPopup);
            this._innerTreeView.BeforeExpand += new TreeViewCancelEventHandler(this.OnExpanded);
            this._innerTreeView.AfterSelect += new TreeViewEventHandler(this.OnCaseClientSelect);
        }

        /// <summary>
        /// Any failure is logged and swallowed. If the case query throws, the sink stays
        /// initialized and any nodes already added remain in the tree.
        /// </summary>
        public void InitializeData()
        {
            //initialize the viewer
            try
            {
                this._innerTreeView.Viewer = this;

                //initialize the eventSink
                this._eventSink = new MyProjectsViewerEventSink(_innerTreeView,
                    System.Threading.SynchronizationContext.Current);
                this._eventSink.Initialize();

                // Cases are fetched for the ID of the user currently logged on.
                List<CMS.Business.DataDriven.ICaseInfoDescriptor> projects =
                    BusinessAdapter.Instance.UserCase.GetCasesForUser(Ui.Util.Authentication.Instance.LoggedOnUser.ID);
                foreach (var project in projects)
                {
                    // Null descriptors in the result are skipped rather than added as nodes.
                    if (project == null)
                        continue;

                    _innerTreeView.AddCaseInstanceTreeNode(project);
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }
        /// <summary>
        /// Refreshes the properties list for the current selection; does nothing when nothing is
        /// selected.
        /// </summary>
        public void InvalidateProperties()
        {
            if (this._innerTreeView.SelectedNode == null)
            {
                return;
            }
            OnCaseClientSelect(this, new TreeViewEventArgs(this._innerTreeView.SelectedNode,
                    TreeViewAction.Unknown));
        }
        /// <summary>
        /// Only case instance nodes update the list; selecting any other node leaves the previous
        /// rows in place.
        /// </summary>
        public void OnCaseClientSelect(object sender, TreeViewEventArgs e)
        {
            if (this._innerTreeView.SelectedNode != null &&
                this._innerTreeView.SelectedNode is CaseInstanceTreeNode)
            {
                OnCaseTreeNodeSelect();
            }
        }

        private void OnCaseTreeNodeSelect()
        {
            try
            {
                // The entity is always the known CASE entity, with the node descriptor's ID. If
                // the lookup throws, the error is logged and the list keeps its previous rows.
                ShowDisplayProperties(
                    Business.DataDriven.EntityUtil.GetSummaryAttributes(
                        Business.DataDriven.KnownDataDrivenEntities.CASE, 
                        (_innerTreeView.SelectedNode as CaseInstanceTreeNode).InfoDescriptor.ID));              
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// If an exception occurs partway through, the rows added before it stay in the list.
        /// </summary>
        private void ShowDisplayProperties(Dictionary<string, string> displayProperties)
        {
            try
            {
                this.propertiesListView.Items.Clear();

                foreach (string displayProperty in displayProperties.Keys)
                {
                    string valueKey = displayProperties[displayProperty];
                    propertiesListView.Items.Add(new
                        ListViewItem(new string[] { displayProperty, valueKey }));
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Builds the menu for the root node: a create-case command for the first registered
        /// provider, added only when at least one provider exists, followed by snap-in commands for
        /// the root object.
        /// </summary>
        private void DisplayRootNodeMenuCommands(IMyProjectsRoot myProjectsRoot, MouseEventArgs e)
        {
            ArrayList contextMenuList = new ArrayList();
           
            ArrayList snapInContextMenuList = SnapInManager.Instance.GetSnapInMenuCommands(myProjectsRoot);
            if (snapInContextMenuList.Count != 0 && contextMenuList.Count != 0)
            {
                contextMenuList.Add(new SeparatorMenuCommand());
            }

            // Create Project menu command
            if (GenericClientProviders.Instance.Providers.Count > 0)
                contextMenuList.Add(
                    new MenuCommands.CreateCaseMenuCommand(GenericClientProviders.Instance.Providers[0]));

            contextMenuList.AddRange(snapInContextMenuList);

            // Display the shortcut menu
            PopupMenu popupMenu = new PopupMenu();
            popupMenu.MenuCommands.AddRange(contextMenuList);
            popupMenu.TrackPopup(this._innerTreeView, this._innerTreeView.PointToScreen(new Point(e.X, e.Y)));
            return;
        }

        // <summary>
        // Menu Popup event handler.
        // </summary>
        protected void OnPopup(object sender, MouseEventArgs e)
        {
            try
            {
                //show popup menu only when right button is clicked.
                if (e.Button != MouseButtons.Right)
                {
                    return;
                }
                if (_innerTreeView.SelectedNode == null)
                {
                    return;
                }


                System.Windows.Forms.TreeNode selectedNode = _innerTreeView.SelectedNode;
                // The root node is recognised by its Tag rather than its node type. It is handled
                // before the IInfoTreeNode check and gets only the root menu.
                if (selectedNode != null && selectedNode.Tag is IMyProjectsRoot)
                {
                    DisplayRootNodeMenuCommands(selectedNode.Tag as IMyProjectsRoot, e);
                    return;
                }

                // Uses an as cast, so a node that is neither the root nor an IInfoTreeNode shows
                // no menu.
                IInfoTreeNode treeNode = _innerTreeView.SelectedNode as IInfoTreeNode;
                if (treeNode == null)
                {
                    return;
                }
                
                ArrayList contextMenuList = new ArrayList();

                foreach (CMSMenuCommand menuCommand in treeNode.MenuCommands)
                {
                    contextMenuList.Add(menuCommand);
                }

                ArrayList snapInContextMenuList = SnapInManager.Instance.GetSnapInMenuCommands(treeNode.SnapInObject);
                // A separator is added only when both groups have items. For example, two node
                // commands and one snap-in command give four entries.
                if (snapInContextMenuList.Count != 0 && contextMenuList.Count != 0)
                {
                    contextMenuList.Add(new SeparatorMenuCommand());
                }

                contextMenuList.AddRange(snapInContextMenuList);

                // Display the shortcut menu
                PopupMenu popupMenu = new PopupMenu();
                popupMenu.MenuCommands.AddRange(contextMenuList);
                popupMenu.TrackPopup(this._innerTreeView, this._innerTreeView.PointToScreen(new Point(e.X, e.Y)));
            
            }

            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        public void OnExpanded(object sender, TreeViewCancelEventArgs e)
        {
            // Nodes that are not InfoTreeNodes expand without loading anything.
            if (e.Node == null || 
                !(e.Node is InfoTreeNode))
            {
                return;
            }
            ((InfoTreeNode)e.Node).Load();
        }

        /// <summary>
        /// Requires InitializeData to have run first, because that is where _eventSink is created.
        /// </summary>
        public void Shutdown()
        {
            this._eventSink.Shutdown();
        }
    }
}
