/*
 * Keeps a sorted tree with category nodes at the top, client nodes under them and case instance
 * nodes under the clients; a case with a parent is placed under its parent's node. Adding a case
 * reads its category from the cached data model, finds or creates the client node through the
 * category node, and lets the instance factory build the case node. Removal goes the other way and
 * drops a client node once its last case is gone. An update re-finds the node, removes it when the
 * model or client has changed, replaces its descriptor, and drops it if the logged-on user no
 * longer has permission. Lookups match nodes by descriptor ID and create nodes only when their
 * create flag is set.
 */
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Util;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Ui.DataDriven.TreeNodes;
using CMS.Ui.Forms;
using CMS.Ui.Plugin;
using CMS.Ui.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using CMSLogger = CMS.Business.Util.CMSLogger;

namespace CMS.Ui.Case.TreeView
{
	public class CaseClientTreeView : BaseTreeView
	{
		private CaseCategoryTreeNodeFactory caseCategoryTreeNodeFactory = null;
		private CaseInstanceTreeNodeFactory caseInstanceTreeNodeFactory = null;
		private IViewer viewer = null;

		public CaseClientTreeView()
		{
			this.Sorted = true;
			this.TreeViewNodeSorter = new CMS.Ui.Forms.TreeNodeNaturalComparer();
			caseCategoryTreeNodeFactory = new CaseCategoryTreeNodeFactory();
			caseInstanceTreeNodeFactory = CaseInstanceTreeNodeFactory.Instance;
		}
		
		public IViewer Viewer
		{
			get
			{
				return viewer;
			}
			set
			{
				viewer = value;
			}
		}

		/// <summary>
		/// Wraps the single case in a one-item list, so adding one case goes through exactly the
		/// same filters as a batch.
		/// </summary>
		public void AddCaseInstanceTreeNode(ICaseInfoDescriptor caseInfoDes)
		{
			List<ICaseInfoDescriptor> caseInfoDesList = new List<ICaseInfoDescriptor>(1);
			caseInfoDesList.Add(caseInfoDes);
			this.AddCaseInstanceTreeNodeRange(caseInfoDesList);
		}

		/// <summary>
		/// BeginUpdate suspends repainting while nodes are added. The finally block pairs it with
		/// EndUpdate even when a lookup throws, so the control is not left frozen. Cases that are
		/// null, closed or not permitted, or whose client node can't be found, are skipped without
		/// error.
		/// </summary>
		public void AddCaseInstanceTreeNodeRange(List<ICaseInfoDescriptor> caseDescriptors)
		{
			try
			{
				this.BeginUpdate();
				foreach (ICaseInfoDescriptor caseDes in caseDescriptors)
				{
					#region Validation
					if(caseDes == null || caseDes.Closed)
						continue;
					#endregion
					// Only cases for which GetParentId returns -1 get past this point.
					if(BusinessAdapter.Instance.Relationship.GetParentId(caseDes) != -1)
						continue; 

					#region Permissions
					int userId = Authentication.Instance.LoggedOnUser.ID;
					if(!BusinessAdapter.Instance.Security.HasPermission(userId, caseDes))
						continue;
					#endregion
					// The category comes from the model's "category" attribute and must equal a
					// top-level node's text exactly, because GetCategoryTreeNode compares with
					// Equals.
					string caseCategory = DDMdlCache.Instance.GetModel(caseDes.ModelId).Attributes["category"].ToString();
					// When the client node is missing, it is created through the category node,
					// and this call returns the new node.
					TreeNode clientTreeNode = GetClientTreeNode(caseDes.ClientId, caseCategory, true);
					if(clientTreeNode == null)
						continue;
					int parentId = BusinessAdapter.Instance.Relationship.GetParentId(caseDes);
					if(parentId != CaseInfo.INVALID_CASE_ID)
					{
						TreeNode parentNode = FindParentNode(clientTreeNode, caseDes, parentId);
						if(parentNode == null)
							continue;
						clientTreeNode = parentNode;
					}
					TreeNode newTreeNode = caseInstanceTreeNodeFactory.Create(clientTreeNode, caseDes);
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}
		/// <summary>
		/// Searches depth-first through the case instance nodes below parentTreeNode for the node
		/// whose descriptor ID equals parentId. The descendants of each node are searched before
		/// the node itself is tested, and nodes of other types are skipped together with their
		/// subtrees.
		/// </summary>
		private TreeNode FindParentNode(TreeNode parentTreeNode, ICaseInfoDescriptor childCaseDes, int parentId)
		{
			foreach(TreeNode childTreeNode in parentTreeNode.Nodes)
			{
				CaseInstanceTreeNode caseInstanceTreeNode = childTreeNode as CaseInstanceTreeNode;
				if(caseInstanceTreeNode == null)
					continue;
				if(caseInstanceTreeNode.Nodes != null && caseInstanceTreeNode.Nodes.Count > 0)
				{
					TreeNode parentNode = FindParentNode(caseInstanceTreeNode, childCaseDes, parentId);
					if(parentNode != null)
						return parentNode;
				}

				if(parentId == caseInstanceTreeNode.InfoDescriptor.ID)
					return childTreeNode;
			}
			return null;
		}
		/// <summary>
		/// Searches the whole collection recursively and returns the first case instance node with
		/// a matching ID. The children of any node that doesn't match are searched as well, so
		/// child cases nested under their parents are also found.
		/// </summary>
		public CaseInstanceTreeNode GetCaseInstanceTreeNode(TreeNodeCollection collection, ICaseInfoDescriptor caseDes)
		{
			foreach( TreeNode node in collection )
			{
				if(node is CaseInstanceTreeNode && ((CaseInstanceTreeNode)node).InfoDescriptor.ID == caseDes.ID)
				{
					return (CaseInstanceTreeNode)node;
				}
				else if(node.Nodes.Count != 0)
				{
					CaseInstanceTreeNode found = GetCaseInstanceTreeNode(node.Nodes, caseDes);
					if(found != null)
					{
						return found;
					}
				}
			}
			return null;
		}

		public void UpdateCaseInstanceTreeNode(ICaseInfoDescriptor caseDes)
		{
			IDataDrivenCaseModel dataModel = DDMdlCache.Instance.GetModel(caseDes.ModelId) as IDataDrivenCaseModel;
			// A case whose model isn't a data-driven case model in the cache only logs a warning,
			// and the tree is left unchanged.
			if(dataModel == null)
			{
				CMSLogger.Logger.Warn("Failed to lookup mode for case id-" + caseDes.ID);
				return;
			}
			
			CaseInstanceTreeNode oldCaseNode = GetCaseInstanceTreeNode(this.Nodes, caseDes);
			if(oldCaseNode != null)
			{
				ICaseInfoDescriptor oldCaseDes = oldCaseNode.InfoDescriptor as ICaseInfoDescriptor;
				#region If model changed or client changed then remove the old node
				// ModelId is compared ignoring case. A changed model or client means the node sits
				// under the wrong category or client, so it is removed here and rebuilt further
				// down.
				if(string.Compare(oldCaseDes.ModelId, caseDes.ModelId, true) != 0 || oldCaseDes.ClientId != caseDes.ClientId)
				{
					RemoveCaseInstanceTreeNode(oldCaseNode.InfoDescriptor as ICaseInfoDescriptor);
				}
				#endregion
			}
			
			// create is false here, so an update never adds a client node. The case only appears
			// if its client is already shown under that category.
			TreeNode clientTreeNode = GetClientTreeNode(caseDes.ClientId, dataModel.Category, false);
			if(clientTreeNode == null)
			{
				return;
			}
			
			CaseInstanceTreeNode caseTreeNode = null;
			int parentId = BusinessAdapter.Instance.Relationship.GetParentId(caseDes);
			if(parentId != InfoBase.INVALID_ID)
			{
				#region If parent in this node, expand to it otherwise expand or add the parent first
				try
				{
					ICaseInfoDescriptor parentCaseInfoDescriptor = BusinessAdapter.Instance.Case.GetCaseDescriptorById(parentId);
					if(parentCaseInfoDescriptor == null)
					{
						return;
					}
					// Passing true creates the parent's node when it isn't a direct child of the
					// client node, so a child case can be shown even if its parent wasn't listed
					// before.
					TreeNode parentTreeNode = GetCaseInstanceTreeNode(clientTreeNode, parentCaseInfoDescriptor, true);
					if(parentTreeNode == null)
					{
						return;
					}
					
					caseTreeNode = GetCaseInstanceTreeNode(parentTreeNode, caseDes, true) as CaseInstanceTreeNode;
				}
				catch(Exception e)
				{
					// A failure while placing a child case is logged and leaves caseTreeNode null,
					// which ends the update at the check below.
					CMSLogger.Logger.Error("Error updating with caseid-" + caseDes.ID + " and parentid-" + parentId, e);
					
				}
				#endregion
			}
			else
			{
				caseTreeNode = GetCaseInstanceTreeNode(clientTreeNode, caseDes, true) as CaseInstanceTreeNode;
			}
			if(caseTreeNode == null)
			{	
				return;
			}
			if(caseTreeNode is DataDrivenInstanceTreeNode)
				((DataDrivenInstanceTreeNode)caseTreeNode).MenusInitialised = false;

			caseTreeNode.InfoDescriptor = caseDes;
			int userId = Authentication.Instance.LoggedOnUser.ID;
			// Permission is checked again after the descriptor is swapped, because the updated
			// case may no longer be visible to the logged-on user; in that case the node is
			// removed.
			if(!BusinessAdapter.Instance.Security.HasPermission(userId, caseDes))
			{
				this.RemoveCaseInstanceTreeNode(caseDes);
			}
			
			this.Viewer.InvalidateProperties();
		}

		public void RemoveCaseInstanceTreeNode(ICaseInfoDescriptor caseInfoDes)
		{
			List<ICaseInfoDescriptor> caseInfoDesList = new List<ICaseInfoDescriptor>(1);
			caseInfoDesList.Add(caseInfoDes);
			this.RemoveCaseInstanceTreeNodeRange(caseInfoDesList);
		}

		/// <summary>
		/// Each case is located through its model's category and its client. A child case is
		/// removed from under its parent's node. A top-level case is removed from the client node,
		/// and the client node itself is removed once it is empty. Cases whose model, client,
		/// parent or node can't be found are skipped.
		/// </summary>
		public void RemoveCaseInstanceTreeNodeRange(List<ICaseInfoDescriptor> cases)
		{
			try
			{
				this.BeginUpdate();
				for (int i = 0; i < cases.Count; i++)
				{
					ICaseInfoDescriptor caseDescriptor = cases[i];
					if(caseDescriptor == null)
						continue;
					IDataDrivenCaseModel dataModel = DDMdlCache.Instance.GetModel(caseDescriptor.ModelId) as IDataDrivenCaseModel;
					if(dataModel == null)
						continue;
					TreeNode clientTreeNode = GetClientTreeNode(caseDescriptor.ClientId, dataModel.Category);
					if(clientTreeNode == null)
						continue;
					int parentId = BusinessAdapter.Instance.Relationship.GetParentId(caseDescriptor);
					if(parentId != InfoBase.INVALID_ID)
					{
						#region
						try
						{
							ICaseInfoDescriptor parentCaseInfoDescriptor = BusinessAdapter.Instance.Case.GetCaseDescriptorById(parentId);
							if(parentCaseInfoDescriptor == null)
								continue;
							// The parent is looked for only among the client node's direct
							// children.
							TreeNode parentTreeNode = GetCaseInstanceTreeNode(clientTreeNode, parentCaseInfoDescriptor);
							if(parentTreeNode == null)
								continue;
							TreeNode caseTreeNode = GetCaseInstanceTreeNode(parentTreeNode, caseDescriptor, false);
							if(caseTreeNode == null)
								continue;
							parentTreeNode.Nodes.Remove(caseTreeNode);
						}
						catch(Exception e)
						{
							CMSLogger.Logger.Error("Error with case- " + caseDescriptor.ID + " and parentid-" + parentId, e);
						}
						#endregion
					}
					else
					{
						TreeNode caseTreeNode = GetCaseInstanceTreeNode(clientTreeNode, caseDescriptor);
						if(caseTreeNode == null)
							continue;
						clientTreeNode.Nodes.Remove(caseTreeNode);
					
						if(clientTreeNode.Nodes.Count == 0)
						{
							RemoveClientTreeNode(clientTreeNode);
						}
					}
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}
		
		public TreeNode GetCaseInstanceTreeNode(TreeNode clientTreeNode, ICaseInfoDescriptor caseInfoDes)
		{
			return GetCaseInstanceTreeNode(clientTreeNode, caseInfoDes, false);
		}

		/// <summary>
		/// Returns the direct child of clientTreeNode whose descriptor ID matches. If create is set
		/// and nothing matches, the factory builds a node, but only when the logged-on user has
		/// permission on the case; otherwise null is returned.
		/// </summary>
		public TreeNode GetCaseInstanceTreeNode(TreeNode clientTreeNode, ICaseInfoDescriptor caseDes, bool create)
		{
			TreeNode caseTreeNode = null;
			foreach(TreeNode caseTn in clientTreeNode.Nodes)
			{
				CaseInstanceTreeNode tn = caseTn as CaseInstanceTreeNode;
				if(tn == null)
					continue;
				if(tn.InfoDescriptor.ID == caseDes.ID)
				{
					caseTreeNode = tn;
					break;
				}
			}
			int userId = Authentication.Instance.LoggedOnUser.ID;
			if(caseTreeNode == null & create && 
				BusinessAdapter.Instance.Security.HasPermission(userId, caseDes))
			{
				caseTreeNode = caseInstanceTreeNodeFactory.Create(clientTreeNode, caseDes);
			}
			return caseTreeNode;
		}

		/// <summary>
		/// caseTreeNode must have a parent; it is detached from that parent's collection.
		/// </summary>
		public void RemoveCaseTreeNode(TreeNode caseTreeNode)
		{
			caseTreeNode.Parent.Nodes.Remove(caseTreeNode);
		}

		public TreeNode GetCategoryTreeNode(string category)
		{
			TreeNode categoryTreeNode = null;
			foreach (TreeNode node in base.Nodes)
			{
				if (node.Text.Equals(category))
				{
					categoryTreeNode = node;
					break;
				}
			}
			return categoryTreeNode;
		}
		#region Client
		/// <summary>
		/// A client can appear under several categories, so every category is checked and each
		/// existing client node gets the new descriptor. No client nodes are created.
		/// </summary>
		public void UpdateClient(IClientInfoDescriptor clientInfoDes)
		{
			string[] categories = GetCaseCategories();
			foreach (string category in categories)
			{
				TreeNode clientNode = GetClientTreeNode(clientInfoDes.ID, category, false);
				if(clientNode == null)
					continue;
				((ClientTreeNode) clientNode).InfoDescriptor = clientInfoDes;
			}
		}

		/// <summary>
		/// Removes the client's node from every category that shows it.
		/// </summary>
		public void RemoveClient(int clientId)
		{
			string[] categories = GetCaseCategories();
			foreach(string category in categories)
			{
				TreeNode clientNode = GetClientTreeNode(clientId, category);
				if(clientNode == null)
					continue;
				RemoveClientTreeNode(clientNode);
			}
		}

		/// <summary>
		/// The category node stays in the tree even when this leaves it empty.
		/// </summary>
		public void RemoveClientTreeNode(TreeNode clientTreeNode)
		{
			TreeNode cat = clientTreeNode.Parent;
			cat.Nodes.Remove(clientTreeNode);
		}

		/// <summary>
		/// If create is set and no node exists, AddClient is called, and the new node is then
		/// looked up again and returned.
		/// </summary>
		public TreeNode GetClientTreeNode(int clientID, string category, bool create)
		{
			// Returns null when no top-level node has this category text. Category nodes are never
			// created here.
			TreeNode categoryTreeNode = GetCategoryTreeNode(category);
			if(categoryTreeNode == null)
				return null;
			TreeNode clientTreeNode = null;
			foreach (TreeNode node in categoryTreeNode.Nodes)
			{
				ClientTreeNode tn = node as ClientTreeNode;
				if(tn == null)
					continue;
				if(tn.InfoDescriptor.ID == clientID)
				{
					clientTreeNode = tn;
					break;
				}
			}
			// If AddClient doesn't produce a matching node, the second lookup still returns null.
			if(clientTreeNode == null & create)
			{
				((CategoryTreeNode) categoryTreeNode).AddClient(BusinessAdapter.Instance.Client.GetClientByID(clientID));
				clientTreeNode = GetClientTreeNode(clientID, category);
			}
			return clientTreeNode;
		}

		/// <summary>
		/// Lookup-only form: it scans the same way as the three-argument overload but never creates
		/// a node.
		/// </summary>
		public TreeNode GetClientTreeNode(int clientId, string category)
		{
			TreeNode categoryTreeNode = GetCategoryTreeNode(category);
			if(categoryTreeNode == null)
				return null;
			TreeNode clientTreeNode = null;
			foreach (TreeNode node in categoryTreeNode.Nodes)
			{
				ClientTreeNode tn = node as ClientTreeNode;
				if(tn == null)
					continue;
				if(tn.InfoDescriptor.ID == clientId)
				{
					clientTreeNode = tn;
					break;
				}
			}
			return clientTreeNode;
		}
		#endregion

		
		public override void InvalidateProperties()
		{
			// The call is forwarded only when a viewer has been set, so the tree also works
			// without one.
			if(this.Viewer != null)
			{
				this.Viewer.InvalidateProperties();
			}
		}

		/// <summary>
		/// The category names are the texts of the top-level nodes, in their current order.
		/// </summary>
		private string[] GetCaseCategories()
		{
			ArrayList categories = new ArrayList(this.Nodes.Count);
			foreach (TreeNode node in this.Nodes)
			{
				categories.Add(node.Text);
			}
			return categories.ToArray(typeof(string)) as string[];
		}
		protected override void OnDoubleClick(EventArgs e)
		{
			// Nothing happens when no node is selected or the selection isn't an InfoTreeNode.
			InfoTreeNode tn = this.SelectedNode as InfoTreeNode;
			if(tn != null)
			{
				tn.OnDoubleClick();
			}
		}

		/// <summary>
		/// Opens this node's cases when Enter key is pressed.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);

			// The base handling runs first, then Return is treated like a double-click on the
			// selected node.
			if (e.KeyCode == Keys.Return)
				OnDoubleClick(new EventArgs());
		}
	}

}
