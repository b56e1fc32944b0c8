/*
 * Opens a client as a maximized child window inside the desktop's MDI parent, showing "Opening
 * Client..." in the status bar while it works. Failures are logged and reported to the user
 * through a shared error dialog.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Client;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Desktop;
using CMS.Ui.Status;

namespace CMS.Ui.Client.View {
	
	public static class ClientUiView {

		/// <summary>
		/// Returns false when clientInfo is null or when no form is produced for it.
		/// </summary>
		public static bool OpenClient(IClientInfo clientInfo)
		{
			if (clientInfo == null)
			{
				CMSLogger.Logger.Error("Could not open client as client was null");
				ShowErrorMsg();
				return false;
			}

			CMSStatus.Instance.Text = "Opening Client...";

			try
			{
				DataDrivenForm ddForm = DataDrivenForm.Instance(clientInfo, false);
				if (ddForm == null)
				{
					CMSLogger.Logger.Error("Failed to open data driven client with the DataDrivenForm");
					ShowErrorMsg();
					return false;
				}

				// Setting the MDI parent before Show makes the form open inside the desktop shell.
				ddForm.MdiParent = DesktopMdiParent.Instance.MdiParent;
				ddForm.StartPosition = FormStartPosition.CenterParent;
				ddForm.BringToFront();
				ddForm.WindowState = FormWindowState.Maximized;
				ddForm.Show();
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error("Failed to open data driven client", e);
				ShowErrorMsg();
			}
			finally
			{
				// Resets the status on every path after the null check, including the early return
				// and a caught exception.
				CMSStatus.Instance.Text = "Ready.";
			}

			return true;
		}

		private static void ShowErrorMsg()
		{
			// The dialog title is the current domain name.
			MessageBox.Show(
				@"An unexpected problem occurred while attempting to display the Client. Please restart the application and try again. If the problem persists please contact a member of technical support.",
				DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
