using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Text;

using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Client.Util;
using CMS.Ui.MenuCommands;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Doc;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Ui.Images;
using CMS.Ui.Desktop;

using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Util;

using CMS.Ui.Client.TreeView;
using CMS.Ui.Client.TreeView.TreeNodes;

namespace CMS.Ui.Client
{
	/// <summary>
	/// Summary description for ClientCaseViewer.
	/// </summary>
	public class OfflineClientCaseViewer : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ColumnHeader _nameColumnHeader;
		private System.Windows.Forms.ColumnHeader _valueColumnHeader;
		private PropertiesListView _propertiesListView;
		private Splitter _splitter1;
		protected OfflineClientCaseTreeView _innerTreeView;
    
		#region ClientCaseViewer CTOR

		/// <summary>
		/// Set up a clientcaseviewer, initializing 
		/// the needed components.
		/// </summary>
		public OfflineClientCaseViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Update any components here
			CustomInitializeComponent();

			// Loads the root nodes; subclasses can override InitializeData to change what is
			// loaded.
			InitializeData();
		}
		#endregion

		#region Protected Members

		/// <summary>
		/// Required designer variable.
		/// </summary>
		protected System.ComponentModel.IContainer _components;
		protected ClientCaseViewerEventSink _eventSink = null;
		protected Notification.EventSinkResponse _response = null;

		protected MenuCommands.CMSMenuCommand _findClientMenuItem = null;
    
		/// <summary>
		/// Get the FindSource for the treeview in the client view
		/// </summary>
		public Util.IClientFind FindSource
		{
			get
			{
				return _innerTreeView as Util.IClientFind;
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._splitter1 = new System.Windows.Forms.Splitter();
			this._nameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this._valueColumnHeader = new System.Windows.Forms.ColumnHeader();
			this._propertiesListView = new CMS.Ui.Forms.PropertiesListView();
			this._innerTreeView = new CMS.Ui.Client.TreeView.OfflineClientCaseTreeView();
			this.SuspendLayout();
			// 
			// _splitter1
			// 
			this._splitter1.Cursor = System.Windows.Forms.Cursors.HSplit;
			this._splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._splitter1.Location = new System.Drawing.Point(0, 450);
			this._splitter1.Name = "splitter1";
			this._splitter1.Size = new System.Drawing.Size(288, 3);
			this._splitter1.TabIndex = 4;
			this._splitter1.TabStop = false;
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
			// _nameColumnHeader
			// 
			this._nameColumnHeader.Text = "Name";
			this._nameColumnHeader.Width = 100;
			// 
			// _valueColumnHeader
			// 
			this._valueColumnHeader.Text = "Value";
			this._valueColumnHeader.Width = -2;
			// 
			// _propertiesListView
			// 
			this._propertiesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                           this._nameColumnHeader,
                                                                                           this._valueColumnHeader});
			this._propertiesListView.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._propertiesListView.FullRowSelect = true;
			this._propertiesListView.GridLines = true;
			this._propertiesListView.Location = new System.Drawing.Point(0, 453);
			this._propertiesListView.Name = "propertiesListView";
			this._propertiesListView.Size = new System.Drawing.Size(288, 92);
			this._propertiesListView.TabIndex = 3;
			this._propertiesListView.View = System.Windows.Forms.View.Details;
			// 
			// OfflineClientCaseViewer
			// 
			this.Controls.Add(this._innerTreeView);
			this.Controls.Add(this._splitter1);
			this.Controls.Add(this._propertiesListView);
			this.Name = "ClientCaseViewer";
			this.Size = new System.Drawing.Size(288, 528);
			this.ResumeLayout(false);

		}
		#endregion

		#region Instance initializers
		/// <summary>
		/// Custom intializer, to do runtime initialization that designer won't do (like icons).
		/// </summary>
		private void CustomInitializeComponent()
		{
			_innerTreeView.ImageList = CMSImageList.Instance.Icons;
			
			_innerTreeView.MouseUp +=new MouseEventHandler(OnPopup);
			_innerTreeView.BeforeExpand +=new TreeViewCancelEventHandler(OnExpanded);
			_innerTreeView.AfterSelect +=new TreeViewEventHandler(OnClientCaseSelect);

			_innerTreeView.AfterSelect += new TreeViewEventHandler( this.OnAfterClientCaseSelect );
		}
		#endregion

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (_components != null)
				{
					_components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
    
		#region OnClientCaseSelect

		/// <summary>
		/// Passed up from client navigator context panel. When client nodes
		/// are selected, this method will add their details to a listview 
		/// populated with their properties.  Name, address, references etc.
		/// </summary>
		public void OnClientCaseSelect( object sender, TreeViewEventArgs e )
		{
			//Clear out the current list items
			_propertiesListView.Items.Clear();

			// Any other node type, or no node at all, leaves the properties list empty after the
			// clear above.
			if( _innerTreeView.SelectedNode is OfflineClientTreeNode )
			{
				OnClientTreeNodeSelect();
			}
            else if (_innerTreeView.SelectedNode is CaseInstanceTreeNode)
            {
				// This branch is taken for any CaseInstanceTreeNode, but the handler casts to
				// OfflineCaseInstanceTreeNode, so another subtype would give null there.
				OnCaseTreeNodeSelect();
            }
		}

		/// <summary>
		/// Load the node that is about to be expanded.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnExpanded( object sender, TreeViewCancelEventArgs e )
		{
			// Nodes load their children only when first expanded; the cast assumes every node in
			// this tree is an InfoTreeNode.
			InfoTreeNode node = e.Node as InfoTreeNode;
			node.Load();
		}
		#endregion
    
		#region OnAfterClientCaseSelect
		private void OnAfterClientCaseSelect(object sender, TreeViewEventArgs e)
		{
			if( DesktopMdiParent.Instance == null )
			{
				return;
			}
			InfoTreeNode node = _innerTreeView.SelectedNode as InfoTreeNode;
			if( node == null )
			{
				return;
			}
		}
		#endregion

		#region OnCaseTreeNodeSelect

		private void OnCaseTreeNodeSelect()
		{
			if( _innerTreeView == null || _innerTreeView.SelectedNode == null ) 
			{ 
				return; 
			}

			OfflineCaseInstanceTreeNode caseNode     = _innerTreeView.SelectedNode as OfflineCaseInstanceTreeNode;
			CaseInfo    caseToDisplay = caseNode.CaseInfo;

			_propertiesListView.Items.Add( new ListViewItem(new string[] {"Matter", caseToDisplay.Name }) );
			_propertiesListView.Items.Add( new ListViewItem(new string[] {"Reference", caseToDisplay.Reference }) );
			_propertiesListView.Items.Add( new ListViewItem(new string[] {"Date", caseToDisplay.CaseDate.ToLongDateString() }) );
		}
		#endregion
    
		#region OnClientTreeNodeSelect
		/// <summary>
		/// Any exception while reading the client's details is swallowed, leaving whatever rows
		/// were already added.
		/// </summary>
		private void OnClientTreeNodeSelect()
		{
			try
			{
				OfflineClientTreeNode    clientNode     = _innerTreeView.SelectedNode as OfflineClientTreeNode;
				CMS.Business.Client.IClientInfo    clientToDisplay = clientNode.Info as IClientInfo;
				// A node whose Info is not an IClientInfo shows nothing.
				if( clientToDisplay == null ) return;
            
				_propertiesListView.Items.Add( new ListViewItem(new string[] {"Name", clientToDisplay.Name }) );
				_propertiesListView.Items.Add( new ListViewItem(new string[] {"Reference", clientToDisplay.Reference }) );
				_propertiesListView.Items.Add( new ListViewItem(new string[] {"Address", clientToDisplay.ShortAddress }) );

				StringBuilder tmp = new StringBuilder();
                
				// Nothing is written to the builder above, so the Phone row is never added as the
				// code stands.
				if( tmp.ToString().Length != 0 )
				{
					_propertiesListView.Items.Add( new ListViewItem(new string[] {"Phone", tmp.ToString() }) );
				}

			}
			catch( Exception )
			{
			}
		}
		#endregion
    
		#region InitializeData
		/// <summary>
		/// Initialize the tree view with the root nodes.  We do this separately (as opposed to in the constructor)
		/// because there are cases when we don't want to fetch this data, like on initial application opening.
		/// </summary>
		protected virtual void InitializeData()
		{
			// add the appropriate root nodes to the treeview
			OfflineClientCategoryTreeNode clientCategory = new OfflineClientCategoryTreeNode();
			_innerTreeView.Nodes.Add( clientCategory );
			// The node is added to the tree before Initialize is called on it.
			clientCategory.Initialize();
		}
		#endregion
    

		#region OnPopup

		/// <summary>
		/// Create a custom popup, based on what type of node is under
		/// the cursor.  Uses delegation to ask the node for it's menu commands.
		/// </summary>
		protected void OnPopup( object sender, MouseEventArgs e )
		{
			// Only right-clicks bring up the menu, and it is built for the selected node, which
			// may differ from the node under the cursor.
			if( e.Button != MouseButtons.Right )  
			{
				return;
			}

			if( _innerTreeView.SelectedNode == null )
			{
				return;
			}

			// A direct cast, so a selected node that is not an InfoTreeNode throws here.
			InfoTreeNode selectedNode = (InfoTreeNode) _innerTreeView.SelectedNode;
			PopupMenu tracker = new PopupMenu();
			tracker.MenuCommands.AddRange( selectedNode.MenuCommands ); 
			// e.X and e.Y are relative to the tree, so they are changed to screen coordinates
			// before the popup is placed.
			tracker.TrackPopup( _innerTreeView, _innerTreeView.PointToScreen( new Point(e.X, e.Y) ) ); 
		}

		#endregion
	}
}
