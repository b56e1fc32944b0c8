/*
 * Context-menu command that imports a folder from the local file system into the archive under the
 * selected item's descriptor. It is enabled by the CREATE right on the document model, first from
 * the user's role and then, once a context state is set, from the security check on this folder.
 * On click the user picks a source folder. ImportFolder then runs on an STA worker thread while a
 * modal ProgressWindow is shown on the UI thread.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;

using CMS.Config;
using CMS.Security;
using CMS.Business.Domain;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Search;
using CMS.Business.Notification;
using CMS.Business.Exceptions;
using CMS.Business.Workflow;
using CMS.Business.User;

using CMS.Ui.Notification;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Version;
using CMS.Ui.Archive.Util;
using CMS.Ui.Archive.Document;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Images;
using CMS.Ui.Util;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
	public class ImportRootFolderMenuCommand : ExplorerFolderMenuCommand
	{
		#region Constructors

		public ImportRootFolderMenuCommand(InfoFolder folderInfo)
			: base(folderInfo)
		{
			Text = "Import Folder...";
			ImageIndex = CMSImageList.Instance.ImportExisting;

			// Check Permissions
			IDataDrivenModel ddModel = DDMdlCache.Instance.GetModel("oe.doc");
			Enabled = RoleController.Instance.HasPermission(ddModel.ModelName, new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
		}

		#endregion

		#region Properties

		public override ExplorerContextState ContextMenuCommandState
		{
			set
			{
				IDataDrivenModel ddModel = DDMdlCache.Instance.GetModel("oe.doc");
				Enabled = (SecurityContextManager.Instance.IsSupported(FolderDes, Uri, Authentication.Instance.LoggedOnUser, SecurityContextManager.SecurityAction.CREATE, ddModel.ModelName) == SecurityContext.Allow);
			}
		}

		#endregion

		#region Overrides

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			FolderBrowserDialog dlg = new FolderBrowserDialog();

			dlg.Description = "Select a folder to import";
			// The browser opens in the user's Personal folder and offers no new-folder button; any
			// result other than Cancel continues with its SelectedPath.
			dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			dlg.ShowNewFolderButton = false;

			if (dlg.ShowDialog() == DialogResult.Cancel)
			{
				return;
			}

			string path = dlg.SelectedPath;

			try
			{
				Cursor.Current = Cursors.WaitCursor;

				ProgressWindow wnd = new ProgressWindow();

				wnd.Text = "Importing";
				// The slot order must match what ImportFolder unpacks: progress callback,
				// descriptor, then path.
				object[] args = { wnd, folderInfo.InfoDescriptor, path };
				Thread t = new Thread(new ParameterizedThreadStart(ImportFolder));

				t.SetApartmentState(ApartmentState.STA);
				t.Start(args);

				wnd.ShowDialog();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Worker entry that checks the three arguments, resolves the file store ID for the
		/// descriptor and asks DocumentController to import the path, reporting through the
		/// progress callback. Missing or wrongly typed arguments end it before Begin is called.
		/// </summary>
		protected void ImportFolder(object threadState)
		{
			Cursor.Current = Cursors.WaitCursor;

			object[] args = threadState as object[];

			if (args == null || args.Length != 3)
			{
				CMSLogger.Logger.Warn("Invalid arguements passed to PasteCutDocuments");
				return;
			}

			IProgressCallback prog = args[0] as IProgressCallback;
			IDDInfoDescriptor infoDescriptor = args[1] as IDDInfoDescriptor;
			string sPath = args[2] as string;

			if (prog == null || infoDescriptor == null || string.IsNullOrEmpty(sPath))
			{
				return;
			}

			prog.Begin();

			try
			{
				// Once Begin has run, the finally block calls End on every path: success, user
				// cancel and failure.
				int fsId = ClientDocumentHelper.GetFsId(infoDescriptor.ID);
				DocumentController.ImportFolder(fsId, infoDescriptor.ID, -1, sPath, prog);

				if (prog.UserCanceled)
				{
					return;
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				MessageBox.Show("An unexpected problem occurred while attempting to upload the folder.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			finally
			{
				prog.End();
				Cursor.Current = Cursors.Default;
			}
		}

		#endregion
	}
}
