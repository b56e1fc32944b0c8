/*
 * Abstract base through which each registrar node supplies its context-menu commands and
 * double-click action.
 */
using System.Windows.Forms;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Registrar.TreeNodes
{
	public abstract class RegistrarTreeNode : TreeNode
	{
		protected RegistrarTreeNode()
		{
		}

		public abstract CMSMenuCommand[] ContextMenuItems {get;}

		public abstract void OnDoubleClick();
	}
}
