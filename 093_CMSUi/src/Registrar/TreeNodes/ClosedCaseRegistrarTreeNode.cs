/*
 * Tree node for one closed case, shown with the case icon. Its context menu can open, modify or
 * reopen the case, and double-click opens it.
 */
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Registrar.MenuCommands;
using CMS.Ui.Util;

namespace CMS.Ui.Registrar.TreeNodes
{
	public class ClosedCaseRegistrarTreeNode : RegistrarTreeNode
	{
		ICaseInfoDescriptor closedCaseDescriptor = null;
		
		public ClosedCaseRegistrarTreeNode()
		{
			ImageIndex = CMSImageList.Instance.Case;
			SelectedImageIndex = CMSImageList.Instance.Case;
		}

		public ICaseInfoDescriptor ClosedCase
		{
			get
			{
				return closedCaseDescriptor;
			}
			set
			{
				closedCaseDescriptor = value;
				Text = closedCaseDescriptor.Name;

				// A node not yet in a tree skips the refresh. Otherwise the tree's properties are
				// refreshed whenever any closed-case node is selected, not only this one.
				if (TreeView != null)
				{
					ClosedCaseRegistrarTreeNode node = TreeView.SelectedNode as ClosedCaseRegistrarTreeNode;
					if (node != null)
					{
						ClosedCaseTreeView treeView = TreeView as ClosedCaseTreeView;
						treeView.InvalidateProperties();
					}
				}
			}
		}

		public override CMSMenuCommand[] ContextMenuItems
		{
			get
			{
				return new CMSMenuCommand[]{new OpenClosedCaseMenuCommand(TreeView as ClosedCaseTreeView),
											new ModifyClosedCaseMenuCommand(TreeView as ClosedCaseTreeView),											
											new ReopenClosedCaseMenuCommand(TreeView as ClosedCaseTreeView)
				};
			}
		}

		public override void OnDoubleClick()
		{
			OpenClosedCaseMenuCommand openClosedCaseMenuCommand = new OpenClosedCaseMenuCommand(TreeView as ClosedCaseTreeView);
			openClosedCaseMenuCommand.OnForceClick();
		}
	}
}
