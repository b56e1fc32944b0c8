/*
 * Builds and searches WinForms tree nodes for contact categories and their folders. The public
 * LoadCategoryFolders overloads fetch every folder of a category in one call. They add the
 * top-level folders, those whose parent is INVALID_FOLDER_ID, either straight to a tree view or
 * under a category node. The private overload then recurses down by filtering that same flat list
 * with GetChildFolders. The lookup methods only walk nodes already in the tree. GetContact reloads
 * the matching contact, GetCategoryTreeNode checks one level, and GetFolderTreeNode searches
 * nested folder nodes depth-first.
 */
using System.Collections;

using CMS.Ui.Util;
using CMS.Ui.Forms;
using CMS.Ui.Controls.Contact.TreeNodes;

using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Contact;

namespace CMS.Ui.Controls.Contact.Viewers
{
	public class ContactViewerUtil
	{
		public ContactViewerUtil()
		{
		}

		/// <summary>
		/// Root folder nodes go directly into innerTreeView.Nodes. The other public overload places
		/// them under a category node instead.
		/// </summary>
		public static void LoadCategoryFolders( ContactCategoryInfo category, BaseTreeView innerTreeView )
		{
			// The full folder list is read once and shared by every level of recursion, so
			// building the tree needs a single business call.
			ArrayList folders = IteratorUtil.GetAllAndRelease( BusinessAdapter.Instance.ContactFolder.GetAllFolders( category ) );

			ArrayList rootFolders = new ArrayList();
			foreach( ContactFolderInfo folder in folders )
			{
				if( folder.ParentFolderID == ContactFolderInfo.INVALID_FOLDER_ID )
				{
					rootFolders.Add( folder );
				}
			}

			foreach( ContactFolderInfo rootFolder in rootFolders )
			{
				FolderTreeNode folderNode = new FolderTreeNode( rootFolder, category, innerTreeView );
				innerTreeView.Nodes.Add( folderNode );
				LoadCategoryFolders( category, folderNode, folders, innerTreeView );
			}
		}

		/// <summary>
		/// Same build as the tree-view overload, but the root folders become children of
		/// categoryNode.
		/// </summary>
		public static void LoadCategoryFolders( IContactCategoryInfo category, CategoryTreeNode categoryNode, BaseTreeView innerTreeView )
		{
			ArrayList folders = IteratorUtil.GetAllAndRelease( BusinessAdapter.Instance.ContactFolder.GetAllFolders( category ) );

			ArrayList rootFolders = new ArrayList();
			foreach( ContactFolderInfo folder in folders )
			{
				if( folder.ParentFolderID == ContactFolderInfo.INVALID_FOLDER_ID )
				{
					rootFolders.Add( folder );
				}
			}

			foreach( ContactFolderInfo rootFolder in rootFolders )
			{
				FolderTreeNode folderNode = new FolderTreeNode( rootFolder, category, innerTreeView );
				categoryNode.Nodes.Add( folderNode );
				LoadCategoryFolders( category, folderNode, folders, innerTreeView );
			}
		}

		/// <summary>
		/// Each level rescans the whole list, so n folders cost about n squared comparisons.
		/// Recursion stops only at folders with no children, so parent links must form a tree.
		/// </summary>
		private static void LoadCategoryFolders( IContactCategoryInfo categoryInfo, FolderTreeNode folderNode, ArrayList folders, BaseTreeView innerTreeView )
		{
			ArrayList childFolders = GetChildFolders( folderNode.Folder.ID, folders );
			foreach( ContactFolderInfo childFolder in childFolders )
			{
				FolderTreeNode childFolderNode = new FolderTreeNode( childFolder, categoryInfo, innerTreeView );
				folderNode.Nodes.Add( childFolderNode );
				LoadCategoryFolders( categoryInfo, childFolderNode, folders, innerTreeView );
			}
		}

		/// <summary>
		/// Keeps the input order. Example: for folders 1 (root), 2 (parent 1), 3 (parent 1) and 4
		/// (parent 2), an ID of 1 returns [2, 3].
		/// </summary>
		public static ArrayList GetChildFolders( int folderID, ArrayList folders )
		{
			ArrayList childFolders = new ArrayList();

			foreach( ContactFolderInfo folder in folders )
			{
				if( folder.ParentFolderID == folderID )
				{
					childFolders.Add( folder );
				}
			}

			return childFolders;
		}

		/// <summary>
		/// Searches depth-first, descending into each child before testing the child itself. It
		/// matches by ID alone and returns the entity freshly loaded by model ID and ID rather than
		/// the node's own contact. It returns null for null arguments or no match.
		/// </summary>
		public static IDataDrivenInfo GetContact( System.Windows.Forms.TreeNode parentTreeNode, IDataDrivenInfo entityInfo )
		{
            if (parentTreeNode == null || entityInfo == null) { return null; }

            foreach (System.Windows.Forms.TreeNode node in parentTreeNode.Nodes)
            {
                IDataDrivenInfo foundContact = GetContact(node, entityInfo);
                if (foundContact != null)
                {
                    return foundContact;
                }

                ContactTreeNode contactNode = node as ContactTreeNode;
                if (contactNode != null)
                {
                    if (contactNode.Contact.ID == entityInfo.ID)
                    {
                        return EntityUtil.Instance.Session.FindByPrimaryKey(contactNode.Contact.ModelId, contactNode.Contact.ID);
                    }
                }
            }

            return null;
		}

		public static CategoryTreeNode GetCategoryTreeNode( System.Windows.Forms.TreeNode parentNode, IContactCategoryInfo category )
		{
			return GetCategoryTreeNode( parentNode, category.ID );
		}

		/// <summary>
		/// A category node is compared only with itself. Any other node has only its direct
		/// children examined, never deeper levels.
		/// </summary>
		public static CategoryTreeNode GetCategoryTreeNode( System.Windows.Forms.TreeNode parentNode, int categoryID )
		{
			CategoryTreeNode newParentNode = parentNode as CategoryTreeNode;
			if( newParentNode != null )
			{
				if( newParentNode.ContactCategory.ID == categoryID )
				{
					return newParentNode;
				}
			}
			else
			{
				foreach( CategoryTreeNode childCategoryNode in parentNode.Nodes )
				{
					if( childCategoryNode.ContactCategory.ID == categoryID )
					{
						return childCategoryNode;
					}
				}
			}

			return null;
		}

		public static FolderTreeNode GetFolderTreeNode( CategoryTreeNode categoryNode, IContactFolderInfo folderInfo )
		{
			return GetFolderTreeNode( categoryNode, folderInfo.ID );
		}

		/// <summary>
		/// Non-folder children are skipped. Each folder's subtree is searched before its next
		/// sibling, so the first match in node order wins.
		/// </summary>
		public static FolderTreeNode GetFolderTreeNode( CategoryTreeNode categoryNode, int folderID )
		{
			FolderTreeNode newParentNode = null;

			foreach( System.Windows.Forms.TreeNode childNode in categoryNode.Nodes )
			{
				FolderTreeNode childFolderNode = childNode as FolderTreeNode;
				if( childFolderNode == null )
				{
					continue;
				}

				if( childFolderNode.Folder.ID == folderID )
				{
					newParentNode = childFolderNode;
					break;
				}
				else
				{
					newParentNode = GetFolderTreeNode( childFolderNode, folderID );
				}

				if( newParentNode != null )
				{
					break;
				}
			}

			return newParentNode;
		}

		public static FolderTreeNode GetFolderTreeNode( FolderTreeNode parentNode, IContactFolderInfo folderInfo )
		{
			return GetFolderTreeNode( parentNode, folderInfo.ID );
		}

		/// <summary>
		/// Searches all descendant folder nodes depth-first and returns null when none has the ID.
		/// </summary>
		public static FolderTreeNode GetFolderTreeNode( FolderTreeNode parentNode, int folderID )
		{
			foreach( System.Windows.Forms.TreeNode childNode in parentNode.Nodes )
			{
				FolderTreeNode childFolderNode = childNode as FolderTreeNode;
				if( childFolderNode == null )
				{
					continue;
				}

				if( childFolderNode.Folder.ID == folderID )
				{
					return childFolderNode;
				}

				FolderTreeNode subFolderNode = GetFolderTreeNode( childFolderNode, folderID );
				if( subFolderNode != null )
				{
					return subFolderNode;
				}
			}

			return null;
		}
	}
}
