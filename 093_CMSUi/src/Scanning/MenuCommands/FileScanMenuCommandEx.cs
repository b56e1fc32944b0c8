/*
 * Files the scans selected in the scan tree by dragging them from a DragDropForm, then deletes
 * each dropped scan both from the local cache and from the server. OnClick makes sure each
 * selected scan has a local copy, downloading it when missing. It records the file as a
 * DragAndDropDocument in documents and the ScanInfo in scans. When the form closes,
 * OnDragDropCompleted matches dropped paths against documents, deletes the file, finds the
 * ScanInfo whose local filename equals that path and calls DeleteScan.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Scanning;
using CMS.Business.Util;
using CMS.Ui.DragAndDrop;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using CMS.Ui.Scanning.TreeListView;
using CMS.Ui.Util;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace CMS.Ui.Scanning.MenuCommands
{
	public class FileScanMenuCommandEx : BaseMenuCommandEx
	{
		/// <summary>
		/// Rebuilt on every click. The handler reads it after the form closes to tell which dropped
		/// paths belong to this command.
		/// </summary>
		private List<DragAndDropDocument> documents = new List<DragAndDropDocument>();
        /// <summary>
        /// Holds the ScanInfo for each document offered. The handler uses it to map a dropped path
        /// back to its scan record.
        /// </summary>
        private List<ScanInfo> scans = new List<ScanInfo>();
		public FileScanMenuCommandEx(ScanTreeListView innerTreeView):base(innerTreeView)
		{
			Text = innerTreeView.Selection.Count > 1 ? "File Scans..." : "File Scan...";
			this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.ImportScan;
		}
		protected override void OnClick(EventArgs e)
		{
			base.OnClick (e);
			if (innerTreeView.Selection.Count == 0) { return; }
			documents = new List<DragAndDropDocument>();
			foreach (TreeListNode node in innerTreeView.Selection)
			{
				ScanInfo info = node.Tag as ScanInfo;
                // Nodes that are not scans are skipped.
                if (info == null) { continue; }
				string filename = ScanUtil.Instance.LocalScanFilename(info);
				if(!FileSystemLayer.FileExists(filename))
				{
					string downloadFile = BusinessAdapter.Instance.Scan.GetScanDocument(info);
					FileTransferClient ftc = new FileTransferClient(false);
					// The download runs synchronously on the UI thread with no progress callback,
					// so the menu blocks until it ends.
					ftc.Download(filename, downloadFile, null);
                }
                // Checked again after the download attempt. A scan that is still missing is
                // reported and left out of the form, while the others go on.
                if (!FileSystemLayer.FileExists(filename))
                {
                    MessageBox.Show("It was not possible to download the file at this time. Please contact a member of technical support.",
                        Business.Domain.DomainManager.Instance.Domain + " - Download", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    continue;
                }
				documents.Add(new DragAndDropDocument(Path.GetFileName(filename), filename, DocumentHelper.GetDocumentType(filename)));
                scans.Add(info);
			}

			DragDropForm dragAndDropForm = new DragDropForm();
			dragAndDropForm.EnableInternalMailDialog = true;
			dragAndDropForm.AddDocuments(documents);
			dragAndDropForm.CloseOnLastDrop = true;
			dragAndDropForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			dragAndDropForm.Focus();
			dragAndDropForm.FormClosed += new FormClosedEventHandler(OnDragDropCompleted);
			// Show is modeless, so cleanup happens only in the FormClosed handler, after OnClick
			// has returned.
			dragAndDropForm.Show();
		}

		private void OnDragDropCompleted(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
            if (CMSLogger.Logger.IsDebugEnabled)
            {
				CMSLogger.Logger.Debug(String.Format("{0} Documents have been dropped", (sender as DragDropForm).DroppedDocuments.Count));
            }
			foreach(string droppedDocument in (sender as DragDropForm).DroppedDocuments)
			{
                if (CMSLogger.Logger.IsDebugEnabled)
                {
					CMSLogger.Logger.Debug(String.Format(" Cleaning {0}", droppedDocument));
                }
				foreach (DragAndDropDocument document in documents)
				{
					// Paths are compared ignoring case, and only documents that were actually
					// dropped are deleted.
					if(System.Collections.CaseInsensitiveComparer.Default.Compare(document.FilePath, droppedDocument)==0)
					{
						try
						{
                            if (CMSLogger.Logger.IsDebugEnabled)
                            {
								CMSLogger.Logger.Error(String.Format(" Matched with {0}", document.FilePath));
                            }
							File.Delete(document.FilePath);

                            ScanInfo info = null;
                            // The scan record is found by recomputing each scan's local filename
                            // and comparing it, ignoring case, with the dropped path.
                            foreach (ScanInfo scanInfo in scans)
                            {
                                string localScanFilename = ScanUtil.Instance.LocalScanFilename(scanInfo);
                                if (string.Compare(localScanFilename, document.FilePath, true) == 0)
                                {
                                    info = scanInfo;
                                    break;
                                }
                            }

                            if (info != null)
                            {
                                // The server record is deleted only after the local file was
                                // removed. If File.Delete throws, the catch skips DeleteScan and
                                // the scan remains.
                                BusinessAdapter.Instance.Scan.DeleteScan(ref info, Authentication.Instance.LoggedOnUser);
                                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(Business.Notification.NotificationClass.SCAN, Business.Notification.NotificationType.DELETE, info));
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
	}
}
