/*
 * Opens a mail message with a given list of scan extract files attached, addressed to a user
 * picked in ScanEmailUserSelectionForm. The attachments map each file's full path to its file
 * name. OutlookCOMManager receives that map and the chosen address, with empty subject and body.
 */
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Ui.Forms;
using CMS.Ui.Scanning.Util;
using CMS.Ui.Scanning.TreeListView;
using CMS.Ui.Util;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;

namespace CMS.Ui.Scanning.MenuCommands
{
	public class EmailScanExtractMenuCommand : BaseMenuCommandEx
	{
		private List<ScanExtract> extracts = null;

		public EmailScanExtractMenuCommand(ScanTreeListView innerTreeView, List<ScanExtract> extracts):base(innerTreeView)
		{
			Text = "Email Scan...";
			this.extracts = extracts;
			this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.ImportScan;
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			// Only the tree selection is checked for emptiness; the files themselves come from the
			// extracts list set in the constructor.
			if (innerTreeView.Selection.Count == 0) { return; }

			var attachments = new Dictionary<string, string>();
			foreach (ScanExtract extract in extracts)
			{
				// The path is the dictionary key, so Dictionary.Add throws if the same extract
				// path is listed twice.
				attachments.Add(extract.Extract, FileSystemLayer.GetFileName(extract.Extract));
			}

			var userSelectionForm = new ScanEmailUserSelectionForm();
			userSelectionForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			if (userSelectionForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;

			var mailTo = new List<string>();
            // With no user chosen, or a user without an email, an empty recipient list is passed
            // and the message opens unaddressed.
            if (userSelectionForm.User != null && !string.IsNullOrWhiteSpace(userSelectionForm.User.Email))
            {
                mailTo.Add(userSelectionForm.User.Email);
            }

            OutlookCOMManager.Instance.SendMail(attachments, mailTo, new List<string>(), new List<string>(), String.Empty, String.Empty, System.Guid.Empty);
		}

		/// <summary>
		/// Thread-pool worker taking an object array of progress callback, local target path and
		/// server file. End runs in finally, so anything waiting on the progress callback is
		/// released even when the download throws.
		/// </summary>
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
				CMS.Business.Util.CMSLogger.Logger.Error(ex);
			}
			finally
			{
				pc.End();
			}
		}
	}
}
