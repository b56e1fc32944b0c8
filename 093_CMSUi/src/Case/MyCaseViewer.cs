/*
 * Shows a tree with a single "my cases" category node above a properties list. The constructor
 * creates the controls, wires the tree's mouse, expand and select events, then runs
 * InitializeData. InitializeData attaches a case event sink to the tree on the current
 * synchronization context, then adds and initializes the category node. Right clicks build a
 * context menu from the selected node's commands plus snap-in commands. Expanding a node loads its
 * children, selection publishes the node's commands to the desktop, and Shutdown stops the sink.
 */
using CMS.Ui.Desktop;
using CMS.Ui.Forms;
using CMS.Ui.SnapIn;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Case
{
    public class MyCaseViewer : System.Windows.Forms.UserControl
    {
        protected TreeView.MyCaseTreeView innerTreeView;
        /// <summary>
        /// Holds the Event Sink object.
        /// </summary>
        protected CaseViewerEventSink eventSink = null;

        // <summary>
        // Required designer variable.
        // </summary>
        protected System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.ColumnHeader valueColumnHeader;
        private CMS.Ui.Forms.PropertiesListView propertiesListView;
        private System.Windows.Forms.Splitter splitter1;

        /// <summary>
        /// InitializeComponent must run first, because the later steps use the tree it creates.
        /// </summary>
        public MyCaseViewer()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            CustomInitializeComponent();
            InitializeData();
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
            this.innerTreeView = new CMS.Ui.Case.TreeView.MyCaseTreeView();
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
            this.innerTreeView.Viewer = null;
           
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "Name";
            this.nameColumnHeader.Width = 80;
            // 
            // valueColumnHeader
            // 
            this.valueColumnHeader.Text = "Value";
            this.valueColumnHeader.Width = 208;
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

        private void CustomInitializeComponent()
        {
            this.innerTreeView.ImageList = Images.CMSImageList.Instance.Icons;
            this.innerTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnPopup);
            this.innerTreeView.BeforeExpand += new TreeViewCancelEventHandler(this.OnExpanded);
            this.innerTreeView.AfterSelect += new TreeViewEventHandler(this.OnCaseTreeNodeSelect);
            this.innerTreeView.AfterSelect += new TreeViewEventHandler(this.OnAfterClientSelect);
        }

        /// <summary>
        /// The viewer reference is set before the sink is created. The root node is added to the
        /// tree before its Initialize call.
        /// </summary>
        protected virtual void InitializeData()
        {
            this.innerTreeView.Viewer = this;
            this.eventSink = new CaseViewerEventSink( innerTreeView, false, 
                System.Threading.SynchronizationContext.Current );
            this.eventSink.Initialize();

            MyCaseCategoryTreeNode myCaseCategoryTreeNode = new MyCaseCategoryTreeNode();
            this.innerTreeView.Nodes.Add(myCaseCategoryTreeNode);
            myCaseCategoryTreeNode.Initialize();
        }


        public void OnCaseTreeNodeSelect(object sender, TreeViewEventArgs e)
        {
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
            // Direct cast, so the selected node must be an InfoTreeNode. Unlike the client viewer,
            // no client find commands are added.
            InfoTreeNode treeNode = (InfoTreeNode)this.innerTreeView.SelectedNode;     
            ArrayList contextMenuList = new ArrayList();
            contextMenuList.AddRange( treeNode.MenuCommands );
            
            ArrayList snapInContextMenuList = SnapInManager.Instance.GetSnapInMenuCommands( treeNode.SnapInObject );
            // The separator appears only between two non-empty groups, never at the start or end
            // of the menu.
            if (snapInContextMenuList.Count != 0 && contextMenuList.Count != 0)
            {
                contextMenuList.Add(new SeparatorMenuCommand());
            }
            contextMenuList.AddRange( snapInContextMenuList );
            // Display the shortcut menu
            PopupMenu popupMenu = new PopupMenu();
            popupMenu.MenuCommands.AddRange(contextMenuList);

            popupMenu.TrackPopup(this.innerTreeView, this.innerTreeView.PointToScreen(new Point(e.X, e.Y)));
            return;

        }

        /// <summary>
        /// Loads a node's children lazily when it is about to expand; every expandable node must be
        /// an InfoTreeNode.
        /// </summary>
        public void OnExpanded(object sender, TreeViewCancelEventArgs e)
        {
            ((InfoTreeNode)e.Node).Load();
        }

        /// <summary>
        /// Skipped when there is no desktop parent or the node is not an InfoTreeNode; otherwise
        /// the options are keyed by the node's runtime type name.
        /// </summary>
        public void OnAfterClientSelect(object sender, TreeViewEventArgs e)
        {
            if (DesktopMdiParent.Instance == null)
            {
                return;
            }
            InfoTreeNode treeNode = e.Node as InfoTreeNode;
            if (treeNode == null)
            {
                return;
            }
            DesktopMdiParent.Instance.SetOptions(treeNode.GetType().ToString(), treeNode.MenuCommands);
        }

        /// <summary>
        /// Expects the sink that InitializeData created in the constructor.
        /// </summary>
        public void Shutdown()
        {
            this.eventSink.Shutdown();
        }
    }
}
