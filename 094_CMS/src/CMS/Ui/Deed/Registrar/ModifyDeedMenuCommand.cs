/*
 * Menu command that reopens an existing deed in the deed wizard for editing. It acts only when the
 * selected node is a deed node. It first closes that deed's details form, obtained through
 * DeedDetails.GetInstance. It then shows a wizard built from the deed, under the MDI parent.
 * Errors are logged and shown in a message box.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Util;
using CMS.Ui.Deed.Details;
using CMS.Ui.Deed.Wizards;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.Deed.Registrar
{
	public class ModifyDeedMenuCommand : CMSMenuCommand
	{
		private DeedTreeView      innerTreeView = null;
		private EventSinkResponse response      = null;

		public ModifyDeedMenuCommand(DeedTreeView innerTreeView, EventSinkResponse response)
		{
			this.Text = "Modify Deed...";
			this.innerTreeView = innerTreeView;
			this.response      = response;

			this.ImageIndex        = Images.CMSImageList.Instance.ModifyCase;
		}

		protected override void OnClick(EventArgs e)
		{
			try
			{
				DeedRegistrarTreeNode deedNode = innerTreeView.SelectedNode as DeedRegistrarTreeNode;
				if (deedNode == null)
				{
					return;
				}

				// Close the open deed details form.
				DeedDetails deedDetails = DeedDetails.GetInstance(deedNode.Deed);
				deedDetails.Close();

				// Show the deed wizard.
				DeedWizard deedWizard = new DeedWizard(deedNode.Deed);
				// The response comes from the constructor argument, whereas the create command
				// builds its own.
				deedWizard.Response   = response;
				deedWizard.MdiParent  = Desktop.DesktopMdiParent.Instance.MdiParent;
				deedWizard.Show();
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				MessageBox.Show("Failed to Modify the Deed, the reason has been logged.", "CMS - Modify Deed - Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

		}

	}
}
