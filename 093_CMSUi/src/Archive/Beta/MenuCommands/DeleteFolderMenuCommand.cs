/*
 * Context-menu command that deletes a folder, either on its own when it is empty or together with
 * every subfolder and document below it. The constructor enables it from the user's DELETE role on
 * the folder model, and the context-state setter later replaces that with a check for this folder.
 * On click the user chooses cascading or not. The work then runs on a separate STA thread while
 * the UI thread shows a modal ProgressWindow, which the worker receives as its IProgressCallback.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using CMS.Config;
using CMS.Security;
using CMS.Business.Domain;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Security.Shared;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Search;
using CMS.Business.Notification;
using CMS.Business.Exceptions;
using CMS.Business.Workflow;
using CMS.Business.User;
using CMS.Ui.Notification;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Version;
using CMS.Ui.Archive.Util;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Doc.Controller;


namespace CMS.Ui.Archive.Beta.MenuCommands
{
	public class DeleteFolderMenuCommand : ExplorerFolderMenuCommand
	{
		#region Constructors

		public DeleteFolderMenuCommand(InfoFolder folderInfo)
			: base(folderInfo)
		{
			Text = "Delete Folder";
			ImageIndex = CMSImageList.Instance.DeleteFolder;

			// Check Permissions
			IDataDrivenModel ddModel = DDMdlCache.Instance.GetModel("oe.doc.folder");
			Enabled = RoleController.Instance.HasPermission(ddModel.ModelName, new string[] { "DELETE" }, Authentication.Instance.LoggedOnUser.ID);
		}

		#endregion

		#region Public Properties

		public override ExplorerContextState ContextMenuCommandState
		{
			set
			{
				// Check Permissions
				switch (value)
				{
					case ExplorerContextState.Invalid:
						Enabled = false;
						break;

					// In a special folder the Administrator role alone decides, and the security
					// context check in the default branch is not made.
					case ExplorerContextState.SpecialFolder:
						Enabled = Authentication.Instance.LoggedOnUser.HasRole("Administrator");
						break;

					default:
						IDataDrivenModel ddModel = DDMdlCache.Instance.GetModel("oe.doc.folder");
						Enabled = (SecurityContextManager.Instance.IsSupported(FolderDes, Uri, Authentication.Instance.LoggedOnUser, SecurityContextManager.SecurityAction.DELETE, ddModel.ModelName) == SecurityContext.Allow);
						break;
				}
			}
		}

		#endregion

		#region Overrides

		protected override void OnClick(EventArgs args)
		{
			base.OnClick(args);

			if (folderInfo == null)
			{
				return;
			}

			// Get the Folder Info
			IFolderInfo folder = folderInfo.Folder;
			if (folder == null)
			{
				return;
			}

			try
			{
				List<IFolderInfo> folders = new List<IFolderInfo> {folder};

				List<int> subFolders = BusinessAdapter.Instance.DocumentFolder.GetFoldersWithChildren(folders);

				// A null result means cancel, true means delete everything beneath the folder, and
				// false means delete only the folder; the count of folders with children is passed
				// to the prompt.
				bool? resultOption = CascadingActionsRequestHelper.PerformCascadingFolderDelete(folder.Name, DocumentMenuCommandsContext.EXPLORER, subFolders.Count);
				if (!resultOption.HasValue)
					return; // Cancel was pressed

				// Documents are collected before the branch because both the emptiness check and
				// the cascading map use them.
				List<IDocumentInfo> documents = BusinessAdapter.Instance.Document.GetRootDocumentsRecursive(folderInfo.Folder);

				// Without cascading the folder must be empty
				if (resultOption.Value == false && ((documents != null && documents.Count > 0) || (subFolders != null && subFolders.Count > 0)))
				{
					MessageBox.Show("Please delete the items contained within this folder before attempting to delete.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				// Show the Progress Bar
				ProgressWindow wnd = new ProgressWindow();

				// A case is attached to the progress window only when the descriptor ID is valid,
				// and the as-cast leaves it null when the descriptor is not a case.
				if (folderInfo.InfoDescriptor.ID != InfoBase.INVALID_ID)
					wnd.TimesheetCase = folderInfo.InfoDescriptor as ICaseInfoDescriptor;

				wnd.Text = "Deleting..";

				if (resultOption.Value)
				{
					// Perform User wants to delete files recursively
					List<IFolderInfo> subfolders = new List<IFolderInfo>();
					List<IFolderInfo> allsubfolders = BusinessAdapter.Instance.DocumentFolder.GetSubFoldersRecursive(folderInfo.Folder.ID);

					// the last subfolder is the one to be deleted first from so-called bottom-up delete approach
					allsubfolders.Reverse();
					subfolders.AddRange(allsubfolders);
					// ADD DELETED
					subfolders.Add(folderInfo.Folder);

					// Maps each folder ID to the documents directly inside it. Example: if
					// subfolders come back as [11, 12], reversing and appending the target 10
					// gives [12, 11, 10]; with document A in 10 and B in 12, the map holds 12→[B],
					// 11→[], 10→[A].
					Dictionary<int, List<IDocumentInfo>> map = new Dictionary<int, List<IDocumentInfo>>();

					foreach (IFolderInfo sf in subfolders)
					{
						foreach (IDocumentInfo di in documents)
						{
							if (di.FolderID == sf.ID)
							{
								if (!map.ContainsKey(sf.ID))
								{
									map[sf.ID] = new List<IDocumentInfo>() { di };
								}
								else
								{
									map[sf.ID].Add(di);
								}
							}
						}
						
						//ADD DELETED FOLDER
						if (!map.ContainsKey(sf.ID))
						{
							// An empty folder still gets an entry with an empty list, so every
							// folder in the list reaches the delete action.
							map[sf.ID] = new List<IDocumentInfo>();
						}
					}

					object[] objArry = { wnd, map };
					// The progress window and the map travel in an object array that
					// CascadingDeleteFolder unpacks in the same slot order.
					Thread t = new Thread(new ParameterizedThreadStart(CascadingDeleteFolder));
					t.SetApartmentState(ApartmentState.STA);
					t.Start(objArry);
				}
				else
				{
					// Just delete the folder without deleting the files inside it
					object[] objArry = { wnd, folder };
					Thread t = new Thread(new ParameterizedThreadStart(DeleteFolder));
					t.SetApartmentState(ApartmentState.STA);
					t.Start(objArry);
				}

				// ShowDialog blocks the UI thread while the worker runs; exceptions raised on the
				// worker never reach the catch below.
				wnd.ShowDialog();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Failed to delete the folder.", DomainManager.Instance.Domain + " - Delete Folder.", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Thread entry for the cascading branch. It unpacks the progress window and the folder map
		/// and passes them to ExplorerDocumentAction; any exception is only logged.
		/// </summary>
		private void CascadingDeleteFolder(object threadState)
		{
			object[] objArry = (object[])threadState;

			IProgressCallback prog = objArry[0] as IProgressCallback;
			Dictionary<int, List<IDocumentInfo>> mapping = objArry[1] as Dictionary<int, List<IDocumentInfo>>;
			try
			{
				ExplorerDocumentAction.Instance.CascadingDeleteFolder(prog, mapping);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Thread entry for the non-cascading branch, with the same array layout except that slot 1
		/// holds the single folder to delete.
		/// </summary>
		private void DeleteFolder(object threadState)
		{
			object[] objArry = (object[])threadState;

			IProgressCallback prog = objArry[0] as IProgressCallback;
			IFolderInfo folder = objArry[1] as IFolderInfo;
			try
			{
				ExplorerDocumentAction.Instance.DeleteFolder(prog, folder);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		#endregion
	}
}
