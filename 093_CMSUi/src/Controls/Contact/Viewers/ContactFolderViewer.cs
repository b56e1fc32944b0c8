/*
 * Shows contact categories, and the folders under them, in a tree inside a user control. Assigning
 * Category rebuilds the tree and re-registers for contact folder notifications under one cookie,
 * which Dispose releases. A null category puts a root node above every category; a set one makes
 * that category the only top node. Categories with children get a placeholder so they can be
 * expanded, expanding a node asks it to load, and right-click opens the selected node's own menu.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Util;
using CMS.Ui.Forms;
using CMS.Util;
using CMS.Ui.Controls.Contact.TreeNodes;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

using CMS.Business.Notification;
using CMS.Business.Contact;
using System.Collections;
using CMS.Business.Util;

namespace CMS.Ui.Controls.Contact.Viewers
{
	/// <summary>
	/// Summary description for ContactFolderViewer.
	/// </summary>
	public class ContactFolderViewer : System.Windows.Forms.UserControl
	{
		#region Data Members
		/// <summary>
		/// Created in CustomInitializeComponent with the tree view and the constructing thread's
		/// synchronization context, so it exists before any registration passes it along.
		/// </summary>
		private INotificationSink	_eventSink							= null;
		/// <summary>
		/// Registration handle; -1 means nothing is registered, which InitializeData and Dispose
		/// both check before unregistering.
		/// </summary>
		private int								_folderEventCookie			= -1;
		private BaseTreeView			_innerTreeView						= null;

		private IContactCategoryInfo _category = null;
		public IContactCategoryInfo Category
		{
			get
			{
				return _category;
			}

			set
			{
				// The field is set first because the rebuild reads it to choose between the
				// all-categories and single-category layouts.
				this._category = value;
				InitializeData();
			}
		}

		private System.Windows.Forms.ColumnHeader _nameColumn;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Properties
		public ContactFolderViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CustomInitializeComponent();
		}
		#endregion

		public IContactFolderInfo SelectedContactFolder
		{
			get
			{
				// Null both when nothing is selected and when the selection is not a folder node.
				if (_innerTreeView.SelectedNode == null || !(_innerTreeView.SelectedNode is FolderTreeNode))
				{
					return null;
				}
				else
				{
					FolderTreeNode folderTreeNode = _innerTreeView.SelectedNode as FolderTreeNode;
					return folderTreeNode.Folder;
				}
			}
		}

		public IContactCategoryInfo SelectedContactCategory
		{
			get
			{
				if (_innerTreeView.SelectedNode == null || !(_innerTreeView.SelectedNode is CategoryTreeNode))
				{
					return null;
				}
				else
				{
					CategoryTreeNode categoryTreeNode = _innerTreeView.SelectedNode as CategoryTreeNode;
					return categoryTreeNode.ContactCategory;
				}
			}
		}

		/// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
				if (_folderEventCookie != -1)
				{
					INotificationSource notification = BusinessAdapter.Instance.Notification;
					notification.Unregister(_folderEventCookie);
				}
			}
			base.Dispose( disposing );
		}

		/// This method is required for Windows Form Designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// need to replace the contents of this method.
		private void InitializeComponent()
		{
            this._innerTreeView = new CMS.Ui.Forms.BaseTreeView();
            this._nameColumn = new System.Windows.Forms.ColumnHeader();
            // 
            // innerTreeView
            // 
            this._innerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._innerTreeView.ImageIndex = -1;
            this._innerTreeView.Location = new System.Drawing.Point(0, 0);
            this._innerTreeView.Name = "innerTreeView";
            this._innerTreeView.SelectedImageIndex = -1;
            this._innerTreeView.Size = new System.Drawing.Size(360, 224);
            this._innerTreeView.TabIndex = 0;
            // 
            // _nameColumn
            // 
            this._nameColumn.Text = "Contact Name";
            this._nameColumn.Width = 250;
            // 
            // ContactViewer
            // 
            this.Name = "ContactViewer";
            this.Size = new System.Drawing.Size(360, 224);

		}

		protected void CustomInitializeComponent()
		{
			//docking
			this._innerTreeView.Dock = DockStyle.Fill;
			this.Controls.AddRange(new Control[] { this._innerTreeView });

			//image list
			_innerTreeView.ImageList = CMSImageList.Instance.Icons;

			//set up the properties for the treeview
			_innerTreeView.FullRowSelect = true;
			_innerTreeView.HideSelection = false;
			_innerTreeView.Sorted = true;
			_innerTreeView.MouseUp += new MouseEventHandler(OnPopup);
			_innerTreeView.BeforeExpand += new TreeViewCancelEventHandler(OnBeforeExpand);

			_eventSink			= new ContactEventSink(_innerTreeView, System.Threading.SynchronizationContext.Current);
		}

		protected void InitializeData()
		{
			try
			{
				NotificationClass notificationClass		= NotificationClass.CONTACTFOLDER;
				NotificationType notificationType		= NotificationType.Regular;
				// Any earlier registration is unregistered before registering again, so Dispose
				// only has the current one to unregister.
				if (_folderEventCookie != -1)
				{
					BusinessAdapter.Instance.Notification.Unregister(_folderEventCookie);
					_folderEventCookie = -1;
				}
				// The class name passed is the enum member's name from ToString().
				_folderEventCookie = BusinessAdapter.Instance.Notification.Register(_eventSink, notificationClass.ToString(), notificationType);

				_innerTreeView.BeginUpdate();		//begin suspended - redraw.  end in the finally
				_innerTreeView.Nodes.Clear();
				
				if (this._category == null)
				{
					_innerTreeView.Nodes.Add(new ContactRootTreeNode(_innerTreeView));
					// The categories are drained into a list that is used for the child nodes and
					// again for the children check.
					ArrayList contactCategories = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.ContactCategory.GetAllContactCategorys());
					foreach (ContactCategoryInfo category in contactCategories)
					{
						CategoryTreeNode categoryTreeNode = new CategoryTreeNode(category, _innerTreeView);
						_innerTreeView.Nodes[0].Nodes.Add(categoryTreeNode);
					}
					//find the categories that have children..
					_innerTreeView.Invoke(new Action<ArrayList>(ThreadSafeLoadCategoryFolders), contactCategories);
				}
				else
				{
					ArrayList cats = new ArrayList();
					cats.Add(this._category);
					CategoryTreeNode categoryTreeNode = new CategoryTreeNode(this._category, _innerTreeView);
					_innerTreeView.Nodes.Add(categoryTreeNode);
					// Invoke runs the children check synchronously on the tree view's owning
					// thread, still before EndUpdate in the finally.
					_innerTreeView.Invoke(new Action<ArrayList>(ThreadSafeLoadCategoryFolders), cats);


				}
			}
			finally
			{
				// Redrawing resumes even if loading throws; the exception still reaches whoever
				// set Category.
				_innerTreeView.EndUpdate();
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

			// One call returns which of the listed category IDs have children, rather than one
			// query per category.
			List<int> hasChildCatIds = ContactCategoryMgmtSessionSingleton.Session.GetCategoriesWithChildren(catIds);

			foreach (int id in hasChildCatIds)
			{
				CategoryTreeNode TNode = ContactViewerUtil.GetCategoryTreeNode(_innerTreeView.Nodes[0], id);
				if (TNode !=  null)
				{
					// A text-only placeholder child makes the node expandable, so opening it
					// raises OnBeforeExpand, which calls the node's Load.
					TNode.Nodes.Add("Loading...");
				}
			}
		}


		private void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			try
			{
				// Other node types expand without loading; a failing Load is logged and the
				// expansion is not cancelled.
				ContactBaseTreeNode treeNode = e.Node as ContactBaseTreeNode;
				if(treeNode == null)
				{
					return;
				}

				treeNode.Load();
			}
			catch(Exception exception)
			{
				CMSLogger.Logger.Error(exception);
			}
		}

		private void OnPopup(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
			{
				return;
			}
			else
			{
                if (_innerTreeView.SelectedNode == null)
                {
					return;
				}
			}

			try
			{
				// The menu belongs to the selected node, not necessarily the one under the
				// pointer, and the pointer position is converted to screen space only to place it;
				// a non-ContactBaseTreeNode selection makes this cast throw and is just logged.
				ContactBaseTreeNode tn = (ContactBaseTreeNode)_innerTreeView.SelectedNode;

				PopupMenu pm = new PopupMenu();
				pm.MenuCommands.AddRange(tn.GetContextMenuItems(_innerTreeView));
				pm.TrackPopup(_innerTreeView, _innerTreeView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);
			}
		}
	}
}
