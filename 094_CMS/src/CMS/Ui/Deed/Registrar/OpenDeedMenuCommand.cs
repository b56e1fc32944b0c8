/*
 * Menu command that shows the details form for the deed selected in a deed tree view. It reloads
 * the deed, shows the form under the MDI parent and brings it to the front. Any exception is
 * logged and reported instead of propagating.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Deed;
using CMS.Business.Util;
using CMS.Ui.Deed.Details;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;

namespace CMS.Ui.Deed.Registrar
{
	public class OpenDeedMenuCommand : CMSMenuCommand
	{
		private DeedTreeView innerTreeView = null;

		public OpenDeedMenuCommand(DeedTreeView innerTreeView)
		{
			this.Text = "Open Deeds...";
			this.innerTreeView = innerTreeView;

			this.ImageIndex        = Images.CMSImageList.Instance.OpenCase;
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

				// Fetches the deed again by ID and stores it on the node, so the form is built
				// from the session's current data.
				deedNode.Deed = DeedMgmtSessionSingleton.Session.GetDeedByID(deedNode.Deed.ID);

				DeedDetails deedDetails = DeedDetails.GetInstance(deedNode.Deed);
				deedDetails.MdiParent = Desktop.DesktopMdiParent.Instance.MdiParent;
				deedDetails.Show();
				deedDetails.BringToFront();
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				MessageBox.Show("Failed to Open the Deed, the reason has been logged.", "CMS - Open Deed - Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

	}
}
