/*
 * Lets the user pick a different user whose My Clients are shown under the tree's first node. It
 * opens a single-select user finder preselected with that node's current user. The node's user is
 * replaced and the node re-initialized only when exactly one different user is chosen.
 */
namespace CMS.Ui.Client.MenuItems
{
	using System;
	using System.Windows.Forms;

	using CMS.Ui.Client.TreeView.TreeNodes;
	using CMS.Ui.Forms;
	using CMS.Ui.Images;

	public class ChangeMyClientsUserMenuItem : BaseClientMenuCommand
	{
		#region Constants
		#endregion

		#region Variables
		private BaseTreeView treeView = null;
		#endregion

		#region Properties
		#endregion

		#region Construction
		public ChangeMyClientsUserMenuItem(BaseTreeView treeView)
		{
			this.treeView = treeView;
			this.Text = "Change User";
			this.ImageIndex = CMSImageList.Instance.User;
		}
		#endregion
		#region Destruction
		#endregion
		#region Delegates
		#endregion

		#region Events
		#endregion

		#region Event Handlers
		/// <summary>Select another user whose My Clients are shown in the tree</summary>
		/// <param name="e"><b>None</b></param>
		///	<returns><b>None</b></returns>
		protected override void OnClick(EventArgs e)
		{
			try
			{
				// Nothing happens unless the first root node is a My Client category node.
				MyClientCategoryTreeNode node = treeView.Nodes[0] as MyClientCategoryTreeNode;
				if (node == null) { return; }

				CMS.Ui.Forms.UserFindForm form = new CMS.Ui.Forms.UserFindForm(false);
				form.InitializeData();
				form.MultiSelect = false;
				form.Users = new System.Collections.Generic.List<CMS.Business.User.IUserInfo>(new CMS.Business.User.IUserInfo[] { node.User });
				form.StartPosition = FormStartPosition.CenterParent;

				// Cancelling, a selection other than exactly one user, or reselecting the same
				// user ID all leave the node untouched, so Initialize runs only on a real change.
				if (form.ShowDialog() == DialogResult.Cancel) { return; }
				if (form.Users.Count != 1) { return; }
				if (form.Users[0].ID == node.User.ID) { return; }

				node.User = form.Users[0];
				node.Initialize();
			}
			catch (Exception exc)
			{
				CMS.Business.Util.CMSLogger.Logger.Error(exc);
			}
		}
		#endregion
	}
}
