/*
 * Deletes a given list of scan extract files from disk after a Yes/No confirmation, raising a
 * DELETE notification for each file removed. The list comes from the constructor, not from the
 * current tree selection.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Scanning;
using CMS.Ui.Notification;
using CMS.Ui.Scanning.TreeListView;
using DevExpress.XtraTreeList;

using System.Collections.Generic;
using CMS.Business.Util;

namespace CMS.Ui.Scanning.MenuCommands
{
	public class DeleteScanExtractsMenuCommandEx : BaseMenuCommandEx
	{
		private List<ScanExtract> extracts = new List<ScanExtract>();

		public DeleteScanExtractsMenuCommandEx(ScanTreeListView innerTreeView, List<ScanExtract> extracts):base(innerTreeView)
		{
			this.extracts = extracts;
			Text = "Delete";
			this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.ImportScan;
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (MessageBox.Show("Are you sure you want to delete the selected scan extracts?", Business.Domain.DomainManager.Instance.Domain,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

			// Each file is handled in its own try block, so a failed delete is logged and the rest
			// still go ahead. The notification is sent only when File.Delete did not throw.
			foreach (ScanExtract extract in extracts)
			{
				if(CMSLogger.Logger.IsDebugEnabled)
				{
					CMSLogger.Logger.Debug(String.Format(" Cleaning {0}", extract.Extract));
				}
				try
				{
					File.Delete(extract.Extract);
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
