/*
 * Files the first selected scan by document type through a modal ScanTypeFileForm. For each scan
 * the form reports as filed, it raises a DELETE notification and removes the cached local file.
 * The static FileTypes property loads the IScanFileType plugins once and keeps them for the
 * process; FileScanExtractsTypeMenuCommandEx reads the same list.
 */
using CMS.Business.Localisation;
using CMS.Business.Plugin;
using CMS.Business.Scanning;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using CMS.Ui.Scanning.TreeListView;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Business.Util;

namespace CMS.Ui.Scanning.MenuCommands
{
	public class FileScanTypeMenuCommandEx : BaseMenuCommandEx
	{
		/// <summary>
		/// Static cache that stays null until the first FileTypes read and is then reused for every
		/// later read.
		/// </summary>
		private static List<IScanFileType> _scanTypes;
		private List<ScanInfo> documents = new List<ScanInfo>();

		public FileScanTypeMenuCommandEx(ScanTreeListView innerTreeView):base(innerTreeView)
		{
			Text = Local.Instance.GetText(200216);
			this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.ImportScan; 
		}

		public static List<CMS.Ui.Forms.IScanFileType> FileTypes
		{
			get
			{
				if(_scanTypes == null)
				{
					PluginManager pm = new PluginManager();
					pm.PluginType = typeof(CMS.Ui.Forms.IScanFileType);
					pm.InterfacePlugin = true;
					ArrayList plugins = pm.GetPlugins();
					_scanTypes = new List<CMS.Ui.Forms.IScanFileType>();
					// The foreach casts each plugin to IScanFileType, so an entry of another type
					// throws InvalidCastException.
					foreach (CMS.Ui.Forms.IScanFileType scanType in plugins)
					{
						_scanTypes.Add(scanType);
					}
				}
				return _scanTypes;
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (innerTreeView.Selection.Count == 0) { return; }
			// Only the first selected node is filed, even when several are selected.
			TreeListNode node = innerTreeView.Selection[0];
			if (node == null) { return; }
			documents = new List<ScanInfo>();
			// The tag is cast with as, so a node that is not a scan adds null to the list.
			documents.Add(node.Tag as ScanInfo);
			ScanTypeFileForm dragAndDropForm = new ScanTypeFileForm();
			dragAndDropForm.FileTypes = FileTypes;
			dragAndDropForm.Documents = documents;
			dragAndDropForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			dragAndDropForm.Focus();
			dragAndDropForm.FormClosed += new FormClosedEventHandler(OnFileCompleted);
			// FormClosed is wired first, so OnFileCompleted runs before ShowDialog returns.
			dragAndDropForm.ShowDialog();
		}

		private void OnFileCompleted(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			foreach (ScanInfo info in (sender as ScanTypeFileForm).FiledDocuments)
			{
				try
				{
					// The notification comes before the cached file is deleted. Any error is
					// logged and the next scan is handled.
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(Business.Notification.NotificationClass.SCAN, Business.Notification.NotificationType.DELETE, info));
					var filename = ScanUtil.Instance.LocalScanFilename(info);
					if (FileSystemLayer.FileExists(filename))
					{
						FileSystemLayer.DeleteIfExists(filename);
					}
				}
				catch (Exception ex)
				{
					CMS.Business.Util.CMSLogger.Logger.Error(ex);
				}
			}
		}
	}
}
