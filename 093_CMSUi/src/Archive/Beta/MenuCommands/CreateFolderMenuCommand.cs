/*
 * Menu command that asks the user for a name and creates a folder under the explorer's current
 * folder, or a root folder of the info descriptor when no folder is set. Whether it is enabled is
 * decided first by the logged-on user's CREATE permission on the document model, then, once the
 * factory pushes a context state, by the folder-level security check. On success the new folder is
 * published as a FOLDER/CREATE notification rather than added to any tree here, and any exception
 * is logged and shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Security.Shared;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Ui.Images;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Business.Doc.Folder;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Ui.Doc.Folder;
using CMS.Business.Security.Shared;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class CreateFolderMenuCommand : ExplorerFolderMenuCommand
	{
        #region Constructor

        public CreateFolderMenuCommand(InfoFolder folderInfo)
            : this("Create Folder...", folderInfo)
        {

        }
        public CreateFolderMenuCommand(string text, InfoFolder folderInfo)
            : base(folderInfo)
		{	
            Text = text;
            ImageIndex = CMSImageList.Instance.CreateFolder;

            // This checks permission at the model level only. It stays the final answer for
            // commands whose context state is never set, such as the Tools "Create Root Folder..."
            // entry.
            Enabled = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new List<string> { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
		}
		
		#endregion
        #region MenuCommand

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // Enabled only when the security context for this folder is Allow; FolderDes and
                // Uri both read folderInfo.Folder, so this expects a real folder.
                Enabled = CMS.Business.Security.Shared.SecurityContextManager.Instance.IsSupported(FolderDes, Uri, Authentication.Instance.LoggedOnUser, CMS.Business.Security.Shared.SecurityContextManager.SecurityAction.CREATE, DDMdlCache.Instance.GetModel("oe.doc").ModelName) == CMS.Security.SecurityContext.Allow;
            }
        }
        #endregion

        protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

            try
            {
                #region Create Sub-Folder

                FolderNameSelectorDialog dialog = new FolderNameSelectorDialog();

                dialog.Caption = "New Folder";
                dialog.FolderName = string.Empty;
                dialog.StartPosition = FormStartPosition.CenterParent;

                // Only Cancel stops here; any other dialog result goes on with the typed name.
                if (dialog.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;

                // A null Folder means the command targets the descriptor's top level, so both the
                // sibling list and the create call switch on it.
                List<IFolderInfo> folders = (folderInfo.Folder == null) ?
                    DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(folderInfo.InfoDescriptor.ID) : //root folders
                    DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(folderInfo.Folder.ID); //sub folders

                foreach (IFolderInfo subFolder in folders)
                {
                    // The comparison ignores case: a new name "reports" is refused when "Reports"
                    // already exists.
                    if (string.Compare(subFolder.Name, dialog.FolderName, true) == 0)
                    {
                        MessageBox.Show(string.Format("The folder '{0}' already exists.", subFolder.Name), string.Format("{0} - Create Folder", DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                
                IFolderInfo newFolder = null;
                
                if (folderInfo.Folder == null)
                {
                    //root folder
                    newFolder = DocumentFolderMgmtSessionSingleton.Instance.CreateRootFolder(
                    folderInfo.InfoDescriptor.ID, dialog.FolderName, false);
                }
                else
                {
                    newFolder = DocumentFolderMgmtSessionSingleton.Instance.CreateSubFolder(folderInfo.Folder.ID, dialog.FolderName);
                }


                // A null result is treated as failure and reported without sending a notification.
                if (newFolder == null)
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(string.Format("Failed to Create the Folder '{0}'.", dialog.FolderName), string.Format("{0} - Create Folder", DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Other views learn of the new folder through this notification; nothing here
                // updates the tree directly.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.FOLDER, NotificationType.CREATE, newFolder));
               
                #endregion
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                Cursor.Current = Cursors.Default;

                MessageBox.Show(
                    ex.Message ?? "Failed to create the new Sub-Folder.",
                    DomainManager.Instance.Domain + " - Create Folder.",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Restores the cursor on every path, including the early returns.
                Cursor.Current = Cursors.Default;
            }
		}
        
	}
}
