/*
 * Context-menu commands that check in every document beneath a folder. RecursiveCheckinMenuCommand
 * collects the documents recursively and can ask once for version, comment and status. It then
 * runs the cascading check-in on an STA worker thread behind a modal ProgressWindow.
 * RecursiveCheckinAndCostMenuCommand runs the same flow and afterwards prompts each time-entry
 * plugin with a timesheet aggregate for the folder's case.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using CMS.Config;
using CMS.Business.Domain;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Archive.Version;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Business.Doc;
using CMS.Business.Security.Shared;
using CMS.Ui.Archive.Beta;
using CMS.Ui.Doc.Controller;
using CMS.Business.Plugin;
using CMS.Security;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
	public class RecursiveCheckinMenuCommand : ExplorerFolderMenuCommand
	{
		#region Constructors

		public RecursiveCheckinMenuCommand(InfoFolder folderInfo)
			: base(folderInfo)
		{
			Text = "Check In";
			ImageIndex = CMSImageList.Instance.Save;

			// Besides the UPDATE role, the cascading check-in setting must be on; it is read with
			// true passed as the default value.
			bool permissions =
				RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
			// Check the permissions and the config switch
			this.Enabled = permissions && CMSConfigurationSettings.GetConfigBoolean("cms.document.checkin.cascading", true);
		}

		#endregion

		#region Overrides

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			try
			{
				// Determine folder contents
				List<IDocumentInfo> documentInfos = BusinessAdapter.Instance.Document.GetRootDocumentsRecursive(folderInfo.Folder);
				ProgressWindow progWnd = new ProgressWindow();

				if (folderInfo.InfoDescriptor.ID != InfoBase.INVALID_ID)
					progWnd.TimesheetCase = folderInfo.InfoDescriptor as ICaseInfoDescriptor;
				// The dialog is off unless cms.checkin.dialog is set. Without it, version and
				// comment reach the worker as empty strings and the documents keep their own
				// statuses.
				bool showDialog = CMSConfigurationSettings.GetConfigBoolean("cms.checkin.dialog", false);
				var comment = string.Empty;
				var version = string.Empty;
				var status = -1;
				var name = string.Empty;

				if (showDialog)
				{
					// Wire up Version and Comment
					DocumentVersionForm frm = new DocumentVersionForm(documentInfos[0])
					{
						DocumentStatus = documentInfos[0].Status,
						Version = documentInfos[0].VersionTag                                
					};

					frm.StartPosition = FormStartPosition.CenterScreen;

					var result = frm.ShowDialog();
					if (result == DialogResult.Cancel)
						return;

					version = frm.Version;
					comment = frm.Comment;
					name = frm.DocumentName;
					status = frm.DocumentStatus;
					// The chosen status is written to every collected document before the worker
					// starts, while version and comment travel in the thread arguments.
					foreach (var documentInfo in documentInfos)
					{
						documentInfo.Status = status;
					}
				}

				progWnd.Text = "Checking In";
				// The slot order must match CascadingCheckInDocuments: progress callback, document
				// list, version, then comment.
				object[] args = { progWnd, documentInfos, version, comment};
				Thread t = new Thread(new ParameterizedThreadStart(CascadingCheckInDocuments));
				t.SetApartmentState(ApartmentState.STA);
				t.Start(args);

				progWnd.ShowDialog();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Worker entry that unpacks the four arguments and hands them to ExplorerDocumentAction.
		/// </summary>
		private void CascadingCheckInDocuments(object threadState)
		{
			var args = threadState as object[];

			IProgressCallback prog = args[0] as IProgressCallback;
			List<IDocumentInfo> documentInfos = args[1] as List<IDocumentInfo>;
			var version = (string)args[2];
			var comment = (string)args[3];
			ExplorerDocumentAction.Instance.CascadingCheckinDocumentsAction(prog, documentInfos, version, comment);
		}

		#endregion
	}

    public class RecursiveCheckinAndCostMenuCommand : RecursiveCheckinMenuCommand
    {
        #region Private Variables
        /// <summary>
        /// Time-entry plugins supplied by the creator; each is cast to
        /// IAccountsTimeEntryClientControl when prompted.
        /// </summary>
        private ArrayList TimeEntryPlugins;
        #endregion

        #region Constructors

        public RecursiveCheckinAndCostMenuCommand(InfoFolder folderInfo, ArrayList timeEntryPlugins)
            : base(folderInfo)
        {
            Text = "Check In And Cost";
            TimeEntryPlugins = timeEntryPlugins;
        }

        #endregion

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // This runs after base.OnClick returns, which is after the progress dialog closes. It
            // also runs when the user cancelled the version dialog or the check-in threw, because
            // the base handler returns normally in those cases.
            if (TimeEntryPlugins != null && TimeEntryPlugins.Count > 0)
            {
                TimesheetEntryAggregate tea = new TimesheetEntryAggregate();
                tea.CaseID = folderInfo.InfoDescriptor.ID;
                foreach (IAccountsTimeEntryClientControl aPlugin in TimeEntryPlugins)
                    aPlugin.Prompt(tea);
            }
        }
    }
}
