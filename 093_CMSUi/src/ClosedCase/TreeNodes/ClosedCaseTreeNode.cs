/*
 * Tree node for one closed case. When the hosting tree is a ClientCaseTreeView showing archive
 * folders, Load adds the case's root document folders with their whole subfolder trees. It then
 * adds each related child case that is open, permitted and valid as a data-driven node, again
 * followed by that case's folders. Each subtree is assembled while detached and attached through
 * Invoke, so additions to the live tree happen on the control's thread. Initialize sets the label
 * and menu from the stored case, and double-click chooses an action from configuration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Client.TreeView;
using CMS.Ui.ClosedCase.MenuCommands;
using CMS.Ui.DataDriven.MenuCommands;
using CMS.Ui.DataDriven.TreeNodes;
using CMS.Ui.Images;
using CMS.Business.Localisation;
using CMS.Ui.Scanning.Wizard.TreeView;
using CMS.Ui.Util;
using CMS.Ui.Forms;
using CMS.Ui.Plugin;
using CMS.Business.Doc.Folder;

namespace CMS.Ui.ClosedCase.TreeNodes
{
	/// <summary>
	/// Summary description for ClosedCaseTreeNode.
	/// </summary>
	public class ClosedCaseTreeNode : InfoTreeNode
	{
		/// <summary>
		/// Separate from CaseDescriptor, which reads InfoDescriptor instead; Load's folder lookups
		/// use CaseDescriptor, while Initialize and OnDoubleClick use this property.
		/// </summary>
		public ICaseInfoDescriptor ClosedCase
		{
			get{return _oid as ICaseInfoDescriptor;}
			set{_oid=value;}
		}
		/// <summary>
		/// Set only by the two-argument constructor; Load calls Invoke on it whenever a valid child
		/// case is found.
		/// </summary>
		private System.Windows.Forms.TreeView treeView=null;
		public ClosedCaseTreeNode(ICaseInfoDescriptor closeCaseDes)
		{
			this.ClosedCase = closeCaseDes;
			ImageIndex = CMSImageList.Instance.CloseCase;
			SelectedImageIndex = CMSImageList.Instance.CloseCase;
		}

		public ClosedCaseTreeNode(System.Windows.Forms.TreeView treeView, ICaseInfoDescriptor closeCaseDes)
		{
			this.treeView = treeView;
			this.ClosedCase = closeCaseDes;
			ImageIndex = CMSImageList.Instance.CloseCase;
			SelectedImageIndex = CMSImageList.Instance.CloseCase;
		}

		public override void Load()
		{
			// Returns early once the node counts as loaded; this method does not set the flag
			// itself and ends by calling base.Load.
			if (loaded)
				return;

			Nodes.Clear();

			if ((this.treeView is ClientCaseTreeView) && (this.treeView as ClientCaseTreeView).DisplayArchiveFolders)
			{
				List<IFolderInfo> rootFolders = BusinessAdapter.Instance.DocumentFolder.GetRootFolders(this.CaseDescriptor.ID);
				foreach (IFolderInfo rootFolder in rootFolders)
				{
					// pass true - have download from document library
					FolderTreeNode parent = new FolderTreeNode(CaseDescriptor, rootFolder, true);

					// load everything outside of the UI thread, then add the node through ThreadSafeAddNode
					this.LoadChildFolders(parent);					
					// Invoke's argument list holds one element, the inner array, which
					// ThreadSafeAddNode receives as its parent and child pair.
					treeView.Invoke(new ThreadSafeTreeNodeMethod(this.ThreadSafeAddNode), new object[] { new object[] { this, parent } });
				}
			}
			
			ArrayList childIds = new ArrayList();
            if (InfoDescriptor != null)
            {
				childIds =  BusinessAdapter.Instance.Relationship.GetChildIds(InfoDescriptor.ID);
			}
			else
			{
				childIds = BusinessAdapter.Instance.Relationship.GetChildIds(InfoDescriptor.ID);
			}
			foreach (int childID in childIds)
			{
				ICaseInfoDescriptor cid = BusinessAdapter.Instance.Case.GetCaseDescriptorById(childID);
				// Only open child cases are listed under a closed case; missing ones are skipped
				// too.
				if (cid == null || cid.Closed)
					continue;

				if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, cid))
					continue;

				
				DataDrivenInstanceTreeNode ctn = new DataDrivenInstanceTreeNode(treeView, cid);
                ctn.InfoDescriptor = cid;
				ctn.Initialize();
				if (ctn.IsValid)
				{
					    treeView.Invoke(new ThreadSafeTreeNodeMethod(this.ThreadSafeAddNode), new object[] { new object[] { this, ctn } });

						if ((this.treeView is ClientCaseTreeView) && (this.treeView as ClientCaseTreeView).DisplayArchiveFolders)
						{
							List<IFolderInfo> subFolders = BusinessAdapter.Instance.DocumentFolder.GetRootFolders(ctn.CaseDescriptor.ID);
							foreach (IFolderInfo folder in subFolders)
							{
								IClientInfoDescriptor clientInfo = BusinessAdapter.Instance.Client.GetClientDescriptor(ctn.CaseDescriptor.ClientId);
								// pass true - have download from document library
								FolderTreeNode childFolderNode = new FolderTreeNode(ctn.CaseDescriptor, folder, true);
								// load everything outside of the UI thread, then add the node through ThreadSafeAddNode
								this.LoadChildFolders(childFolderNode);

								// Invoke waits for the add above to finish, so ctn already belongs
								// to the control and its TreeView is set here.
								ctn.TreeView.Invoke(new ThreadSafeTreeNodeMethod(this.ThreadSafeAddNode), new object[] { new object[] { ctn, childFolderNode } });
							}
						}
				}
			}
			base.Load();
		}

		/// <summary>
		/// Builds the folder subtree depth first: each subfolder's node is added under the given
		/// parent and filled before the next sibling. For example, folder A holding B (which holds
		/// D) and C yields A, B, D, C in order. An exception is logged and swallowed, leaving
		/// whatever was built so far in place.
		/// </summary>
		private void LoadChildFolders(FolderTreeNode parentTreeNode)
		{
			try
			{
				List<IFolderInfo> children = BusinessAdapter.Instance.DocumentFolder.GetSubFolders(parentTreeNode.Folder.ID);

				foreach (IFolderInfo child in children)
				{
					// pass true - have download from document library
					FolderTreeNode childTreeNode = new FolderTreeNode(CaseDescriptor, child, true);
					parentTreeNode.Nodes.Add(childTreeNode);
					LoadChildFolders(childTreeNode);
				}
			}
			catch (Exception ex)
			{
				Business.Util.CMSLogger.Logger.Error(ex);
			}
		}

		private void ThreadSafeAddNode(object[] args)
		{
			// Expects exactly a parent node and a child node; anything else is ignored silently.
			if (args.Length != 2)
				return;

			TreeNode closedCaseTreeNode = args[0] as TreeNode;
			TreeNode childTreeNode = args[1] as TreeNode;

			if (closedCaseTreeNode == null || childTreeNode == null)
			{
				return;
			}

			closedCaseTreeNode.Nodes.Add(childTreeNode);
		}

		public override void Initialize()
		{
			Text =  ClosedCase.Name;
			MenuCommands = CaseMenuFactory.ConstructMenuCommands(ClosedCase, string.Empty);
		}

		public override void OnDoubleClick()
		{
			// The setting defaults to false when absent; only when it is true is the closed case
			// opened directly.
			if (CMSConfigurationSettings.GetConfigBoolean("cms.default.open.closed.case.backward", false))
			{
			new OpenClosedCaseMenuCommand(ClosedCase).Execute(this, new EventArgs());
		}
			else
			{
				// Otherwise an installed account menu command takes priority over the properties
				// command.
				if (AccountsExplorerMenuFactory.Instance.HasMenuCommand)
				{
					AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(ClosedCase).Execute(string.Empty);
				}
				else
				{
					new DataDrivenPropertiesCaseCommand(ClosedCase).Execute(this, System.EventArgs.Empty);
				}
			}
		}

		public ICaseInfoDescriptor CaseDescriptor
		{
			get{ return this.InfoDescriptor as ICaseInfoDescriptor;}
		}
	}
}
