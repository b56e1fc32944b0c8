/*
 * Presents contact categories in a tree above a two-column properties list, as one MDI child form
 * that is rebuilt once the previous one is disposed. ShowInstance attaches it to the desktop MDI
 * parent, shows it maximized and calls InitializeData, which re-registers for notifications and
 * reloads the tree. Selecting a node fills the list for categories and contacts and hands the
 * node's menu items to the MDI parent; right-click opens the node's context menu. Category updates
 * from the event sink refresh the list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Ui.Util;
using CMS.Ui.Forms;
using CMS.Util;
using CMS.Ui.Controls.Contact.TreeNodes;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

using CMS.Business.Notification;
using CMS.Business.Contact;
using CMS.Business.Util;
using CMS.Business.Security;
using CMS.Business.Domain;
using CMS.Ui.Desktop;

namespace CMS.Ui.Controls.Contact.Viewers 
{
	/// <summary>
	/// Summary description for ContactViewer.
	/// </summary>
	public class ContactViewer : System.Windows.Forms.Form, IContactPropertiesView
	{
		#region Data Members
		/// <summary>
		/// One sink serves all three registrations; its ContactCategoryUpdated event is hooked in
		/// CustomInitializeComponent.
		/// </summary>
		private INotificationSink	_eventSink							= null;
		private BaseTreeView			_innerTreeView						= null;
		/// <summary>
		/// Each cookie stays -1 while unregistered; InitializeData and Dispose unregister only
		/// cookies that are not -1.
		/// </summary>
		private int								_categoryEventCookie			= -1;
		private int								_folderEventCookie			= -1;
		private int								_contactEventCookie			= -1;

		/// <summary>
		/// Read only through Instance, which builds a new form when this one is null or disposed,
		/// for example after the window is closed.
		/// </summary>
		private static ContactViewer	instance;
		private System.Windows.Forms.ColumnHeader nameColumnHeader;
		private System.Windows.Forms.ColumnHeader valueColumnHeader;
		private CMS.Ui.Forms.PropertiesListView _propertiesListView;
		private System.Windows.Forms.Splitter splitter1;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Properties

		public static ContactViewer Instance
		{
			get
			{
				//if the instace is null then populate it
				if (instance == null || instance.IsDisposed)
				{
					instance = new ContactViewer();
				}
				return instance;
			}
		}

		/// <summary>
		/// Private, so Instance is the only way to obtain the form.
		/// </summary>
		private ContactViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CustomInitializeComponent();
		}
		#endregion

		#region Methods
		public void RefreshProperties()
		{
			try
			{
				// Cleared first, so a selection that is neither a category nor a contact leaves
				// the list empty.
				this._propertiesListView.Items.Clear();

				if (this._innerTreeView.SelectedNode is CategoryTreeNode)
				{
					OnCategoryNodeSelect();
				}
				else if (this._innerTreeView.SelectedNode is ContactTreeNode)
				{
					OnContactNodeSelect();
				}
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
			}
		}

		/// <summary>
		/// This registers for contact, category and folder notifications using the enum
		/// descriptions as class names, then reloads the tree. Each call releases any earlier
		/// registrations before registering again, and ShowInstance calls it on every show that
		/// does not return early.
		/// </summary>
		public void InitializeData()
		{
			NotificationClass contactNC                     = NotificationClass.CONTACT;
			NotificationClass categoryNC					= NotificationClass.CONTACTCATEGORY;
			NotificationClass folderNC						= NotificationClass.CONTACTFOLDER;
			NotificationType notificationType				= NotificationType.Regular;

			if (this._contactEventCookie != -1) BusinessAdapter.Instance.Notification.Unregister(this._contactEventCookie);
			if (this._categoryEventCookie != -1) BusinessAdapter.Instance.Notification.Unregister(this._categoryEventCookie);
			if (this._folderEventCookie != -1) BusinessAdapter.Instance.Notification.Unregister(this._folderEventCookie);

			this._contactEventCookie						= BusinessAdapter.Instance.Notification.Register(this._eventSink, EnumUtil.GetDescription(contactNC), notificationType);
			this._categoryEventCookie						= BusinessAdapter.Instance.Notification.Register(this._eventSink, EnumUtil.GetDescription(categoryNC), notificationType);
			this._folderEventCookie							= BusinessAdapter.Instance.Notification.Register(this._eventSink, EnumUtil.GetDescription(folderNC), notificationType);

			this.LoadContactCategories();
		}

		public static ContactViewer ShowInstance()
		{
			ContactViewer view = ContactViewer.Instance;

			//if this form is already the active child return it
			if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == view)
			{
				// An already active viewer is returned without re-registering or reloading.
				return view;
			}

			//save the active ones status

			FormWindowState activeState		= FormWindowState.Minimized;
			FormWindowState maxState		= FormWindowState.Maximized;

			if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
			{
				activeState = maxState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
			}
			view.MdiParent = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent;
			view.WindowState = FormWindowState.Maximized;
			view.Show();
			view.BringToFront();
			// Runs after Show, so the tree view is on screen before LoadContactCategories calls
			// Invoke on it.
			view.InitializeData();
			return view;
		}

		private void LoadContactCategories()
		{
			try
			{
				this._innerTreeView.BeginUpdate();//begin suspended - redraw

				//clear the existing stuff the treeview has in it
				this._innerTreeView.Nodes.Clear();
				
				this._innerTreeView.Nodes.Add(new ContactRootTreeNode(this._innerTreeView));
				// The drained list builds the category nodes and is reused for the children check
				// once redrawing resumes.
				ArrayList contactCategories		= IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.ContactCategory.GetAllContactCategorys());
				foreach (ContactCategoryInfo category in contactCategories)
				{
					CategoryTreeNode categoryTreeNode = new CategoryTreeNode(category, this._innerTreeView);
					this._innerTreeView.Nodes[0].Nodes.Add(categoryTreeNode);
				}
				this._innerTreeView.ExpandAll();
				this._innerTreeView.EndUpdate();

				//Load folders within categories..
				this._innerTreeView.Invoke(new Action<ArrayList>(ThreadSafeLoadCategoryFolders), contactCategories);

			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
				// Failures are logged and also shown in a stop-icon message box whose caption
				// begins with the current domain name.
				MessageBox.Show("Failed to load the Contact Viewer due to: " + exception.ToString(), DomainManager.Instance.Domain + " Contact Viewer", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		private void ThreadSafeLoadCategoryFolders(ArrayList contactCategories)
		{
			// Get All folders that has children...
			List<int> catIds = new List<int>(contactCategories.Count);
			foreach (IContactCategoryInfo category in contactCategories)
			{
				catIds.Add(category.ID);
			}

			// Returns the IDs, among those sent, of categories with children; any ID with no node
			// under the root is skipped below.
			List<int> hasChildCatIds = ContactCategoryMgmtSessionSingleton.Session.GetCategoriesWithChildren(catIds);

			foreach (int id in hasChildCatIds)
			{
				CategoryTreeNode TNode = ContactViewerUtil.GetCategoryTreeNode(this._innerTreeView.Nodes[0], id);
				if (TNode !=  null)
				{
					// The placeholder gives the category an expand glyph; opening it raises
					// OnBeforeExpand, which calls the node's Load.
					TNode.Nodes.Add("Loading...");
				}
			}
		}
		#endregion

		/// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			// Each registered cookie is released here; the next Instance call then builds a fresh
			// form.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (this._categoryEventCookie			!= -1)
				{
					BusinessAdapter.Instance.Notification.Unregister(this._categoryEventCookie);
				}
				if (this._folderEventCookie				!= -1)
				{
					BusinessAdapter.Instance.Notification.Unregister(this._folderEventCookie);
				}
				if (this._contactEventCookie			!= -1)
				{
					BusinessAdapter.Instance.Notification.Unregister(this._contactEventCookie);
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ContactViewer));
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.valueColumnHeader = new System.Windows.Forms.ColumnHeader();
			this._propertiesListView = new CMS.Ui.Forms.PropertiesListView();
			this._innerTreeView = new CMS.Ui.Forms.BaseTreeView();
			this.SuspendLayout();
			// 
			// splitter1
			// 
			this.splitter1.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 431);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(536, 3);
			this.splitter1.TabIndex = 4;
			this.splitter1.TabStop = false;
			// 
			// nameColumnHeader
			// 
			this.nameColumnHeader.Text = "Name";
			this.nameColumnHeader.Width = 100;
			// 
			// valueColumnHeader
			// 
			this.valueColumnHeader.Text = "Value";
			this.valueColumnHeader.Width = 195;
			// 
			// _propertiesListView
			// 
			this._propertiesListView.CheckBookEvenRowBackColor = Color.Empty;
			this._propertiesListView.CheckBookEvenRowForeColor = Color.Empty;
			this._propertiesListView.CheckBookLookEnabled = false;
			this._propertiesListView.CheckBookOddRowBackColor = Color.Empty;
			this._propertiesListView.CheckBookOddRowForeColor = Color.Empty;
			this._propertiesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.nameColumnHeader,
																							   this.valueColumnHeader});
			this._propertiesListView.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._propertiesListView.FullRowSelect = true;
			this._propertiesListView.GridLines = true;
			this._propertiesListView.HeaderColor = Color.Empty;
			this._propertiesListView.HeaderImageList = null;
			this._propertiesListView.Location = new System.Drawing.Point(0, 434);
			this._propertiesListView.Name = "propertiesListView";
			this._propertiesListView.PaintSortedColumnBackground = true;
			this._propertiesListView.Size = new System.Drawing.Size(536, 85);
			this._propertiesListView.SortingEnabled = true;
			this._propertiesListView.SortOrder = System.Windows.Forms.SortOrder.Ascending;
			this._propertiesListView.TabIndex = 3;
			this._propertiesListView.View = System.Windows.Forms.View.Details;
			// 
			// _innerTreeView
			// 
			this._innerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._innerTreeView.Location = new System.Drawing.Point(0, 0);
			this._innerTreeView.Name = "innerTreeView";
			this._innerTreeView.Size = new System.Drawing.Size(536, 431);
			this._innerTreeView.TabIndex = 0;
			// 
			// ContactViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 519);
			this.Controls.Add(this._innerTreeView);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this._propertiesListView);
			this.Icon = CMS.Ui.Forms.Properties.Resources.App;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "ContactViewer";
			this.Text = "Contacts";
			this.ResumeLayout(false);

		}

		protected void CustomInitializeComponent()
		{
			//window title
			this.Text = CMS.Business.Domain.DomainManager.Instance.Domain + " - Contact Viewer";

			//docking
			this._innerTreeView.Dock = DockStyle.Fill;

			//image list
			_innerTreeView.ImageList = CMSImageList.Instance.Icons;

			//set up the properties for the treeview
			_innerTreeView.FullRowSelect = true;
			_innerTreeView.HideSelection = false;
			_innerTreeView.Sorted = true;
			_innerTreeView.MouseUp += new MouseEventHandler(OnPopup);
			_innerTreeView.BeforeExpand += new TreeViewCancelEventHandler(OnBeforeExpand);
			_innerTreeView.AfterSelect += new TreeViewEventHandler(OnContactSelect);

			this._eventSink						= new ContactEventSink(_innerTreeView, System.Threading.SynchronizationContext.Current);
			(this._eventSink as ContactEventSink).ContactCategoryUpdated	+= new Action<IContactCategoryInfo>(OnContactCategoryUpdated);
		}
		#endregion

		#region EventHandler
		private void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			try
			{
				ContactBaseTreeNode treeNode = e.Node as ContactBaseTreeNode;
				if(treeNode == null)
				{
					return;
				}

				// Nodes of other types expand untouched; errors are logged without cancelling the
				// expansion.
				treeNode.Load();
			}
			catch(Exception exception)
			{
				CMSLogger.Logger.Error(exception);
			}
		}

		private void OnContactCategoryUpdated(IContactCategoryInfo categoryInfo)
		{
			try
			{
				// Always cleared, refilled only on an ID match: with category 5 selected, an
				// update for 5 shows its new name and prefix, while one for 7 leaves the list
				// empty.
				_propertiesListView.Items.Clear();
				if (this._innerTreeView.SelectedNode != null && _innerTreeView.SelectedNode is CategoryTreeNode)
				{
					if ((_innerTreeView.SelectedNode as CategoryTreeNode).ContactCategory.ID == categoryInfo.ID)
					{
						_propertiesListView.Items.Add(new ListViewItem(new string[] {"Name", categoryInfo.Name}));
						_propertiesListView.Items.Add(new ListViewItem(new string[] {"Prefix", categoryInfo.ReplacementPrefix}));
					}
				}
			}
			catch(Exception exception)
			{
				CMSLogger.Logger.Error(exception);
			}
		}

		protected void OnPopup(object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button != MouseButtons.Right)
				{
					return;
				}

				// Returns on a null or empty SelectedNodes; otherwise the menu comes from
				// SelectedNode.
				if (this._innerTreeView.SelectedNodes == null || this._innerTreeView.SelectedNodes.Count == 0)
				{
					return;
				}

				ContactBaseTreeNode tn = (ContactBaseTreeNode) this._innerTreeView.SelectedNode;

				PopupMenu pm = new PopupMenu();
				// This overload also receives the form, which implements IContactPropertiesView; a
				// selection that fails the cast above is only logged.
				pm.MenuCommands.AddRange(tn.GetContextMenuItems(this._innerTreeView, this));
				pm.TrackPopup(this._innerTreeView, this._innerTreeView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
			}
		}

		protected void OnContactSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
                ContactBaseTreeNode tn = (ContactBaseTreeNode)e.Node;
				// The MDI parent gets the menu items keyed by the node's full type name; if the
				// cast above throws, the list keeps its old rows because it is not yet cleared.
				DesktopMdiParent.Instance.SetOptions(tn.GetType().ToString(), tn.GetContextMenuItems(this._innerTreeView));

				_propertiesListView.Items.Clear();

				if (this._innerTreeView.SelectedNode is CategoryTreeNode)
				{
					OnCategoryNodeSelect();
				}
				else if (this._innerTreeView.SelectedNode is ContactTreeNode)
				{
					OnContactNodeSelect();
				}
			}
			catch(Exception exception)
			{
				CMSLogger.Logger.Error(exception);
			}
		}

		private void OnCategoryNodeSelect()
		{
			// Expects a selected CategoryTreeNode; both callers check the type first and catch any
			// exception.
			IContactCategoryInfo category = (this._innerTreeView.SelectedNode as CategoryTreeNode).ContactCategory;
			this._propertiesListView.Items.Add(new ListViewItem(new string[] {"Name", category.Name}));
			this._propertiesListView.Items.Add(new ListViewItem(new string[] {"Prefix", category.ReplacementPrefix}));
		}

		private void OnContactNodeSelect()
		{
			try
			{
				// The properties list renders the contact's display properties itself; errors are
				// logged here and never reach the callers.
				this._propertiesListView.DisplayProperties = (this._innerTreeView.SelectedNode as ContactTreeNode).Contact.DisplayProperties;
			}
			catch(System.Exception exception)
			{
				CMSLogger.Logger.Error(exception);
			}
		}
		#endregion
	}
}
