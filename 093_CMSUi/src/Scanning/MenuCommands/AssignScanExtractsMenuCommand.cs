/*
 * Reassigns the scan extracts selected in the scan tree to another user. OnClick collects the
 * ScanExtract tags of the selected nodes and asks for the target user in a modal ReassignScanForm.
 * For each extract it builds a ScanInfo from the file's name, creation time and size, uploads the
 * file, creates the scan record and deletes the local file. Create and delete notifications go out
 * through EventSinkResponse.
 */
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Scanning;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Ui.Scanning.Util;
using CMS.Ui.Scanning.TreeListView;
using CMS.Ui.Util;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace CMS.Ui.Scanning.MenuCommands
{
	public class AssignScanExtractsMenuCommand : BaseMenuCommandEx
	{
        public AssignScanExtractsMenuCommand(ScanTreeListView innerTreeView)
            : base(innerTreeView)
		{
			Text = "Reassign";
			this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.ImportScan;
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (innerTreeView.Selection.Count == 0) { return; }
			if (innerTreeView.Selection.Count == 0)
			{
				return;
			}

			// Nodes whose Tag is not a ScanExtract are skipped. A selection with no extracts still
			// opens the dialog and then does nothing.
			List<ScanExtract> extracts = new List<ScanExtract>();
			foreach(TreeListNode node in innerTreeView.Selection)
			{
				if(node.Tag is ScanExtract)
				{
					extracts.Add(node.Tag as ScanExtract);
				}
			}

			ReassignScanForm reassignForm = new ReassignScanForm();
			reassignForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            if (reassignForm.ShowDialog() == DialogResult.Cancel) { return; }

			try
			{
				foreach (ScanExtract extract in extracts)
				{
					// INVALID_SCAN_ID marks the info as new. CreateScan takes it by ref, so the
					// stored record comes back in info, and that is what the CREATE notification
					// carries.
					ScanInfo info = new ScanInfo(ScanInfo.INVALID_SCAN_ID, FileSystemLayer.GetFileName(extract.Extract));
					info.Creator = Authentication.Instance.LoggedOnUser;
					info.User = reassignForm.User;
					info.Created = System.IO.File.GetCreationTimeUtc(extract.Extract);
					info.Size = new System.IO.FileInfo(extract.Extract).Length;

					FileTransferClient ftc = new FileTransferClient(false);
					IFileTransferContext fileTransferContext = ftc.Upload(extract.Extract, null);
					BusinessAdapter.Instance.Scan.CreateScan(ref info, fileTransferContext, Authentication.Instance.LoggedOnUser);
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(Business.Notification.NotificationClass.SCAN, Business.Notification.NotificationType.CREATE, info));

					// The local file is deleted only after CreateScan returns. An exception
					// anywhere ends the loop: earlier extracts stay reassigned and later ones are
					// left untouched.
					System.IO.File.Delete(extract.Extract);
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(Business.Notification.NotificationClass.SCAN, Business.Notification.NotificationType.DELETE, extract));
				}
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
                MessageBox.Show("An unexpected problem occurred while attempting to reassign this Scan Extract", Business.Domain.DomainManager.Instance.Domain + " - Reassign Scan Extract", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
	}
}
