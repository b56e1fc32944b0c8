/*
 * Supplies the context-menu commands that create, open and modify deeds from the client case tree.
 * The abstract base holds the tree view and finds the client node for the current selection. Each
 * concrete command receives the tree view in its constructor and acts on the selected node when
 * Execute runs. Every Execute catches any exception, logs it and shows a message box instead of
 * letting it escape.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Case.MenuCommands;
using CMS.Ui.Client.TreeView;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Ui.Deed.Details;
using CMS.Ui.Deed.TreeNodes;
using CMS.Ui.Deed.Wizards;
using CMS.Ui.Images;

namespace CMS.Ui.Deed.MenuCommands
{

	/// <summary>
	/// Subclasses must set treeView in their constructors, because GetClientNode and Execute both
	/// read its SelectedNode.
	/// </summary>
	public abstract class DeedMenuCommand : CaseMenuCommand {

		#region Member Variables

		protected ClientCaseTreeView treeView = null;

		#endregion

		#region Constructors Destructors

		protected DeedMenuCommand() {
		}

		#endregion

		#region Properties

		/// <summary>
		/// Matches the exact runtime type, so subclasses of the listed node types fall through to
		/// null. A client or my-client node resolves to itself and a deed category node resolves to
		/// its parent; any other selection yields null, which callers treat as nothing to do.
		/// </summary>
		protected ClientTreeNode GetClientNode() {
			if (this.treeView.SelectedNode.GetType() == typeof(ClientTreeNode) ||
			    this.treeView.SelectedNode.GetType() == typeof(MyClientTreeNode)) {
				return this.treeView.SelectedNode as ClientTreeNode;
			} else if (this.treeView.SelectedNode.GetType() == typeof(DeedCategoryTreeNode)) {
				return this.treeView.SelectedNode.Parent as ClientTreeNode;
			}
			return null;
		}

		#endregion
	}

	public class CreateDeedMenuCommand : DeedMenuCommand {

		#region Constructors Destructors

		public CreateDeedMenuCommand(ClientCaseTreeView treeView) {
			this.Text = "Create Deed...";
			this.treeView = treeView;
			// Enabled is computed once, when the command is built, from whether the logged-on user
			// holds CREATE on Cases.
			this.Enabled = CMS.Business.Security.Shared.RoleController.Instance.HasPermission("Cases",new string[] {"CREATE"},CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);
			this.ImageIndex = CMSImageList.Instance.CreateCase;
		}

		#endregion

		#region Overloaded methods

		public override void Execute(object sender, EventArgs e) {
			try {
				ClientTreeNode clientNode = this.GetClientNode();
				if (clientNode == null) {
					return;
				}
				// The wizard opens as a modeless MDI child, seeded with the client descriptor of
				// the resolved node.
				DeedWizard win = new DeedWizard(clientNode.InfoDescriptor as CMS.Business.DataDriven.IClientInfoDescriptor);
				win.MdiParent = DesktopMdiParent.Instance.MdiParent;
				win.Show();
			} catch (Exception exception) {
				CMSLogger.Logger.Error(exception);
				MessageBox.Show("Failed to Create the Deed, the reason has been logged.", "CMS - Create Deed - Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		#endregion

	}

	public class OpenDeedMenuCommand : DeedMenuCommand {

		#region Constructors Destructors

		public OpenDeedMenuCommand(ClientCaseTreeView treeView) {
			this.Text = "Open Deeds...";
			this.treeView = treeView;
			this.ImageIndex = CMSImageList.Instance.OpenCase;
		}
		#endregion

		#region Overloaded methods

		public override void Execute(object sender, EventArgs e) {
			try {
				// Only deed nodes act; any other selection makes the command a no-op.
				DeedTreeNode node = this.treeView.SelectedNode as DeedTreeNode;
				if (node == null) {
					return;
				}
				// Bring up the latest information for this deed from the Server
				node.Deed = CMS.Business.Deed.DeedMgmtSessionSingleton.Session.GetDeedByID(node.Deed.ID);

				DeedDetails deedDetails = DeedDetails.GetInstance(node.Deed);
				deedDetails.MdiParent = DesktopMdiParent.Instance.MdiParent;
				// BringToFront raises the details window even if it was already open behind other
				// MDI children.
				deedDetails.Show();
				deedDetails.BringToFront();
			} catch (Exception exception) {
				CMSLogger.Logger.Error(exception);
				MessageBox.Show("Failed to Open the Deed, the reason has been logged.", "CMS - Open Deed - Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		#endregion
	}

	public class ModifyDeedMenuCommand : DeedMenuCommand {
		#region Constructors Destructors

		public ModifyDeedMenuCommand(ClientCaseTreeView treeView) {
			this.Text = "Modify Deed...";
			this.treeView = treeView;
			this.ImageIndex = CMSImageList.Instance.ModifyCase;
		}

		#endregion

		#region Overloaded methods

		public override void Execute(object sender, EventArgs e) {
			try {
				DeedTreeNode node = this.treeView.SelectedNode as DeedTreeNode;
				if (node == null) {
					return;
				}
				// Any details window for this deed is closed before the wizard opens on the same
				// deed.
				DeedDetails.GetInstance(node.Deed).Close();
				DeedWizard win = new DeedWizard(node.Deed);
				win.MdiParent = DesktopMdiParent.Instance.MdiParent;
				win.Show();
			} catch (Exception exception) {
				CMSLogger.Logger.Error(exception);
				MessageBox.Show("Failed to Modify the Deed, the reason has been logged.", "CMS - Modify Deed - Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		#endregion
		
	}
}
