/*
 * Context-menu command that places the selected folder with the shared folder cut-and-paste
 * manager as a copy, ready for a later paste. It is enabled only when the security check allows
 * document creation on this folder. Clicking passes the folder to FolderCutAndPasteManager.Copy
 * and reports any failure in a message box.
 */
using System;
using System.Windows.Forms;

using CMS.Business;
using CMS.Config;
using CMS.Security;
using CMS.Business.Domain;
using CMS.Business.DataDriven;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Ui.Archive.Util;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Images;
using CMS.Ui.Util;


namespace CMS.Ui.Archive.Beta.MenuCommands
{
	public class CopyFolderMenuCommand : ExplorerFolderMenuCommand
	{
		#region Constructors

		public CopyFolderMenuCommand(InfoFolder folderInfo)
			: base(folderInfo)
		{
			Text = "Copy Folder...";
			ImageIndex = CMSImageList.Instance.Copy;
		}

		#endregion

		#region Public Properties

		public override ExplorerContextState ContextMenuCommandState
		{
			set
			{
				// The incoming context state is ignored here; only the CREATE right on the
				// document model at this folder decides whether the item is enabled.
				this.Enabled = (SecurityContextManager.Instance.IsSupported(FolderDes, Uri, Authentication.Instance.LoggedOnUser, SecurityContextManager.SecurityAction.CREATE, DDMdlCache.Instance.GetModel("oe.doc").ModelName) == SecurityContext.Allow);
			}
		}

		#endregion

		#region Overrides

		protected override void OnClick(EventArgs args)
		{
			base.OnClick(args);

			try
			{
				Cursor.Current = Cursors.Default;

				FolderCutAndPasteManager.Instance.Copy(folderInfo.Folder);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Failed to copy the folder.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		#endregion
	}
}
