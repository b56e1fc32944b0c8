/*
 * Context-menu command that marks the selected folder as cut so that a later paste can move it.
 * The item is enabled only when create, update and delete are all allowed for the logged-on user
 * on this folder, and a special folder also needs the Administrator role. Clicking passes the
 * folder to FolderCutAndPasteManager.Cut and reports any failure in a message box.
 */
using System;
using System.Windows.Forms;

using CMS.Config;
using CMS.Security;
using CMS.Business.Domain;
using CMS.Business;
using CMS.Business.Util;
using CMS.Business.Security.Shared;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Archive.Util;
using CMS.Ui.Images;
using CMS.Ui.Util;


namespace CMS.Ui.Archive.Beta.MenuCommands
{
	public class CutFolderMenuCommand : ExplorerFolderMenuCommand
	{
		#region Constructors

		public CutFolderMenuCommand(InfoFolder folderInfo)
			: base(folderInfo)
		{
			Text = "Cut Folder...";
			ImageIndex = CMSImageList.Instance.Copy;
		}

		#endregion

		#region Public Properties

		public override ExplorerContextState ContextMenuCommandState
		{
			set
			{
				IUserInfo user = Authentication.Instance.LoggedOnUser;
				string modelName = DDMdlCache.Instance.GetModel("oe.doc").ModelName;
				// The three checks are joined with &&, so any result other than Allow disables the
				// item and skips the remaining checks.
				Enabled = (SecurityContextManager.Instance.IsSupported(FolderDes, Uri, user, SecurityContextManager.SecurityAction.CREATE, modelName) == SecurityContext.Allow) &&
						(SecurityContextManager.Instance.IsSupported(FolderDes, Uri, user, SecurityContextManager.SecurityAction.UPDATE, modelName) == SecurityContext.Allow) &&
						(SecurityContextManager.Instance.IsSupported(FolderDes, Uri, user, SecurityContextManager.SecurityAction.DELETE, modelName) == SecurityContext.Allow);

				if (value == ExplorerContextState.SpecialFolder)
				{
					// Special Folder - Only Administrator can do all the work
					Enabled = Enabled && Authentication.Instance.LoggedOnUser.HasRole("Administrator");
				}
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

				// Failures are logged and shown to the user but not rethrown, so whatever invoked
				// the menu item never sees them.
				FolderCutAndPasteManager.Instance.Cut(folderInfo.Folder);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Failed to cut the folder.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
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
