/*
 * Emails the scans selected in the scan tree once the user picks a recipient. Each scan missing
 * from the local cache is downloaded behind a modal marquee progress window, and then all local
 * files are attached to one Outlook message. When the setting cms.email.scan.moveto.user names an
 * existing user, each attached scan is also reassigned to that user and an UPDATE notification is
 * raised. DownloadScan runs on a thread-pool thread, and its End call closes the dialog that
 * OnClick is blocked on.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Scanning;
using CMS.Business.Util;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.Notification;
using CMS.Ui.Scanning.Util;
using CMS.Ui.Util;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using CMSLogger = CMS.Business.Util.CMSLogger;

namespace CMS.Ui.Scanning.MenuCommands
{
	public class EmailScanMenuCommand : BaseMenuCommandEx
	{
		public EmailScanMenuCommand(TreeListView.ScanTreeListView innerTreeView):base(innerTreeView)
		{
			// The label is fixed when the command is built, from the selection at that moment.
			Text = innerTreeView.Selection.Count > 1 ? "Email Scans..." : "Email Scan...";
			this.ImageIndex = CMSImageList.Instance.ImportScan;
		}
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
            if (innerTreeView.Selection.Count == 0) { return; }

            // Display User Selection Form
            var selectEmailUser = new ScanEmailUserSelectionForm();
            selectEmailUser.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            if (selectEmailUser.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

			var attachments = new Dictionary<string, string>();
            var mailTo = new List<string>();
            ScanInfo info = null;

			foreach (TreeListNode node in innerTreeView.Selection)
			{
                // A null node ends the whole command, so no mail is sent, not even for scans
                // already gathered.
                if (node == null) { return; }
                info = node.Tag as ScanInfo;

                // Download the Scan if it has not been captured
				var filename = ScanUtil.Instance.LocalScanFilename(info);
				if(!FileSystemLayer.FileExists(filename))
				{
					// GetScanDocument gives the server-side file that DownloadScan fetches into
					// the local cache path.
					var sceneDocument = BusinessAdapter.Instance.Scan.GetScanDocument(info);

					var progressDialog = new ProgressWindow();
					progressDialog.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
					progressDialog.Text = "Downloading Scan";
					object[] threadState = new object[]{progressDialog, filename, sceneDocument};
					// The work item is queued before ShowDialog, so the download runs while the
					// modal dialog pumps messages. ShowDialog returns once DownloadScan calls End.
					ThreadPool.QueueUserWorkItem(DownloadScan, threadState);
					progressDialog.ShowDialog();
					// A failed download leaves no local file, so that scan is left out of the mail
					// and is not reassigned.
					if (!FileSystemLayer.FileExists(filename)) { continue; }
				}

                // Add the user's email to the list of recepients
                if (selectEmailUser.User != null && !string.IsNullOrWhiteSpace(selectEmailUser.User.Email))
                {
                    // This runs once per attached scan; with three scans attached, mailTo holds
                    // the same address three times.
                    mailTo.Add(selectEmailUser.User.Email);
                }

				// Keys are local paths and values are the scan names; Dictionary.Add throws if two
				// scans share a local path.
				attachments.Add(filename, info.Name);

                // Add the scan to the attachment list to be moved to the User Scan Folder
                if (!String.IsNullOrEmpty(Config.CMSConfigurationSettings.GetConfigString("cms.email.scan.moveto.user", String.Empty)))
                {
                    var username = Config.CMSConfigurationSettings.GetConfigString("cms.email.scan.moveto.user", String.Empty);
                    var user = Business.User.UserMgmtSingleton.Session.GetUserByName(username);
                    if (user != null)
                    {
                        info.User = user;
                        // UpdateScan takes info by ref, and the object it returns is what the
                        // UPDATE notification carries.
                        BusinessAdapter.Instance.Scan.UpdateScan(ref info, Authentication.Instance.LoggedOnUser);
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(Business.Notification.NotificationClass.SCAN, Business.Notification.NotificationType.UPDATE, info));
                    }
                }
			}

            OutlookCOMManager.Instance.SendMail(attachments, mailTo, new List<string>(), new List<string>(), String.Empty, String.Empty, System.Guid.Empty);
		}
		protected void DownloadScan(object threadState)
		{
			object[] args = threadState as object[];
			IProgressCallback pc = args[0] as IProgressCallback;
			string localFileName = args[1] as string;
			string downloadFile = args[2] as string;
			try
			{
				pc.Begin();
				FileTransferClient ftc = new FileTransferClient(false);
				ftc.Download(localFileName, downloadFile, pc);
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				// A partial file is removed so the caller's FileExists check treats the scan as
				// not downloaded.
				FileSystemLayer.TryDeleteIfExists(localFileName);
			}
			finally
			{
				// End always runs, even after a failed download, so the modal dialog closes; the
				// caller then skips the scan if no file exists.
				pc.End();
			}
		}
	}
}
