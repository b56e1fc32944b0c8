/*
 * Lets the user file a given list of scan extracts by dragging them out of a DragDropForm, then
 * deletes each extract file that was dropped. OnClick wraps each extract as a DragAndDropDocument
 * and shows the form modelessly. OnDragDropCompleted runs when the form closes and matches the
 * dropped paths back to the extracts. Both methods read the scanExtracts field, so it must still
 * hold the same list when the form closes.
 */
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui.DragAndDrop;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using CMS.Ui.Scanning.TreeListView;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace CMS.Ui.Scanning.MenuCommands
{
	public class FileScanExtractsMenuCommandEx : BaseMenuCommandEx
	{
		private List<ScanExtract> scanExtracts = null;

		public FileScanExtractsMenuCommandEx(ScanTreeListView innerTreeView, List<ScanExtract> scanExtracts):base(innerTreeView)
		{
			Text = "File...";
			this.scanExtracts = scanExtracts;
			this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.ImportScan;
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			List<DragAndDropDocument> dropDocuments = new List<DragAndDropDocument>();

			foreach (ScanExtract extract in scanExtracts)
			{
				dropDocuments.Add(new DragAndDropDocument(Path.GetFileName(extract.Extract), extract.Extract, DocumentHelper.GetDocumentType(extract.Extract)));
			}

			DragDropForm dragAndDropForm = new DragDropForm();
			dragAndDropForm.EnableInternalMailDialog = true;
			dragAndDropForm.AddDocuments(dropDocuments);
			// With CloseOnLastDrop set, dropping every document closes the form and so triggers
			// the cleanup handler.
			dragAndDropForm.CloseOnLastDrop = true;
			dragAndDropForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			dragAndDropForm.Focus();
			dragAndDropForm.FormClosed += new FormClosedEventHandler(OnDragDropCompleted);
			// Show does not block, so OnClick returns at once and cleanup happens later in the
			// FormClosed handler.
			dragAndDropForm.Show();
		}

		private void OnDragDropCompleted(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			if(CMSLogger.Logger.IsDebugEnabled)
			{
				CMSLogger.Logger.Debug(String.Format("{0} Documents have been dropped", (sender as DragDropForm).DroppedDocuments.Count));
			}
			foreach(string droppedDocument in (sender as DragDropForm).DroppedDocuments)
			{
				if(CMSLogger.Logger.IsDebugEnabled)
				{
					CMSLogger.Logger.Debug(String.Format(" Cleaning {0}", droppedDocument));
				}
				foreach (ScanExtract extract in scanExtracts)
				{
					// Paths are compared ignoring case. Only extracts whose path matches a dropped
					// document are deleted; undropped ones stay on disk.
					if(System.Collections.CaseInsensitiveComparer.Default.Compare(extract.Extract, droppedDocument)==0)
					{
						try
						{
							if(CMSLogger.Logger.IsDebugEnabled)
							{
								CMSLogger.Logger.Error(String.Format(" Matched with {0}", extract.Extract));
							}
							File.Delete(extract.Extract);
							// The DELETE notification is raised only after File.Delete succeeds. A
							// failure is logged and the remaining matches still run.
							EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(Business.Notification.NotificationClass.SCAN, Business.Notification.NotificationType.DELETE, extract));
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
