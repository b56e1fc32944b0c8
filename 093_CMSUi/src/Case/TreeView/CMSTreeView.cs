/*
 * Shows a tree of root, client, case and folder nodes that is loaded lazily: each node's children
 * are filled in by its Load call, either when the user expands it or when a lookup walks down to
 * it. The CaseDescriptor and Folder setters and GetCaseDescriptor search that hierarchy level by
 * level, loading each level before reading its Nodes. Depth limits which levels those searches may
 * reach.
 */
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.Case;
using CMS.Business.Doc.Folder;
using CMS.Ui.Images;
using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Ui.Case;
using CMS.Ui.Case.TreeView.TreeNodes;
using CMS.Business.DataDriven;

namespace CMS.Ui.Case.TreeView
{
	public class CMSTreeView : BaseTreeView
	{
		/// <summary>
		/// Starts at CMSDepth.Document. BaseTreeNode.AllowDepth compares it against the level a
		/// search needs, and when the check fails the setters do nothing and GetCaseDescriptor
		/// returns null.
		/// </summary>
		private CMSDepth depth = CMSDepth.Document;
		public CMSDepth Depth
		{
			get { return depth; }
			set { depth = value; }
		}
		public ICaseInfoDescriptor CaseDescriptor
		{
			get
			{
				if(SelectedNode is CaseTreeNode)
				{
					CaseTreeNode caseTreeNode = (CaseTreeNode) SelectedNode;
					return caseTreeNode.CaseDescriptor;
				}
				return null;
			}
			set
			{
				#region Validation
				if(value == null)
					return;
				if(!BaseTreeNode.AllowDepth(depth, CMSDepth.Case))
					return;
				if(value.ID == CaseInfo.INVALID_CASE_ID)
					return;
				#endregion
				// Each foreach casts its items, so every child of the view must be a RootTreeNode,
				// every child of those a ClientTreeNode, and so on down. The first case with a
				// matching ID is selected and scrolled into view.
				foreach (RootTreeNode rootTreeNode in Nodes)
				{
					rootTreeNode.Load();
					foreach (ClientTreeNode clientTreeNode in rootTreeNode.Nodes)
					{
						clientTreeNode.Load();
						foreach (CaseTreeNode caseNode in clientTreeNode.Nodes)
						{
							if (caseNode.CaseDescriptor.ID == value.ID)
							{
								SelectedNode = caseNode;
								SelectedNode.EnsureVisible();
								return;
							}
						}
					}
				}
			}
		}
		public ICaseInfoDescriptor GetCaseDescriptor(int caseID)
		{
			#region Validation
			if(!BaseTreeNode.AllowDepth(depth, CMSDepth.Case))
				return null;
			#endregion
			foreach (RootTreeNode rootTreeNode in Nodes)
			{
				rootTreeNode.Load();
				foreach (ClientTreeNode clientTreeNode in rootTreeNode.Nodes)
				{
					clientTreeNode.Load();
					foreach (CaseTreeNode caseNode in clientTreeNode.Nodes)
					{
						if (caseNode.CaseDescriptor.ID == caseID)
						{
							return caseNode.CaseDescriptor;
						}
					}
				}
			}
			return null;
		}
		public IFolderInfo Folder
		{
			get
			{
				if(SelectedNode is IFolderInfo)
				{
					FolderTreeNode folderTreeNode = (FolderTreeNode) SelectedNode;
					return folderTreeNode.Folder;
				}
				return null;
			}
			set
			{
				#region Validation
				if(value == null)
					return;
				if(!BaseTreeNode.AllowDepth(depth, CMSDepth.Folder))
					return;
				#endregion
				foreach (RootTreeNode rootTreeNode in Nodes)
				{
					rootTreeNode.Load();
					foreach (ClientTreeNode clientTreeNode in rootTreeNode.Nodes)
					{
						clientTreeNode.Load();
						foreach (CaseTreeNode caseNode in clientTreeNode.Nodes)
						{
							caseNode.Load();
							foreach (FolderTreeNode folderNode in caseNode.Nodes)
							{
								if (folderNode.Folder.ID == value.ID)
								{
									SelectedNode = folderNode;
									SelectedNode.EnsureVisible();
									return;
								}
							}
						}
					}
				}
			}
		}
		public CMSTreeView()
		{
			AllowDrop = true;
			Text = "CMS";
			ImageList = CMSImageList.Instance.Icons;
			BeforeExpand += new TreeViewCancelEventHandler(OnBeforeExpand);
			Nodes.Add(new RootTreeNode());
		}

		/// <summary>
		/// Loading just before expansion lets each node build its children only when it is first
		/// opened, not when the whole tree is created.
		/// </summary>
		protected void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			BaseTreeNode tn = e.Node as BaseTreeNode;
			tn.Load();
		}
	}
}
