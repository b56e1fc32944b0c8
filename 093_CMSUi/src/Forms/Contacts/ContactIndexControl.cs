/*
 * Shows contact categories as top-level tree nodes, with folders nested under them. Children are
 * loaded lazily: a node known to have children gets a "Loading..." placeholder so it shows an
 * expand glyph. On first expansion the placeholder is replaced by real folder nodes, and a single
 * batch query marks which of those folders have children in turn. Selecting a node raises
 * OnFilterContacts, and right-click and F2 open node-specific commands. A nested event sink
 * receives category and folder notifications, marshals them to the tree's thread, and adds,
 * removes or updates the matching nodes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using System.Collections;

using CMS.Util;
using CMS.Business.Util;
using CMS.Business.Contact;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Ui.Util;
using CMS.Ui.Notification;
using CMS.Ui.Controls.Contact.TreeNodes;
using CMS.Ui.Controls.Contact.MenuItems;
using CMS.Ui.Controls.Contact.Viewers;
using CMS.Ui.Desktop;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms.Contacts
{
	public class ContactIndexControl : UserControl
	{
		#region Inner Types

		/// <summary>
		/// The value is an int ID for category and folder attributes, and a category name string
		/// for the contact type.
		/// </summary>
		public delegate void ContactFilterHandler(String attributeName, Object attributeValue);

		#endregion

		#region Constructor, Destructor & Terminator

		public ContactIndexControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CustomInitializeComponent();
		}

		#endregion

		[field: NonSerialized]
		public event ContactFilterHandler OnFilterContacts;

		#region Component Designer generated code
		
		/// <summary>
		/// The sink captures SynchronizationContext.Current, which is the context of the thread
		/// building the control, normally the UI thread. The tree is sorted, so nodes take
		/// alphabetical order rather than insertion order.
		/// </summary>
		private void CustomInitializeComponent()
		{
			this.treeView = new BaseTreeView();
            this.treeView.Dock = DockStyle.Fill;
            this.treeView.FullRowSelect = true;
            this.treeView.HideSelection = false;
            this.treeView.Sorted = true;
            this.treeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnPopup);
			this.treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this.treeView.BeforeExpand += new TreeViewCancelEventHandler(this.OnBeforeExpand);
			this.treeView.AfterSelect += new TreeViewEventHandler(this.OnAfterSelect);
			this.Controls.Add(this.treeView);

			this.eventSink = new EventSink(this.treeView, SynchronizationContext.Current);						
		}
		
		/// <summary>
		/// The sink is registered for every notification type of both categories and folders before
		/// the tree is filled. Only category nodes are created here; folders wait until a category
		/// is expanded.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			BusinessAdapter.Instance.Notification.Register(this.eventSink,
				EnumUtil.GetDescription(NotificationClass.CONTACTCATEGORY), NotificationType.ALL);
			BusinessAdapter.Instance.Notification.Register(this.eventSink,
				EnumUtil.GetDescription(NotificationClass.CONTACTFOLDER), NotificationType.ALL);

			try
			{
				// BeginUpdate suppresses repainting while many nodes are added. EndUpdate in the
				// finally block re-enables painting even if a query throws.
				this.treeView.BeginUpdate();

				ArrayList contactCat = IteratorUtil.GetAllAndRelease(CMS.Business.Contact.ContactCategoryMgmtSessionSingleton.Session.GetAllContactCategorys());
				List<IContactCategoryInfo> contactCategories = new List<IContactCategoryInfo>((IContactCategoryInfo[])contactCat.ToArray(typeof(IContactCategoryInfo)));

				foreach(ContactCategoryInfo contactCategory in contactCategories)
				{
					this.treeView.Nodes.Add(new CategoryTreeNode(contactCategory, this.treeView));
				}

				// OnLoad normally runs on the UI thread, so the direct call is taken. Invoke is
				// used only when the tree belongs to another thread.
				if (treeView.InvokeRequired)
				{
					this.treeView.Invoke(new Action<List<IContactCategoryInfo>>(this.ThreadSafeLoadCategoryFolders), new object[] { contactCategories });
				}
				else
				{
					this.ThreadSafeLoadCategoryFolders(contactCategories);
				}
			}
			finally
			{
				this.treeView.EndUpdate();
			}
		}

		/// <summary>
		/// One server call returns the IDs of the categories that have children. For each ID the
		/// top-level nodes are searched linearly. For example, with categories 1, 2 and 3 and a
		/// result of [2], only node 2 gets a placeholder and an expand glyph.
		/// </summary>
		private void ThreadSafeLoadCategoryFolders(List<IContactCategoryInfo> contactCategories)
		{
			List<int> categoryIDs = new List<int>(contactCategories.Count);
			foreach (IContactCategoryInfo cat in contactCategories)
			{
				categoryIDs.Add(cat.ID);
			}
			List<int> visibleCategories = ContactCategoryMgmtSessionSingleton.Session.GetCategoriesWithChildren(categoryIDs);
			
			foreach (int catID in visibleCategories)
			{
				foreach (CategoryTreeNode treeNode in this.treeView.Nodes)
				{
					if (treeNode.ContactCategory.ID == catID)
					{
						//add blank node so that node is marked as having children ready for expansion
						treeNode.Nodes.Add("Loading...");
						break;
					}
				}
			}
		}

		/// <summary>
		/// F2 opens the edit command that fits the selected node: modify for a category, rename for
		/// a folder. Any other selection, or no selection, does nothing.
		/// </summary>
		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F2)
			{
				CMSMenuCommand command = null;
				if(this.treeView.SelectedNode is CategoryTreeNode)
				{
					command = new ModifyCategoryMenuItem(this.treeView);
				}
				else if(this.treeView.SelectedNode is FolderTreeNode)
				{
					command = new RenameFolderMenuItem(this.treeView);
				}

				if(command != null)
				{
					command.OnForceClick();
				}
			}
		}

		#region Event Handlers

		/// <summary>
		/// With nothing selected, the only menu item is the one that creates a category. Otherwise
		/// the selected node supplies its own items. An empty item set shows no menu, and errors
		/// from building or showing the popup are logged, not thrown.
		/// </summary>
		protected void OnPopup(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
			{
				return;
			}

			CMSMenuCommand[] commands = null;
			if(this.treeView.SelectedNodes == null || this.treeView.SelectedNodes.Count == 0)
			{
				commands = new CMSMenuCommand[] {new CreateCategoryMenuItem(this.treeView)};
			}
			else
			{
				ContactBaseTreeNode node = (ContactBaseTreeNode) ((this.treeView.SelectedNode));
				commands = node.GetContextMenuItems(this.treeView);
			}

			if(commands == null || commands.Length == 0)
			{
				return;
			}

			try
			{
				PopupMenu popup = new PopupMenu();
				popup.MenuCommands.AddRange(commands);

				popup.TrackPopup(this.treeView, this.treeView.PointToScreen(new Point(e.X, e.Y)));
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// The Loaded flag limits loading to the first expansion of a node. The first step clears
		/// the "Loading..." placeholder. Any exception is logged, and the node keeps whatever
		/// children were added before the failure.
		/// </summary>
		private void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			try
			{
				if (e.Node is CategoryTreeNode)
				{
					CategoryTreeNode node = e.Node as CategoryTreeNode;
					if (node == null || node.Loaded)
					{
						return;
					}

					node.Nodes.Clear();

					ArrayList folders = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.ContactFolder.GetAllFolders(node.ContactCategory));
					List<int> loadedFolders = new List<int>();

					// A category's folder list contains folders at every depth, so only those with
					// ParentFolderID -1 become direct children. For example, folders A (parent -1)
					// and B (parent A) give only node A; B appears when A is expanded.
					foreach (ContactFolderInfo folder in folders)
					{
						if (folder.ParentFolderID == -1)
						{
							FolderTreeNode treeNode = new FolderTreeNode(folder, node.ContactCategory, this.treeView);
							loadedFolders.Add(treeNode.Folder.ID);
							node.Nodes.Add(treeNode);
						}
					}
					node.Loaded = true;

                    // add all top level folder ids to collection of loadedFolders and do a single check for whether
                    // these folders have child nodes
                    if (loadedFolders.Count > 0)
                    {
                        // A single batch call, rather than one call per folder, returns which of
                        // the new folders have children. Each of those folders gets a placeholder
                        // so it can be expanded.
                        List<int> visibleFolders = ContactCategoryMgmtSessionSingleton.Session.GetFoldersWithChildren(loadedFolders);
                        foreach (int treeNodeId in visibleFolders)
                        {
                            FolderTreeNode treeNode = ContactViewerUtil.GetFolderTreeNode(node, treeNodeId);
                            treeNode.Nodes.Add("Loading...");
                        }
                    }
				}
				else if (e.Node is FolderTreeNode)
				{
					FolderTreeNode node = e.Node as FolderTreeNode;
					if (node == null || node.Loaded)
					{
						return;
					}

					node.Nodes.Clear();
					
					// GetSubFolders returns only the direct children of this folder, so no parent
					// filtering is needed here.
					List<IContactFolderInfo> folders = BusinessAdapter.Instance.ContactFolder.GetSubFolders(node.Folder.ID);
                    List<int> loadedFolders = new List<int>();

					foreach (IContactFolderInfo folder in folders)
					{
						FolderTreeNode treeNode = new FolderTreeNode(folder, node.Category, this.treeView);
                        loadedFolders.Add(treeNode.Folder.ID);
						e.Node.Nodes.Add(treeNode);
					}

					node.Loaded = true;

                    if (loadedFolders.Count == 0)
                    {
                        return;
                    }
                    List<int> visibleFolders = ContactCategoryMgmtSessionSingleton.Session.GetFoldersWithChildren(loadedFolders);

                    // GetFolderTreeNode searches from a category node, so the loop climbs the
                    // parents until it reaches the enclosing category.
                    TreeNode categoryNode = node.Parent;
                    while (!(categoryNode is CategoryTreeNode) || categoryNode == null)
                    {
                        categoryNode = categoryNode.Parent;
                    }
                    if (categoryNode == null)
                    {
                        return;
                    }

                    foreach (int treeNodeId in visibleFolders)
                    {
                        FolderTreeNode treeNode = ContactViewerUtil.GetFolderTreeNode(categoryNode as CategoryTreeNode, treeNodeId);
                        treeNode.Nodes.Add("Loading...");
                    }
				}
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// A category selection raises two events in order: CATEGORY with the ID, which reloads the
		/// cards, then CONTACTTYPE with the category name. A folder selection raises only FOLDER
		/// with the folder ID.
		/// </summary>
		private void OnAfterSelect(object sender, TreeViewEventArgs e)
		{
			if (e.Node is CategoryTreeNode)
			{
				this.OnFilterContacts.Invoke(KnownContactAttributeRoles.CATEGORY, 
					((e.Node as CategoryTreeNode).ContactCategory.ID));

				this.OnFilterContacts.Invoke(KnownContactAttributeRoles.CONTACTTYPE,
					(e.Node as CategoryTreeNode).ContactCategory.Name);
			}
			else if (e.Node is FolderTreeNode)
			{
				this.OnFilterContacts.Invoke(KnownContactAttributeRoles.FOLDER, 
					((e.Node as FolderTreeNode).Folder.ID));
			}
		}

		#endregion

		#region Form Overrides

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );

		}

		private void InitializeComponent()
		{			
			this.SuspendLayout();
			//
			// ContactIndexControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ContactIndexControl";
			this.Size = new System.Drawing.Size(150, 487);
			this.ResumeLayout(false);
		}

		#endregion

		#endregion
		
		#region Event Sink

		/// <summary>
		/// Receives business notifications on the context captured at construction and applies them
		/// to the tree. Each change is run through treeView.Invoke so nodes are changed only on the
		/// tree's own thread.
		/// </summary>
		private class EventSink : UiEventSink
		{
			public EventSink(BaseTreeView treeView, SynchronizationContext context)
				: base(context)
			{
				this.treeView = treeView;
			}

			public override void OnUiEvent(ObjectEventArgs e)
			{
				// Invoke needs a window handle, so notifications that arrive before the handle
				// exists, or after it is gone, are dropped.
				if(this.treeView == null || !this.treeView.IsHandleCreated)
				{
					return;
				}

				try
				{
					// Only category and folder objects are handled. Other event objects, and
					// exceptions raised while applying a change, are logged or ignored without
					// reaching the notifier.
					if (e.EventObject is IContactCategoryInfo)
					{
						this.OnContactCategoryUiEvent(e);
					}
					else if (e.EventObject is IContactFolderInfo)
					{
						this.OnContactFolderUiEvent(e);
					}
				}
				catch(Exception exception)
				{
					CMSLogger.Logger.Error(exception);
				}
			}

			private void OnContactCategoryUiEvent(ObjectEventArgs e)
			{
				IContactCategoryInfo category = e.EventObject as IContactCategoryInfo;
				if (category == null) return;

				if (e.EventType == NotificationType.CREATE)
				{
					// Invoke is synchronous, so the sink waits until the node change is finished
					// on the UI thread.
					this.treeView.Invoke(new Action<IContactCategoryInfo>(this.ThreadSafeAddContactCategory), new object[] { category });
				}
				else if (e.EventType == NotificationType.DELETE)
				{
					this.treeView.Invoke(new Action<IContactCategoryInfo>(this.ThreadSafeDeleteContactCategory), new object[] { category });
				}
				else if (e.EventType == NotificationType.UPDATE)
				{
					this.treeView.Invoke(new Action<IContactCategoryInfo>(this.ThreadSafeUpdateContactCategory), new object[] { category });
				}

			}
			protected void ThreadSafeAddContactCategory(IContactCategoryInfo contactCategory)
			{
				CategoryTreeNode treeNode = new CategoryTreeNode(contactCategory, this.treeView);
				this.treeView.Nodes.Add(treeNode);
			}
			/// <summary>
			/// The break is needed both to stop at the first matching ID and because removing from
			/// Nodes during the foreach would break the next step of the enumeration.
			/// </summary>
			protected void ThreadSafeDeleteContactCategory(IContactCategoryInfo contactCategory)
			{
				foreach (CategoryTreeNode treeCategory in this.treeView.Nodes)
				{
					if (treeCategory.ContactCategory.ID == contactCategory.ID)
					{
						this.treeView.Nodes.Remove(treeCategory);
						break;
					}
				}				
			}
			/// <summary>
			/// Only the category object stored on the matching node is replaced. Its folder
			/// children are left as they are.
			/// </summary>
			protected void ThreadSafeUpdateContactCategory(IContactCategoryInfo contactCategory)
			{
				foreach (CategoryTreeNode treeCategory in this.treeView.Nodes)
				{
					if (treeCategory.ContactCategory.ID == contactCategory.ID)
					{
						treeCategory.ContactCategory = contactCategory;
						break;
					}
				}				
			}

			private void OnContactFolderUiEvent(ObjectEventArgs e)
			{
				IContactFolderInfo folder = e.EventObject as IContactFolderInfo;
				if(folder == null) return;

				if(e.EventType == NotificationType.CREATE)
				{
					this.treeView.Invoke(new Action<IContactFolderInfo>(this.ThreadSafeAddContactFolder), new object[] { folder });
				}
				else if(e.EventType == NotificationType.DELETE)
				{
					this.treeView.Invoke(new Action<IContactFolderInfo>(this.ThreadSafeDeleteContactFolder), new object[] { folder });
				}
				else if(e.EventType == NotificationType.UPDATE)
				{
					this.treeView.Invoke(new Action<IContactFolderInfo>(this.ThreadSafeUpdateContactFolder), new object[] { folder });
				}
			}
			/// <summary>
			/// The category is found by CategoryID; if none matches, the folder is ignored. When
			/// GetFolderTreeNode finds no node for ParentFolderID, for example -1 for a top-level
			/// folder, the new node goes directly under the category.
			/// </summary>
			protected void ThreadSafeAddContactFolder(IContactFolderInfo contactFolder)
			{
				CategoryTreeNode catTreeNode = null;
				for(int i = 0; i < this.treeView.Nodes.Count; i++)
				{
					if(((this.treeView.Nodes[i] as CategoryTreeNode).ContactCategory.ID == contactFolder.CategoryID))
					{
						catTreeNode = this.treeView.Nodes[i] as CategoryTreeNode;
						break;
					}
				}				
				if(catTreeNode == null)
					return;

				FolderTreeNode parentNode = ContactViewerUtil.GetFolderTreeNode(catTreeNode, contactFolder.ParentFolderID);
				FolderTreeNode node = new FolderTreeNode(contactFolder, catTreeNode.ContactCategory, treeView);
				if(parentNode == null)
				{
					catTreeNode.Nodes.Add(node);
				}
				else
				{
					parentNode.Nodes.Add(node);
				}
			}
			/// <summary>
			/// The parent is resolved the same way as for an add, falling back to the category
			/// node. The break after Remove also keeps the foreach from continuing over a modified
			/// collection.
			/// </summary>
			protected void ThreadSafeDeleteContactFolder(IContactFolderInfo contactFolder)
			{
				CategoryTreeNode catTreeNode = null;
				for(int i = 0; i < this.treeView.Nodes.Count; i++)
				{
					if(((this.treeView.Nodes[i] as CategoryTreeNode).ContactCategory.ID == contactFolder.CategoryID))
					{
						catTreeNode = this.treeView.Nodes[i] as CategoryTreeNode;
						break;
					}
				}				
				if(catTreeNode == null)
					return;

				ContactBaseTreeNode parentNode = ContactViewerUtil.GetFolderTreeNode(catTreeNode, contactFolder.ParentFolderID);
				if (parentNode == null)
				{
					parentNode = catTreeNode;
				}

				foreach (ContactBaseTreeNode child in parentNode.Nodes)
				{
					FolderTreeNode treeNode = child as FolderTreeNode;
					if(treeNode == null)
						continue;

					if (treeNode.Folder.ID == contactFolder.ID)
					{
						parentNode.Nodes.Remove(treeNode);
						break;
					}
				}
			}
			/// <summary>
			/// A category that has never been expanded holds no folder nodes, so there is nothing
			/// to update. Otherwise the folder is looked up by its own ID anywhere under the
			/// category, and only its Folder object is replaced.
			/// </summary>
			protected void ThreadSafeUpdateContactFolder(IContactFolderInfo contactFolder)
			{
				CategoryTreeNode catTreeNode = null;
				for(int i = 0; i < this.treeView.Nodes.Count; i++)
				{
					if(((this.treeView.Nodes[i] as CategoryTreeNode).ContactCategory.ID == contactFolder.CategoryID))
					{
						catTreeNode = this.treeView.Nodes[i] as CategoryTreeNode;
						break;
					}
				}				
				if(catTreeNode == null)
					return;

				if(!catTreeNode.Loaded)
				{
					// we don't need to worry about updating a node which hasn't been expanded to be seen
					return;
				}
				
				FolderTreeNode treeNode = ContactViewerUtil.GetFolderTreeNode(catTreeNode, contactFolder.ID);
				if (treeNode == null)
				{
					return;
				}

				treeNode.Folder = contactFolder;
			}

			#region Variables

			private BaseTreeView treeView = null;

			#endregion
		}

		#endregion

		#region Variables 
		
		/// <summary>
		/// This single sink is created in CustomInitializeComponent and registered for both
		/// notification classes in OnLoad.
		/// </summary>
		private EventSink eventSink = null;

		BaseTreeView treeView = null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion
		

	}
}
