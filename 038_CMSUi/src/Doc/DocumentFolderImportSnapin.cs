using CMS.Ui.Util;
using System;
using System.Threading;
using System.Windows.Forms;

namespace CMS.Ui.Doc
{
	using CMS.Ui.Doc.Controller;

	/// <summary>
	/// The class that handles the document folder import snapin
	/// </summary>
	public class DocumentFolderImportSnapin : SnapIn.ISnapIn
	{
		#region Methods

		/// <summary>
		/// Called by the sidebar/SnapinPanel to gather the product that this snapin is for
		/// </summary>
		public string Product { get { return "Tools"; } }

		/// <summary>
		/// Called by the sidebar/SnapinPanel to gather the buttons caption
		/// </summary>
		public string Title { get { return "Import Folder..."; } }

		/// <summary>
		/// Called by the sidebar/SnapinPanel to gather the buttons group
		/// </summary>
		public int Group { get { return 1; } }

		/// <summary>
		/// Called by the sidebar/SnapinPanel to gather the buttons importance
		/// </summary>
		public int Importance { get { return 1; } }

		/// <summary>
		/// Called by the sidebar/SnapinPanel to gather the icon to display on the button
		/// </summary>
		public string IconName { get { return "ImportExisting"; } }

		/// <summary>
		/// Called by the sidebar/SnapinPanel to gather if the snapin should be used for the
		/// object specified
		/// </summary>
		public bool IsSupported(object obj, Business.User.IUserInfo userInfo)
		{
			// The button shows only for a folder object and only when the logged-on user may
			// create documents on the document model; the userInfo argument is not used.
			if (((obj is Business.Doc.Folder.IFolderInfo) || (obj is Business.DataDriven.IFolderInfoDescriptor))
				&& Business.Security.Shared.RoleController.Instance.HasPermission(Business.DataDriven.DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[1] { Business.DataDriven.DDKeyAccess.Create.ToString().ToUpper() }, Authentication.Instance.LoggedOnUser.ID))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Called by the sidebar/SnapinPanel to perform the functionality of the snapin
		/// </summary>
		public bool Invoke(ref object obj, Business.User.IUserInfo userInfo, out string msg)
		{
			// this may be a folder info or a folder descriptor
			Business.Doc.Folder.IFolderInfo info = (obj as Business.Doc.Folder.IFolderInfo);
			msg = string.Empty;
			if (info == null && obj is Business.DataDriven.IFolderInfoDescriptor)
			{
				info = Business.Doc.Folder.DocumentFolderMgmtSessionSingleton.Instance.GetFolder((obj as Business.DataDriven.IFolderInfoDescriptor).ID);
			}
			if (info == null)
			{
				msg = "Failed to Import the folder contents.";
				return false;
			}
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			dialog.Description = "Select a folder to import";
			dialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			dialog.ShowNewFolderButton = false;
			// Cancelling the folder picker counts as success with an empty message.
			if (dialog.ShowDialog() == DialogResult.Cancel)
			{
				return true;
			}
			string folder = dialog.SelectedPath;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				CMS.Ui.Dialog.Progress.ProgressWindow pw = new Dialog.Progress.ProgressWindow();	
				pw.Text = "Importing";

				// Packed as an array because the thread pool callback takes one object;
				// ImportFolder expects exactly this order and length.
				object state = new object[] { pw, info, folder };
				// The import is queued before the modal dialog opens so the UI thread stays free
				// to pump the progress window; ShowDialog blocks until the worker calls End.
				ThreadPool.QueueUserWorkItem(ImportFolder, state);
				pw.ShowDialog();
			}
			catch (Exception exc)
			{
				msg = "Failed to Import the folder contents.";
				Business.Util.CMSLogger.Logger.Error(msg, exc);
				return false;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			return true;
		}

		/// <summary>
		/// Called when the thread pool declerats this method can run.
		/// </summary>
		/// <param name="threadState">State</param>
		protected void ImportFolder(object threadState)
		{
			// This runs on a thread pool thread, so setting the cursor here does not affect the
			// form's UI thread.
			Cursor.Current = Cursors.WaitCursor;

			object[] state = threadState as object[];
			// Guards against a state object of any other shape; the warning text names a different
			// operation.
			if (state == null || state.Length != 3)
			{
				Business.Util.CMSLogger.Logger.Warn("Invalid arguements passed to PasteCutDocuments");
				return;
			}
			IProgressCallback updater = state[0] as IProgressCallback;
			Business.Doc.Folder.IFolderInfo folder = state[1] as Business.Doc.Folder.IFolderInfo;
			string folderPath = state[2] as string;
			// Invoke hands over all three (a folder descriptor is looked up as its folder first);
			// any missing piece returns before Begin, so End is not called.
			if (updater == null || folder == null || string.IsNullOrEmpty(folderPath))
			{
				return;
			}
			updater.Begin();
			try
			{
				// Resolves the archive info ID and then its file server ID, both needed as the
				// import target.
				int folderInfoId = Business.Doc.Folder.DocumentFolderMgmtSessionSingleton.Instance.GetInfoIdForFolder(folder.ID);
				int fsId = ClientDocumentHelper.GetFsId(folderInfoId);
				CMS.Ui.Doc.Controller.DocumentController.ImportFolder(fsId, folderInfoId, folder.ID, folderPath, updater);
				// A cancel returns early, but the finally block still calls End.
				if (updater.UserCanceled)
				{
					return;
				}
			}
			catch (Exception exc)
			{
				Business.Util.CMSLogger.Logger.Error(exc);
				// Shown from the worker thread, so the box is not owned by the progress window.
				MessageBox.Show("An unexpected problem occurred while attempting to upload the folder.", Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				// Always called once Begin has run, which lets the modal progress window in Invoke
				// close.
				updater.End();
				Cursor.Current = Cursors.Default;
			}
		}

		#endregion
	}
}
