/*
 * Menu command that opens a deed wizard for the client selected in a deed tree view. The
 * constructor enables the command only if the logged-on user has CREATE permission on Cases. A
 * click does nothing unless the selected node is a client node. Any exception is logged and
 * reported in a message box, so it never leaves the handler.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Ui.Deed.Wizards;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Registrar.TreeNodes;
using CMS.Ui.Util;

namespace CMS.Ui.Deed.Registrar
{
	public class CreateDeedMenuCommand : CMSMenuCommand
	{
		private DeedTreeView           innerTreeView = null;
		private EventSinkResponse      response      = null;

		public CreateDeedMenuCommand(DeedTreeView innerTreeView)
		{
			this.Text = "Create Deed...";
			this.innerTreeView     = innerTreeView;
			response               = new EventSinkResponse();

			// Enabled is worked out once, here, so a later change to the user's permissions does
			// not affect an existing command.
			this.Enabled           = RoleController.Instance.HasPermission("Cases", new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
			this.ImageIndex        = Images.CMSImageList.Instance.CreateCase;
		}
	 
		protected override void OnClick(EventArgs e)
		{
			try
			{
				ClientRegistrarTreeNode client = innerTreeView.SelectedNode as ClientRegistrarTreeNode;
				if (client == null)
				{
					return;
				}

				// Show the deed wizard.
				DeedWizard deedWizard = new DeedWizard(client.Client);
				// Every wizard this command opens gets the same response object, which the
				// constructor created.
				deedWizard.Response   = response;
				deedWizard.MdiParent  = Desktop.DesktopMdiParent.Instance.MdiParent;
				deedWizard.Show();
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				MessageBox.Show("Failed to Create the Deed, the reason has been logged.", "CMS - Create Deed - Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
	}
}
