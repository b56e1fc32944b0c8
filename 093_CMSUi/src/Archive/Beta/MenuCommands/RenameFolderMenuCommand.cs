/*
 * Context-menu command that renames a folder after checking the new name against its siblings.
 * Enabling starts from the user's UPDATE role on the folder model. Once a context state arrives,
 * it becomes the Administrator role for special folders or the per-folder UPDATE security check
 * otherwise. On click a FolderNameSelectorDialog collects the name, the update goes through
 * BusinessAdapter, and a FOLDER UPDATE notification is then sent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Config;
using CMS.Security;
using CMS.Business.Domain;
using CMS.Business;
using CMS.Business.Util;
using CMS.Business.Security.Shared;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Notification;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Notification;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Version;
using CMS.Ui.Archive.Util;
using CMS.Ui.Images;
using CMS.Ui.Util;


namespace CMS.Ui.Archive.Beta.MenuCommands
{
	public class RenameFolderMenuCommand : ExplorerFolderMenuCommand
	{
		#region Constructors

		public RenameFolderMenuCommand(InfoFolder folderInfo)
			: base(folderInfo)
		{
			Text = "Rename Folder... (F2)";
			ImageIndex = CMSImageList.Instance.RenameFolder;

			// Check Permissions
			IDataDrivenModel ddModel = DDMdlCache.Instance.GetModel("oe.doc.folder");
			Enabled = RoleController.Instance.HasPermission(ddModel.ModelName, new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
		}

		#endregion

		#region  Public Properties

		public override ExplorerContextState ContextMenuCommandState
		{
			set
			{
				// Check Permissions
				switch (value)
				{
					case ExplorerContextState.SpecialFolder:
						// In a special folder only administrators may rename.
						Enabled = Authentication.Instance.LoggedOnUser.HasRole("Administrator");
						break;

					default:
						IDataDrivenModel ddModel = DDMdlCache.Instance.GetModel("oe.doc.folder");
						Enabled = (SecurityContextManager.Instance.IsSupported(FolderDes, Uri, Authentication.Instance.LoggedOnUser, SecurityContextManager.SecurityAction.UPDATE, ddModel.ModelName) == SecurityContext.Allow);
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

			try
			{
				FolderNameSelectorDialog dlg = new FolderNameSelectorDialog();

				// The dialog starts with the folder's current name as its value.
				dlg.Caption = string.Format("Rename Folder '{0}'", folderInfo.Folder.Name);
				dlg.FolderName = folderInfo.Folder.Name;
				dlg.StartPosition = FormStartPosition.CenterParent;

				// Show the Rename dialog
				if (dlg.ShowDialog() == DialogResult.Cancel)
				{
					return;
				}

				Cursor.Current = Cursors.WaitCursor;

				// Check whether the new folder name is valid: a root folder's siblings are the root
				// folders, any other folder's the sub folders of its parent.
				var subFolders = folderInfo.Folder.ParentFolderId == InfoBase.INVALID_ID
					? DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(folderInfo.InfoDescriptor.ID)
					: DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(folderInfo.Folder.ParentFolderId);
				// The children of every sibling are added to the same list. However, the clash
				// test below also requires the parent ID to equal the renamed folder's parent, so
				// only siblings can match.
				List<IFolderInfo> allSubFolders = new List<IFolderInfo>();
				foreach (IFolderInfo f in subFolders)
				{
					List<IFolderInfo> sf = DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(f.ID);
					allSubFolders.AddRange(sf);
				}
				subFolders.AddRange(allSubFolders);

				foreach (IFolderInfo f in subFolders)
				{
					// Names are compared ignoring case, so 'Reports' clashes with 'reports'. The
					// renamed folder is itself in the list, so entering its current name in any
					// casing is reported as an existing folder.
					if (string.Compare(f.Name, dlg.FolderName, true) == 0 &&
						f.ParentFolderId == folderInfo.Folder.ParentFolderId)
					{
						MessageBox.Show(string.Format("Cannot rename as '{0}' because the folder '{0}' already exists.", f.Name),
										string.Format("{0} - Rename Folder", DomainManager.Instance.Domain),
										MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
				}

				// The name is changed on the shared folder object before UpdateFolder runs. If the
				// update throws, the previous name is put back.
				string previousName = folderInfo.Folder.Name;
				folderInfo.Folder.Name = dlg.FolderName;
				try
				{
					BusinessAdapter.Instance.DocumentFolder.UpdateFolder(folderInfo.Folder);
				}
				catch
				{
					folderInfo.Folder.Name = previousName;
					throw;
				}
				
				// Send the event notifications
				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.FOLDER, NotificationType.UPDATE, folderInfo.Folder));
			}
			catch (Exception ex)
			{
				// Errors from the folder lookup, from the update (after the name is restored) and
				// from the notification all end here. They are logged and shown as one failure
				// message.
				CMSLogger.Logger.Error(ex);
				MessageBox.Show("Failed to rename the folder.", DomainManager.Instance.Domain + " - Rename Folder.", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// The wait cursor set after the dialog is reset on every exit from the try block,
				// including the returns for cancel and a name clash.
				Cursor.Current = Cursors.Default;
			}
		}

		#endregion
	}
}
