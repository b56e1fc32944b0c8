/*
 * Hosts the deed registry window: a sorted tree of clients and their deeds above a name/value
 * properties pane. On construction it loads every deed in batches and groups the deeds under
 * client nodes. It also registers a notification sink for all deed events and for client updates,
 * and the sink moves each event onto the tree's UI thread to add, update or remove nodes.
 * Selecting a node fills the properties pane, and right-clicking shows that node's own commands.
 * One shared instance is kept and rebuilt after disposal, and disposal unregisters both
 * notifications.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.Deed;
using CMS.Business.Notification;
using CMS.Ui.Desktop;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Business.Util;
using CMS.Ui.Registrar.TreeNodes;
using CMS.Ui.Util;

namespace CMS.Ui.Deed.Registrar {

	public class DeedRegistrarViewer : Form {
		
		#region Member Variables

		protected DeedTreeView innerTreeView;

		protected System.ComponentModel.IContainer components;

		private PropertiesListView propertiesListView;
		private Splitter splitter1;
		private ColumnHeader nameColumnHeader;
		private ColumnHeader valueColumnHeader;
		private static DeedRegistrarViewer instance;

		/// <summary>
		/// Returns the shared window, creating a new one when there is none or the last one is
		/// disposed, as a closed window is. Reopening after a close therefore rebuilds and reloads
		/// the tree.
		/// </summary>
		public static DeedRegistrarViewer Instance {
			get {
				if (instance == null || instance.IsDisposed) {
					instance = new DeedRegistrarViewer();
				}
				return instance;
			}
		}

		protected DeedTreeViewEventSink eventSink = null;
		protected EventSinkResponse response = null; // We don't really need this one at this time.
		/// <summary>
		/// Notification cookies; -1 means not registered, and Dispose only unregisters cookies that
		/// differ from it.
		/// </summary>
		protected int clientEventCookie = -1;
		protected int deedEventCookie = -1;

		#endregion	
	
		#region Initialization and Finalization

		/// <summary>
		/// The order matters: the controls must exist before handlers attach to them, and loading
		/// data needs the tree and its handlers in place.
		/// </summary>
		protected DeedRegistrarViewer() {
			this.InitializeComponent();
			this.CustomInitializeComponent();
			this.InitializeData();
		}

		#endregion
	
		#region Overloaded methods

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
				// Unregister existing events
				if (this.deedEventCookie != -1) {
					BusinessAdapter.Instance.Notification.Unregister(this.deedEventCookie);
				}
				if (this.clientEventCookie != -1) {
					BusinessAdapter.Instance.Notification.Unregister(this.clientEventCookie);
				}
			}
			base.Dispose(disposing);
		}

		#endregion
			
		#region Methods

		/// <summary>
		/// The fill-docked tree is added first, so it sits at the front of the z-order and takes
		/// whatever space the bottom-docked splitter and properties list leave. A width of -2 makes
		/// WinForms size the last column to fill the remaining width.
		/// </summary>
		private void InitializeComponent() {
			this.innerTreeView = new DeedTreeView();
			this.propertiesListView = new PropertiesListView();
			this.splitter1 = new Splitter();
			this.nameColumnHeader = new ColumnHeader();
			this.valueColumnHeader = new ColumnHeader();
			this.SuspendLayout();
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
			// propertiesListView
			// 
			this.propertiesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.nameColumnHeader,
																							  this.valueColumnHeader});
			this.propertiesListView.FullRowSelect = true;
			this.propertiesListView.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.propertiesListView.GridLines = true;
			this.propertiesListView.Location = new System.Drawing.Point(0, 384);
			this.propertiesListView.Name = "propertiesListView";
			this.propertiesListView.Size = new System.Drawing.Size(280, 150);
			this.propertiesListView.TabIndex = 3;
			this.propertiesListView.View = System.Windows.Forms.View.Details;
			// 
			// nameColumnHeader
			// 
			this.nameColumnHeader.Text = "Name";
			this.nameColumnHeader.Width = 100;
			// 
			// valueColumnHeader
			// 
			this.valueColumnHeader.Text = "Value";
			this.valueColumnHeader.Width = -2;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 381);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(280, 3);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// DeedRegistrarViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(280, 501);
			this.Controls.Add(this.innerTreeView);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.propertiesListView);
			this.Name = "DeedRegistrarViewer";
			this.Text = "CMS - Deed Registry";

			this.ResumeLayout(false);
		}

		/// <summary>
		/// Mouse-up drives the context menu and after-select drives the properties pane.
		/// </summary>
		private void CustomInitializeComponent() {
			this.innerTreeView.ImageList = CMSImageList.Instance.Icons;
			this.innerTreeView.MouseUp += new MouseEventHandler(OnPopup);
			this.innerTreeView.AfterSelect += new TreeViewEventHandler(OnDeedSelect);
		}

		protected virtual void InitializeData() {
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

			// The tree needs its viewer so that its InvalidateProperties can forward to this form.
			this.innerTreeView.Viewer = this;

			// Create the event sink objects that allow custom actions
			this.eventSink = new DeedTreeViewEventSink(innerTreeView);

			// Register any events sinks that need to be informed
			INotificationSink eventSink = this.eventSink;
			// Deed notifications are registered for every type, but client notifications only for
			// updates, which is the only client case the sink handles.
			this.deedEventCookie = BusinessAdapter.Instance.Notification.Register(eventSink, NotificationClass.DEED.ToString(), NotificationType.ALL);
			this.clientEventCookie = BusinessAdapter.Instance.Notification.Register(eventSink, NotificationClass.CLIENT.ToString(), NotificationType.UPDATE);
			this.response = new EventSinkResponse();
			this.response.EventSink = this.eventSink;

			// Deeds are read 100 at a time until an empty batch comes back. For example, 250 deeds
			// arrive as batches of 100, 100 and 50, then an empty batch ends the loop and the
			// iterator is released.
			DeedIterator iterator = DeedMgmtSessionSingleton.Session.GetAllDeeds();
			ArrayList result = iterator.GetNext(100);
			ArrayList items = new ArrayList();
			while (result.Count != 0) {
				items.AddRange(result);
				result = iterator.GetNext(100);
			}
			iterator.Release();
			iterator = null;
			foreach (DeedInfo info in items) {
				// Deeds whose client node comes back null are skipped. Each client node that is
				// found gets a create command and a new deed node as a child.
				ClientRegistrarTreeNode clientNode = this.innerTreeView.GetClientNode(info.ClientID, true);
				if (clientNode == null) {
					continue;
				}
				clientNode.CreateMenuCommand = new CreateDeedMenuCommand(this.innerTreeView);
				DeedRegistrarTreeNode node = new DeedRegistrarTreeNode();
				node.Deed = info;
				clientNode.Nodes.Add( node );
			}
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Reruns the selection handler for the current node so that the pane shows the changed
		/// deed data.
		/// </summary>
		public void InvalidateProperties() {
			this.OnDeedSelect(this, new TreeViewEventArgs(this.innerTreeView.SelectedNode, TreeViewAction.Unknown));
		}

		/// <summary>
		/// The pane is cleared first, so a selection of another type, or no selection, leaves it
		/// empty.
		/// </summary>
		public void OnDeedSelect(object sender, TreeViewEventArgs e) {
			this.propertiesListView.Items.Clear();
			if (this.innerTreeView.SelectedNode is DeedRegistrarTreeNode) {
				this.OnDeedTreeNodeSelect();
			} else if (this.innerTreeView.SelectedNode is ClientRegistrarTreeNode) {
				this.OnClientTreeNodeSelect();
			}
		}
				
		private void OnDeedTreeNodeSelect() {
			DeedInfo deedInfo = ((DeedRegistrarTreeNode)this.innerTreeView.SelectedNode).Deed;
			this.propertiesListView.Items.Add(new ListViewItem(new string[] { "Name", deedInfo.Name }));
			this.propertiesListView.Items.Add(new ListViewItem(new string[] { "Instruction Date", deedInfo.InstructionDate.ToLongDateString()}));
			this.propertiesListView.Items.Add(new ListViewItem(new string[] { "Registration Date", deedInfo.RegistrationDate.ToLongDateString()}));
			this.propertiesListView.Items.Add(new ListViewItem(new string[] { "Transferor", deedInfo.TransferorName}));
			this.propertiesListView.Items.Add(new ListViewItem(new string[] { "Lodgement Date", deedInfo.LodgmentDate.ToLongDateString()}));
			this.propertiesListView.Items.Add(new ListViewItem(new string[] { "Stamp Duty", deedInfo.StampDuty}));
			this.propertiesListView.Items.Add(new ListViewItem(new string[] { "Registration Fees", deedInfo.RegistrationFees }));
			this.propertiesListView.Items.Add(new ListViewItem(new string[] { "Document Disposal", deedInfo.DocumentDisposal }));
			// Line breaks are flattened into one cell: "A\r\nB" becomes "A\r, B" after the first
			// Replace and "A, B" after the second.
			this.propertiesListView.Items.Add(new ListViewItem(new string[] { "Storage", deedInfo.Storage.Replace("\n", ", ").Replace("\r","") }));
		}

		private void OnClientTreeNodeSelect() {
			IClientInfoDescriptor clientInfo = ((ClientRegistrarTreeNode)this.innerTreeView.SelectedNode).Client;
			this.propertiesListView.Items.Add(new ListViewItem(new string[] { "Name", clientInfo.Name }));
		}

		/// <summary>
		/// Only a right-click with a selected node shows a menu. The menu lists the selected node's
		/// commands and appears at the click point converted to screen coordinates.
		/// </summary>
		protected void OnPopup(object sender, MouseEventArgs e) {
			if (e.Button != MouseButtons.Right) {
				return;
			}
			if (this.innerTreeView.SelectedNode == null) {
				return;
			}
			RegistrarTreeNode selectedNode = (RegistrarTreeNode) this.innerTreeView.SelectedNode;
			CMS.Ui.MenuCommands.PopupMenu menu = new CMS.Ui.MenuCommands.PopupMenu();
			foreach (CMSMenuCommand command in selectedNode.ContextMenuItems) {
				menu.MenuCommands.Add(command);
			}
			menu.TrackPopup(innerTreeView, innerTreeView.PointToScreen(new Point(e.X, e.Y)));
		}
		#endregion

		#region Event handlers

		/// <summary>
		/// Applies business notifications to the tree. Events may arrive off the UI thread, so each
		/// handler uses Invoke to run the change on the thread that owns the tree, and each change
		/// logs its own exceptions.
		/// </summary>
		public class DeedTreeViewEventSink : UiEventSink {
		
			#region Member Variables

			private DeedTreeView innerTreeView = null;
			private EventSinkResponse response = null;

			#endregion

			#region Initialization and Finalization

			public DeedTreeViewEventSink(DeedTreeView innerTreeView) {
				this.innerTreeView = innerTreeView;
				this.response = new EventSinkResponse();
				this.response.EventSink = this;
			}

			#endregion
		
			#region Methods

			/// <summary>
			/// Dispatches on the type of the event object; objects that are neither client
			/// descriptors nor deeds are ignored.
			/// </summary>
			public override void OnUiEvent(ObjectEventArgs e) {
				if (e.EventObject is IClientInfoDescriptor) {
					this.OnClientUiEvent(e);
				} else if (e.EventObject is DeedInfo) {
					this.OnDeedUiEvent(e);
				}
			}

			private void OnClientUiEvent(ObjectEventArgs e) {
				if (e.EventType != NotificationType.UPDATE) {
					return;
				}
				this.innerTreeView.Invoke(new Action<IClientInfoDescriptor>(this.ThreadSafeUpdateClient), new Object[] {e.EventObject});
			}

			private void ThreadSafeUpdateClient(IClientInfoDescriptor clientDes) {
				if (clientDes == null) {
					return;
				}
				try {
					// An update for a client with no node is ignored.
					ClientRegistrarTreeNode node = this.innerTreeView.GetClientNode(clientDes.ID, false);
					if (node == null) {
						return;
					}
					node.Client = clientDes;
				} catch (Exception exception) {
					CMSLogger.Logger.Error(exception);
				}
			}

			/// <summary>
			/// Event types other than create, delete and update are ignored.
			/// </summary>
			private void OnDeedUiEvent(ObjectEventArgs e) {
				if (e.EventType == NotificationType.CREATE) {
					this.innerTreeView.Invoke(new Action<DeedInfo>(this.ThreadSafeAddDeed), new Object[] {e.EventObject});
				} else if (e.EventType == NotificationType.DELETE) {
					this.innerTreeView.Invoke(new Action<DeedInfo>(this.ThreadSafeDeleteDeed), new Object[] {e.EventObject});
				} else if (e.EventType == NotificationType.UPDATE) {
					this.innerTreeView.Invoke(new Action<DeedInfo>(this.ThreadSafeUpdateDeed), new Object[] { e.EventObject });
				}
			}

			protected void ThreadSafeAddDeed(DeedInfo deedInfo) {
				if (deedInfo == null) {
					return;
				}
				try {
					// Mirrors the initial load: the deed goes under its client node, which also
					// receives the create command.
					ClientRegistrarTreeNode clientNode = this.innerTreeView.GetClientNode(deedInfo.ClientID, true);
					if (clientNode == null) {
						return;
					}
					clientNode.CreateMenuCommand = new CreateDeedMenuCommand(this.innerTreeView);
					DeedRegistrarTreeNode node = new DeedRegistrarTreeNode();
					node.Deed = deedInfo;
					clientNode.Nodes.Add(node);
				} catch (Exception exception) {
					CMSLogger.Logger.Error(exception);
				}
			}

			protected void ThreadSafeUpdateDeed(DeedInfo deedInfo) {
				if (deedInfo == null) {
					return;
				}
				try {
					// The update goes to the first node with the deed's ID, and setting Deed also
					// refreshes its text and the pane.
					DeedRegistrarTreeNode deedNode = this.innerTreeView.GetDeedNode(deedInfo.ID);
					if (deedNode == null) {
						return;
					}
					deedNode.Deed = deedInfo;
				} catch (Exception exception) {
					CMSLogger.Logger.Error(exception);
				}

			}

			protected void ThreadSafeDeleteDeed(DeedInfo deedInfo) {
				if (deedInfo == null) {
					return;
				}
				try {
					DeedRegistrarTreeNode deedNode = this.innerTreeView.GetDeedNode(deedInfo.ID);
					if (deedNode == null) {
						return;
					}
					// Once the last deed under a client is gone, the client node is removed from
					// the top level, so clients with no deeds are not left in the tree.
					TreeNode parent = deedNode.Parent;
					parent.Nodes.Remove(deedNode);
					if (parent.Nodes.Count == 0) {
						this.innerTreeView.Nodes.Remove(parent);
					}
				} catch (Exception exception) {
					CMSLogger.Logger.Error(exception);
				}
			}
			#endregion

		}
		#endregion
	}
}
