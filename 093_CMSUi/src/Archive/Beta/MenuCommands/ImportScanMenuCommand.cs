/*
 * Adds a scanned document to a folder as a new document. The item is shown only when the
 * "cms.use.scanner" setting parses as true, and OnClick checks the same setting again before
 * opening ScanDocumentImportDialog. The scanned file goes, as a one-element path array, to the
 * ExplorerFolderAction.ImportDocuments worker that Add Existing also uses. A ProgressWindow blocks
 * the UI thread until the worker finishes, and the temporary scan file is deleted afterwards.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;

using CMS.Config;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.Util;

using CMS.Ui.Images;
using CMS.Ui.Doc;
using CMS.Ui.Util;
using CMS.Ui.Archive.Forms;
using CMS.Ui.Controls;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Controls.Archive.Util;
using CMS.Ui.Notification;

using CMS.Business.Localisation;
using System.Threading;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Impl;
using CMS.Ui.Desktop;
using CMS.Business.Security.Shared;
using CMS.Business.Archive;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
	public class ImportScanMenuCommand : ExplorerFolderMenuCommand
	{
		public ImportScanMenuCommand(InfoFolder folderInfo) : base(folderInfo)
		{
			this.Text = "Add Scan...";
			this.ImageIndex = CMSImageList.Instance.ImportScan;

            this.Enabled = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new List<string>() { "CREATE" }, Authentication.Instance.LoggedOnUser.ID) &&
                ((!(folderInfo.InfoDescriptor is ICaseInfoDescriptor)) || base.CheckCaseUpdateAccess(folderInfo.InfoDescriptor as ICaseInfoDescriptor));

			string useScan = CMSConfigurationSettings.AppSettings["cms.use.scanner"];
			// A missing or empty value hides the item; any other text must be "true" or "false",
			// in any letter case, because Convert.ToBoolean throws FormatException otherwise.
			Visible = useScan != null && useScan.Length > 0 && Convert.ToBoolean(useScan);
		}

		public override ExplorerContextState ContextMenuCommandState
		{
			set
			{
				this.Enabled = (value != ExplorerContextState.Invalid) & this.Enabled;
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			if (this.folderInfo == null) return;

			string useScan = CMSConfigurationSettings.AppSettings["cms.use.scanner"];

			// The same setting is read again at click time, and when it is off the user gets an
			// explanatory message rather than nothing.
			if (useScan == null || useScan.Length == 0 || !Convert.ToBoolean(useScan))
			{
				MessageBox.Show("The scanner facility has not been installed. If a scanner is available to this " +
					"computer contact Technical Support for this feature to be enabled.",
					DomainManager.Instance.Domain + " - Import Scan", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

				return;
			}

			try
			{
				ScanDocumentImportDialog importScan = new ScanDocumentImportDialog();
				if (importScan.ShowDialog() == DialogResult.Cancel) return;

				Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				ProgressWindow condition = new ProgressWindow();
				condition.TimesheetCase = folderInfo.InfoDescriptor as ICaseInfoDescriptor;
				condition.Text = "Importing Scan";

				string fileName = importScan.ScannedDocument;

				// Unlike the Add Existing helper, no result list is passed, so the imported
				// documents are not handed back to this command.
				object[] param = new object[] { folderInfo, condition, new string[] { fileName } };
				Thread thrd = new Thread(ExplorerFolderAction.Instance.ImportDocuments);
				thrd.SetApartmentState(ApartmentState.STA);
				thrd.Start(param);
				condition.ShowDialog();

				// delete temporary scan image
				if (FileSystemLayer.FileExists(fileName))
				{
					try
					{
						// Clears read-only and other attributes first so the delete is not
						// refused; any cleanup error is ignored so a finished import is not
						// reported as failed.
						System.IO.File.SetAttributes(fileName, System.IO.FileAttributes.Normal);
						FileSystemLayer.DeleteIfExists(fileName);
					}
					catch (System.Exception) { }
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				Cursor.Current = System.Windows.Forms.Cursors.Default;
				MessageBox.Show("Failed to Import the Scan(s).", DomainManager.Instance.Domain + " - Import Scan",
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}
	}
}
