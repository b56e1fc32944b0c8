using CMS.Ui;
using CMS.Business.Util;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using System.Windows.Forms;
using CMS.Ui.MenuCommands;
using System;
using CMS.Business.DataDriven;
using CMS.Ui.Controls.Contact.TreeNodes;
using CMS.Ui.Controls.Contact.Viewers;
using CMS.Business.Contact;
using CMS.Ui.Util;
using System.Threading;
using CMS.Business.Notification;

namespace CMS.Ui.Controls.Contact
{
	/// <summary>
	/// Keeps the contact tree in step with change notices. Events may arrive on another thread, so
	/// each change is passed to the tree's UI thread through Invoke before any node is touched.
	/// </summary>
	public class ContactEventSink : UiEventSink
	{	
		/// <summary>
		/// Raised once a contact category node in the tree has been updated
		/// </summary>
		[field: NonSerialized]
		public event Action<IContactCategoryInfo> ContactCategoryUpdated;

		/// <summary>
		/// the tree to be handled
		/// </summary>
		private BaseTreeView innerTreeView = null;

		public ContactEventSink(BaseTreeView innerTreeView, SynchronizationContext context)
			: base(context)
		{
			this.innerTreeView = innerTreeView;
		}

		public override void OnUiEvent(ObjectEventArgs e)
		{
			try
			{
				// Invoke needs a window handle, so events that arrive before the tree is created,
				// or after its handle is gone, are dropped.
				if( innerTreeView == null || !innerTreeView.IsHandleCreated )
					return;

				if (e.EventObject is IDataDrivenInfo
					|| e.EventObject is IDataDrivenEntityInfoDescriptor)
				{
					// Contacts can arrive as full entities or as descriptors; only the contact
					// model is handled here, and the comparison ignores case.
					string modelId = e.EventObject is IDataDrivenInfo ? (e.EventObject as IDataDrivenInfo).ModelId
						: (e.EventObject as IDataDrivenEntityInfoDescriptor).ModelId;

					if( string.Compare(modelId, KnownDataDrivenEntities.CONTACT, true) == 0 )
						this.OnContactUiEvent(e);
				}
				else if (e.EventObject.GetType() == typeof( ContactCategoryInfo ) )
				{
					this.OnContactCategoryUiEvent(e);
				}
				else if (e.EventObject.GetType() == typeof(ContactFolderInfo))
				{
					this.OnContactFolderUiEvent(e);
				}
			}
			catch (Exception ex)
			{
				// Log the error
				CMSLogger.Logger.Error(ex);
			}
		}

		private void OnContactUiEvent(ObjectEventArgs e)
		{
			IDataDrivenInfo contactInfo = e.EventObject as IDataDrivenInfo;

			// A descriptor carries only an ID, so the full entity is loaded; if it cannot be
			// found, the notice is ignored.
			if (contactInfo == null && e.EventObject is IDataDrivenEntityInfoDescriptor)
				contactInfo = EntityUtil.Instance.Session.FindByPrimaryKey(
					KnownDataDrivenEntities.CONTACT, (e.EventObject as IDataDrivenEntityInfoDescriptor).ID );

			if( contactInfo == null )
				return;

			if( e.EventType == NotificationType.CREATE)
			{
				this.innerTreeView.Invoke( new Action<IDataDrivenInfo>(ThreadSafeAddContact), new object[] { contactInfo } );
			}
			else if (e.EventType == NotificationType.DELETE)
			{
				this.innerTreeView.Invoke( new Action<IDataDrivenInfo>(ThreadSafeDeleteContact), new object[] { contactInfo } );
			}
			else if (e.EventType == NotificationType.UPDATE)
			{
				this.innerTreeView.Invoke( new Action<IDataDrivenInfo>(ThreadSafeUpdateContact), new object[] { contactInfo } );
			}
		}

		/// <summary>
		/// this is to accommodate a case where you are listening to events being fired from
		/// a long running process, i.e, a bgworker.  Accessing a Parent method while the 
		/// Parent is executing in a separate thread can cause problems and the result in 
		/// very strange behaviour.
		/// </summary>
		protected void ThreadSafeAddContact(IDataDrivenInfo entityInfo)
		{
			ContactTreeNode node = new ContactTreeNode(
				new DataDrivenEntityInfoDescriptor( entityInfo ), innerTreeView );

			// Get the category
			IDataDrivenAttribute catAttr = EntityUtil.GetAttribute(
				KnownContactAttributeRoles.CATEGORY, entityInfo);

			// Nodes[0] is taken to be the root, with category nodes directly beneath it. A
			// category missing from the tree is added before the contact is placed.
			CategoryTreeNode catNode = ContactViewerUtil.GetCategoryTreeNode(this.innerTreeView.Nodes[0], Convert.ToInt32(catAttr.Value));
			if (catNode == null)
			{
				// We need to add the category node if it doesn't exist
				IContactCategoryInfo cat = BusinessAdapter.Instance.ContactCategory.GetContactCategoryByID(Convert.ToInt32(catAttr.Value));
				ThreadSafeAddContactCategory(cat);
				catNode = ContactViewerUtil.GetCategoryTreeNode(this.innerTreeView.Nodes[0], cat);
			}

			// Stops a repeated New notice from adding the same contact twice under this category.
			if (ContactViewerUtil.GetContact(catNode, entityInfo) != null)
				// It already exists
				return;

			// Get the Folder ID (don't display it if it's not 
			// either added or not present.)
			IDataDrivenAttribute folderAttr =
				EntityUtil.GetAttribute(KnownContactAttributeRoles.FOLDER, entityInfo);
			// Contacts without a folder attribute are not shown. A folder ID that has no node puts
			// the contact directly under the category node.
			if (folderAttr == null)
				return;

			TreeNode folderNode = ContactViewerUtil.GetFolderTreeNode(catNode, Convert.ToInt32(folderAttr.Value));
			if (folderNode == null) folderNode = catNode;

			folderNode.Nodes.Add(node);

			this.innerTreeView.Refresh();
		}

		/// <summary>
		/// this is to accommodate a case where you are listening to events being fired from
		/// a long running process, i.e, a bgworker.  Accessing a Parent method while the 
		/// Parent is executing in a separate thread can cause problems and the result in 
		/// very strange behavior.
		/// </summary>
		protected void ThreadSafeDeleteContact(IDataDrivenInfo entityInfo)
		{
			/// locate the node
			TreeNode node = GetTreeNode(this.innerTreeView.Nodes[0], entityInfo);

			/// an not in the current list
			if (node == null)
				return;

			node.Remove();

			this.innerTreeView.Refresh();
		}

		/// <summary>
		/// Depth-first search by contact ID: children are searched before the node itself, and the
		/// first match anywhere in the tree wins.
		/// </summary>
		private TreeNode GetTreeNode(TreeNode containerNode, IDataDrivenInfo entityInfo)
		{
			foreach (TreeNode node in containerNode.Nodes)
			{
				if (node.Nodes.Count > 0)
				{
					TreeNode child = this.GetTreeNode(node, entityInfo);
					if (child != null)
						return child;
				}

				if (!(node is ContactTreeNode))
					continue;

				ContactTreeNode contactNode = node as ContactTreeNode;
				if (contactNode.Contact.ID == entityInfo.ID )
					return contactNode;
			}
			return null;
		}

		/// <summary>
		/// this is to accommodate a case where you are listening to events being fired from
		/// a long running process, i.e, a bgworker.  Accessing a Parent method while the 
		/// Parent is executing in a separate thread can cause problems and the result in 
		/// very strange behaviour.
		/// </summary>
		protected void ThreadSafeUpdateContact(IDataDrivenInfo entityInfo)
		{
			IDataDrivenAttribute catAttr = EntityUtil.GetAttribute(
				KnownContactAttributeRoles.CATEGORY, entityInfo);
			// A contact without a category cannot be placed, so the update is ignored.
			if (catAttr == null || catAttr.Value == null)
			{
				return;
			}

			CategoryTreeNode catNode = ContactViewerUtil.GetCategoryTreeNode(
				innerTreeView.Nodes[0], Convert.ToInt32(catAttr.Value));

			// The category was missing from the tree, so the contact is removed and added again to
			// place it under the new category node.
			if (catNode == null)
			{
				IContactCategoryInfo cat = BusinessAdapter.Instance.ContactCategory.GetContactCategoryByID(Convert.ToInt32(catAttr.Value));
				ThreadSafeAddContactCategory(cat);
				catNode = ContactViewerUtil.GetCategoryTreeNode(this.innerTreeView.Nodes[0], cat);

				ThreadSafeDeleteContact(entityInfo);
				ThreadSafeAddContact(entityInfo);
			}
			else
			{
				ContactTreeNode node = 
					GetTreeNode(innerTreeView.Nodes[0], entityInfo) as ContactTreeNode;
				if (node == null)
				{
					return;
				}
				else
				{
					catAttr = EntityUtil.GetAttribute(
						KnownContactAttributeRoles.FOLDER, entityInfo);
					if (catAttr == null || catAttr.Value == null)
					{
						return;
					}
					else
					{
						// Only contacts inside a folder node are updated. A contact sitting
						// directly under a category node is left unchanged on update.
						FolderTreeNode folderNode = (node.Parent as FolderTreeNode);
						if (folderNode == null)
							return;

						// If the folder and category still match, the node is updated in place;
						// otherwise delete then add moves it to the new location.
						if (folderNode.Folder.ID.Equals(catAttr.Value)
							&& folderNode.Folder.CategoryID.Equals(catNode.ContactCategory.ID))
						{
							node.Contact = new DataDrivenEntityInfoDescriptor(entityInfo);
						}
						else
						{
							this.ThreadSafeDeleteContact(entityInfo);
							this.ThreadSafeAddContact(entityInfo);
						}
					}
					
					this.innerTreeView.Refresh();
				}
			}
		}

		private void OnContactCategoryUiEvent( ObjectEventArgs e )
		{
			ContactCategoryInfo cat = e.EventObject as ContactCategoryInfo;

			if( cat == null )
				return;

			if( e.EventType == NotificationType.CREATE)
			{
				innerTreeView.Invoke( new Action<IContactCategoryInfo>(ThreadSafeAddContactCategory), new object[] { cat } );
			}
			else if (e.EventType == NotificationType.DELETE)
			{
				innerTreeView.Invoke( new Action<IContactCategoryInfo>(ThreadSafeDeleteContactCategory), new object[] { cat } );
			}
			else if (e.EventType == NotificationType.UPDATE)
			{
				innerTreeView.Invoke( new Action<IContactCategoryInfo>(ThreadSafeUpdateContactCategory), new object[] { cat } );
			}
		}

		protected void ThreadSafeAddContactCategory( IContactCategoryInfo contactCategory)
		{
			CategoryTreeNode categoryNode = new CategoryTreeNode(contactCategory, innerTreeView);
			innerTreeView.Nodes[0].Nodes.Add(categoryNode);

			this.innerTreeView.Refresh();
		}

		protected void ThreadSafeDeleteContactCategory( IContactCategoryInfo contactCategory )
		{
			// The cast assumes every child of the root is a CategoryTreeNode; any other node type
			// there would throw an InvalidCastException.
			foreach (CategoryTreeNode _categoryNode in innerTreeView.Nodes[0].Nodes)
			{
				if (_categoryNode.ContactCategory.ID == contactCategory.ID)
				{
					innerTreeView.Nodes[0].Nodes.Remove(_categoryNode);
					break;
				}
			}

			this.innerTreeView.Refresh();
		}

		protected void ThreadSafeUpdateContactCategory( IContactCategoryInfo contactCategory )
		{
			foreach (CategoryTreeNode _categoryNode in innerTreeView.Nodes[0].Nodes)
			{
				if (_categoryNode.ContactCategory.ID == contactCategory.ID)
				{
					_categoryNode.ContactCategory = contactCategory;
					break;
				}
			}

			this.innerTreeView.Refresh();

			// Raised only after the tree has been refreshed, so handlers see the renamed node. It
			// is raised even if no matching node was found.
			if( this.ContactCategoryUpdated != null )
				this.ContactCategoryUpdated(contactCategory);
		}

		private void OnContactFolderUiEvent( ObjectEventArgs e )
		{
			ContactFolderInfo folder = e.EventObject as ContactFolderInfo;

			if( folder == null )
				return;

			if( e.EventType == NotificationType.CREATE)
			{
				innerTreeView.Invoke( new Action<IContactFolderInfo>(ThreadSafeAddContactFolder), new object[] { folder } );
			}
			else if (e.EventType == NotificationType.DELETE)
			{
				innerTreeView.Invoke( new Action<IContactFolderInfo>(ThreadSafeDeleteContactFolder), new object[] { folder } );
			}
			else if (e.EventType == NotificationType.UPDATE)
			{
				innerTreeView.Invoke( new Action<IContactFolderInfo>(ThreadSafeUpdateContactFolder), new object[] { folder } );
			}
		}

		protected void ThreadSafeAddContactFolder(IContactFolderInfo contactFolder)
		{
			// Assumes the category node already exists; if it is missing, cat is null and the next
			// lines throw, which OnUiEvent logs.
			CategoryTreeNode cat = ContactViewerUtil.GetCategoryTreeNode(innerTreeView.Nodes[0], contactFolder.CategoryID);

			FolderTreeNode parentNode = ContactViewerUtil.GetFolderTreeNode(cat, contactFolder.ParentFolderID);

			FolderTreeNode _folderNode = new FolderTreeNode( contactFolder, cat.ContactCategory, innerTreeView);

			/// if the parent is null than its under the categoryNode rather than another folder
			if( parentNode == null)		
				cat.Nodes.Add( _folderNode );
			else
				parentNode.Nodes.Add( _folderNode );
			
			this.innerTreeView.Refresh();
		}

		protected void ThreadSafeDeleteContactFolder(IContactFolderInfo contactFolder)
		{
			CategoryTreeNode cat = ContactViewerUtil.GetCategoryTreeNode(innerTreeView.Nodes[0], contactFolder.CategoryID);

			ContactBaseTreeNode parentNode = ContactViewerUtil.GetFolderTreeNode(cat, contactFolder.ParentFolderID);

			/// if the parent is null than its under the categoryNode rather than another folder
			if (parentNode == null)		
				parentNode = cat;
			
			// Only direct children of the parent are searched, and this path does not refresh the
			// tree afterwards.
			foreach (ContactBaseTreeNode _folderNode in parentNode.Nodes)
			{
				if (!(_folderNode is FolderTreeNode))
					continue;
				
				if ((_folderNode as FolderTreeNode).Folder.ID == contactFolder.ID)
				{
					parentNode.Nodes.Remove( _folderNode );
					break;
				}
			}
		}

		protected void ThreadSafeUpdateContactFolder(IContactFolderInfo contactFolder)
		{
			CategoryTreeNode cat = ContactViewerUtil.GetCategoryTreeNode(innerTreeView.Nodes[0], contactFolder.CategoryID);

			// Updates only the stored folder; a change of parent does not move the node.
			FolderTreeNode node = ContactViewerUtil.GetFolderTreeNode(cat, contactFolder.ID);

			/// the folder may not be in the current list
			if (node == null)
				return;

			node.Folder = contactFolder;

			this.innerTreeView.Refresh();
		}
	}
}
