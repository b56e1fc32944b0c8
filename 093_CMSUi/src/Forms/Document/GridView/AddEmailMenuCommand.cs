/*
 * Builds an "Add Email..." menu whose entries mirror a folder tree, each opening the new-email
 * command for the chosen folder. The top command is disabled for a case without update access and
 * gets one submenu entry per given folder; each entry loads its subfolders from the folder session
 * the first time its popup opens, so deeper levels are fetched only when reached.
 */
using System;
using System.Collections.Generic;

using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Desktop;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Folder;

namespace CMS.Ui.Forms.Document.GridView
{
	public class AddEmailMenuCommand : CMSMenuCommand
	{
		IDDInfoDescriptor infoDes = null;

		public AddEmailMenuCommand(IDDInfoDescriptor infoDes, List<IFolderInfo> folders)
			: base("Add Email...")
		{
			this.ImageIndex = CMSImageList.Instance.ImportNew;
			this.infoDes = infoDes;
			this.Enabled = this.infoDes is ICaseInfoDescriptor ? this.CheckCaseUpdateAccess(this.infoDes as ICaseInfoDescriptor) : true;

			foreach( IFolderInfo folderInfo in folders )
			{
				MenuCommands.Add(new AddNewEmailToFolderMenuCommand(infoDes, folderInfo));
			}
		}

		protected class AddNewEmailToFolderMenuCommand : CMSMenuCommand
		{
			IDDInfoDescriptor infoDes = null;
			IFolderInfo folderInfo = null;
			bool        popupInitialised = false;

			public AddNewEmailToFolderMenuCommand(IDDInfoDescriptor infoDes, IFolderInfo folderInfo)
			{
				this.infoDes    = infoDes;
				this.folderInfo = folderInfo;
				this.Text       = folderInfo.Name;
				this.ImageIndex = CMSImageList.Instance.Folder;
			}

			public override void OnPopupStart()
			{
				base.OnPopupStart();

				// popupInitialised stops a second popup from adding the subfolders again.
				if( popupInitialised )
					return;

				popupInitialised = true;

				foreach( IFolderInfo child in Business.Doc.Folder.DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(folderInfo.ID) )
				{
					MenuCommands.Add(new AddEmailMenuCommand.AddNewEmailToFolderMenuCommand(infoDes, child));
				}
			}

			protected override void OnClick(EventArgs e)
			{
				// Wraps the descriptor and this folder in an InfoFolder and runs the new-email
				// command on it directly.
				new AddNewEmailMenuCommand(new InfoFolder(infoDes, folderInfo)).OnForceClick();
			}
		}
	}
}
