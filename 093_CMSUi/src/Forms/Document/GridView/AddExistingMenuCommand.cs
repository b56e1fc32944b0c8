/*
 * Builds an "Add Existing..." menu over a folder tree, whose entries open the import-existing
 * command for the chosen folder. The top command is enabled unless the descriptor is a case that
 * fails CheckCaseUpdateAccess, and holds one entry per given folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.Doc.Folder;
using CMS.Business.Util;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms.Document.GridView
{
	public class AddExistingMenuCommand : CMSMenuCommand
	{
		IDDInfoDescriptor infoDes = null;

		public AddExistingMenuCommand(IDDInfoDescriptor infoDes, List<IFolderInfo> folders)
			: base("Add Existing...")
		{
			this.ImageIndex = CMSImageList.Instance.ImportNew;
			this.infoDes = infoDes;

			this.Enabled = this.infoDes is ICaseInfoDescriptor ? this.CheckCaseUpdateAccess(this.infoDes as ICaseInfoDescriptor) : true;

			foreach( IFolderInfo folderInfo in folders )
			{
				MenuCommands.Add(new AddExistingToFolderMenuCommand(infoDes, folderInfo));
			}
		}

		protected class AddExistingToFolderMenuCommand : CMSMenuCommand
		{
			IDDInfoDescriptor infoDes = null;
			IFolderInfo folderInfo = null;
			bool        popupInitialised = false;

			public AddExistingToFolderMenuCommand(IDDInfoDescriptor infoDes, IFolderInfo folderInfo)
			{
				this.infoDes    = infoDes;
				this.folderInfo = folderInfo;
				this.Text       = folderInfo.Name;
				this.ImageIndex = CMSImageList.Instance.Folder;
			}

			/// <summary>
			/// Subfolders are fetched from the folder session only when this entry's popup first
			/// opens, so each level loads lazily.
			/// </summary>
			public override void OnPopupStart()
			{
				base.OnPopupStart();

				// Without this flag every reopen would append the subfolders again.
				if( popupInitialised )
					return;

				popupInitialised = true;

				foreach( IFolderInfo child in Business.Doc.Folder.DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(folderInfo.ID) )
				{
					MenuCommands.Add(new AddExistingToFolderMenuCommand(infoDes, child));
				}
			}

			protected override void OnClick(EventArgs e)
			{
				// The import runs through ImportExistingMenuCommand with an InfoFolder built from
				// the descriptor and this folder.
				new ImportExistingMenuCommand(new InfoFolder(infoDes, folderInfo)).OnForceClick();
			}
		}
	}
}
