/*
 * Files a given list of scan extracts by document type through a modal ScanTypeFileForm. For each
 * extract the form reports as filed, it raises a DELETE notification and deletes the local file.
 * The file types offered come from the plugin list shared with FileScanTypeMenuCommandEx.
 */
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using CMS.Ui.Scanning.TreeListView;

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CMS.Ui.Scanning.MenuCommands
{
	public class FileScanExtractsTypeMenuCommandEx : BaseMenuCommandEx
	{
		private List<ScanExtract> scanExtracts = null;

		public FileScanExtractsTypeMenuCommandEx(ScanTreeListView innerTreeView, List<ScanExtract> scanExtracts):base(innerTreeView)
		{
			Text = scanExtracts.Count == 1 ? "File Document Type" : "File Document Type";
			this.scanExtracts = scanExtracts;
			this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.ImportScan;
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			// FormClosed is wired before ShowDialog, so the handler runs before ShowDialog
			// returns, whatever way the form was closed.
			ScanTypeFileForm dragAndDropForm = new ScanTypeFileForm();
			dragAndDropForm.FileTypes = FileScanTypeMenuCommandEx.FileTypes;
			dragAndDropForm.ExtractDocuments = scanExtracts;
			dragAndDropForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			dragAndDropForm.Focus();
			dragAndDropForm.FormClosed += new FormClosedEventHandler(OnDragDropCompleted);
			dragAndDropForm.ShowDialog();
		}

		private void OnDragDropCompleted(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			foreach (ScanExtract extractInfo in (sender as ScanTypeFileForm).FiledDocuments)
			{
				// Null entries in FiledDocuments are skipped.
				if(extractInfo==null)
				{
					continue;
				}

				try
				{
					// The notification goes out before the file is removed, so views drop the
					// extract even if the delete then throws. The error is logged and the loop
					// continues.
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(Business.Notification.NotificationClass.SCAN, Business.Notification.NotificationType.DELETE, extractInfo));

					if(FileSystemLayer.FileExists(extractInfo.Extract))
					{
						FileSystemLayer.DeleteIfExists(extractInfo.Extract);
					}
				}
				catch(Exception ex)
				{
					CMSLogger.Logger.Error(ex);
				}
			}
		}
	}
}
