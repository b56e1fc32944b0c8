/*
 * Tree node titled "Deeds" that offers a create-deed command acting on the tree view it was given.
 * The constructor sets the text and then calls Initialize itself.
 */
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Client.TreeView;
using CMS.Ui.Deed.MenuCommands;

namespace CMS.Ui.Deed.TreeNodes
{
	public class DeedCategoryTreeNode : InfoTreeNode
	{
		public static string TITLE = "Deeds";

		private ClientCaseTreeView treeView = null;

		public DeedCategoryTreeNode(ClientCaseTreeView treeView) : base()
		{
			Text = TITLE;
			this.treeView = treeView;

			Initialize();
		}

		#region Overrides

		public override void Initialize()
		{
			base.Initialize ();
			MenuCommands.Add(new CreateDeedMenuCommand(treeView));
		}

		#endregion
	}
}
