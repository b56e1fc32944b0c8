/*
 * A user control that shows a sorted tree of cases above a splitter and a two-column properties
 * list, and connects tree events to popup menus, lazy loading and the desktop's option menus. The
 * constructor runs three steps in a fixed order: the designer method creates and docks the
 * controls, the custom step wires the tree's handlers, and the data step attaches an event sink
 * and adds the root category node. Right-clicking shows the selected node's menu commands.
 * Expanding a node loads it. Selecting a node hands its commands to the MDI parent. Shutdown stops
 * the event sink that the data step created.
 */
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Case.Digest;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Case.TreeView;
using CMS.Ui.Desktop;
using CMS.Ui.Images;
using CMS.Business.Localisation;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace CMS.Ui.Case
{
	public class AllCaseViewer : UserControl
	{
        #region Fields

        /// <summary>
        /// Docked Fill, so it takes whatever space the bottom-docked splitter and properties list
        /// leave.
        /// </summary>
        protected Ui.Case.TreeView.AllCaseTreeView innerTreeView;

        protected System.ComponentModel.IContainer components;
        private ColumnHeader nameColumnHeader;
        private ColumnHeader valueColumnHeader;
        private CMS.Ui.Forms.PropertiesListView propertiesListView;
        private Splitter splitter1;
        /// <summary>
        /// Stays null until InitializeData runs; Shutdown calls into it.
        /// </summary>
        protected CaseViewerEventSink eventSink = null;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// InitializeData needs the controls from InitializeComponent, and it is virtual, so an
        /// override runs before a derived class's constructor body.
        /// </summary>
        public AllCaseViewer()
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

        #endregion Constructors

        #region Designer Region
        /// <summary>
        /// The list is added to Controls last, so it docks to the bottom first; the splitter then
        /// docks above it and the tree fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitter1 = new Splitter();
            this.innerTreeView = new CMS.Ui.Case.TreeView.AllCaseTreeView();
            this.nameColumnHeader = new ColumnHeader();
            this.valueColumnHeader = new ColumnHeader();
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
            this.nameColumnHeader.Text = Local.Instance.GetText(200002);
            this.nameColumnHeader.Width = 80;
            // 
            // valueColumnHeader
            // 
            this.valueColumnHeader.Text = Local.Instance.GetText(200003);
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
        #endregion Designer Region

        #region Custom Region
        /// <summary>
        /// Two AfterSelect handlers are attached and run in the order added, so the empty one runs
        /// before OnAfterClientSelect.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.innerTreeView.ImageList = CMSImageList.Instance.Icons;
            this.innerTreeView.MouseUp += new MouseEventHandler(OnPopup);
            this.innerTreeView.BeforeExpand += new TreeViewCancelEventHandler(OnExpanded);
            this.innerTreeView.AfterSelect += new TreeViewEventHandler(OnCaseTreeNodeSelect);
            this.innerTreeView.AfterSelect += new TreeViewEventHandler(OnAfterClientSelect);
        }

        protected virtual void InitializeData()
        {
            this.innerTreeView.Viewer = this;
            // Captures the synchronization context of the thread running the constructor, which is
            // null if that thread has none.
            eventSink = new CaseViewerEventSink(this.innerTreeView, true, SynchronizationContext.Current);
            eventSink.Initialize();
            AllCaseCategoryTreeNode rootNode = new AllCaseCategoryTreeNode();
            this.innerTreeView.Nodes.Add(rootNode);
            rootNode.Initialize();
        }
        #endregion Custom Region

        #region Event Handlers
        /// <summary>
        /// Empty; selection handling happens in OnAfterClientSelect.
        /// </summary>
        public void OnCaseTreeNodeSelect(object sender, TreeViewEventArgs e)
		{
        }

        /// <summary>
        /// Acts only on right-button releases, and uses the selected node rather than the node
        /// under the pointer.
        /// </summary>
        protected void OnPopup(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            if (this.innerTreeView.SelectedNode == null)
            {
                return ;
            }
            // A direct cast, so every selected node is expected to be an InfoTreeNode.
            InfoTreeNode infoNode = (InfoTreeNode)this.innerTreeView.SelectedNode;

            PopupMenu popup = new PopupMenu();
            foreach (CMSMenuCommand cmd in infoNode.MenuCommands)
            {
                popup.MenuCommands.Add(cmd);
            }
            // The mouse coordinates are relative to the tree, so they are converted to screen
            // coordinates for the popup.
            popup.TrackPopup(this.innerTreeView,
                    this.innerTreeView.PointToScreen(new Point(e.X, e.Y)));
        }

        /// <summary>
        /// Attached to BeforeExpand, so the node loads its content just before it opens; the
        /// expansion is never cancelled.
        /// </summary>
        public void OnExpanded(object sender, TreeViewCancelEventArgs e)
        {
            ((InfoTreeNode)e.Node).Load();
        }

        public void OnAfterClientSelect(object sender, TreeViewEventArgs e)
        {
            // Nothing is done when no desktop parent instance exists.
            if (DesktopMdiParent.Instance == null)
            {
                return;
            }

            InfoTreeNode node = e.Node as InfoTreeNode;
            if (node == null)
            {
                return ;
            }

            // The options are keyed by the node's full runtime type name.
            DesktopMdiParent.Instance.SetOptions (node.GetType().ToString (), node.MenuCommands);
        }
        #endregion Event Handlers
        
        public void Shutdown()
        {
            this.eventSink.Shutdown();
        }
    }
}
