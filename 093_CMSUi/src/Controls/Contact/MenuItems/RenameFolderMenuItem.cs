/*
 * Renames the contact folder behind the selected tree node. Execute ignores non-folder selections,
 * shows the name dialog prefilled with the current name, and stops on cancel or an unchanged name.
 * Otherwise it writes the new name onto the node's folder and rejects it if ContainsFolder reports
 * a match. If the name is free, it saves it with UpdateFolder for the logged-on user and
 * broadcasts a CONTACTFOLDER UPDATE notification. Every failure path puts the previous name back.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Contact;
using CMS.Ui.Images;
using CMS.Ui.Controls.Contact.TreeNodes;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Business.Notification;
using CMS.Business.Domain;
using CMS.Ui.Forms;
using CMS.Business.Util;

namespace CMS.Ui.Controls.Contact.MenuItems
{
    /// <summary>
    /// Methods and values to control renaming a contact category folder.
    /// </summary>
    public class RenameFolderMenuItem : ContactCategoryMenuItem
    {
        #region Construction

        public RenameFolderMenuItem(BaseTreeView innerTreeView) : base(innerTreeView)
        {
            Text = "Rename Folder...";
            ImageIndex = CMS.Ui.Images.CMSImageList.Instance.RenameFolder;
        }

        #endregion

        #region Overrides of ToolStripItem

        public override void Execute(object sender, EventArgs e)
        {
            FolderTreeNode folderTreeNode = (innerTreeView).SelectedNode as FolderTreeNode;
            if (folderTreeNode == null)
            {
                return;
            }

            FolderNameSelectorDialog folderDialog = new FolderNameSelectorDialog();
            folderDialog.Caption = "Rename Folder (" + folderTreeNode.Folder.Name + ")";
            folderDialog.FolderName = folderTreeNode.Folder.Name;
            if (folderDialog.ShowDialog() == DialogResult.Cancel)
            {
                // No need to inform anyone, they canceled
                return;
            }
            // The comparison is exact and case-sensitive. "Archive" to "Archive" returns with no
            // call, but "archive" to "Archive" carries on to the duplicate check.
            if (folderDialog.FolderName.Equals(folderTreeNode.Folder.Name))
            {
                return;
            }

            // Saved before the try so the catch and both failure branches can restore it.
            string previousName = folderTreeNode.Folder.Name;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // This is the node's own folder object, so the new name is set on it before the
                // duplicate check; if the check or update fails the previous name is put back.
                IContactFolderInfo folder = folderTreeNode.Folder;
                folder.Name = folderDialog.FolderName;

                // See if the folder already exits
                if (BusinessAdapter.Instance.ContactFolder.ContainsFolder(ref folder))
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("A folder with this name already exists, please select another.", DomainManager.Instance.Domain + " - Create Sub Folder",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // For example, renaming "Old" to an existing "Archive" shows this message and
                    // leaves the node's folder named "Old" again.
                    folderTreeNode.Folder.Name = previousName;
                    return;
                }

                // Reached only when the name is free; the same object, now carrying the new name,
                // is passed.
                if (!BusinessAdapter.Instance.ContactFolder.UpdateFolder(ref folder, Authentication.Instance.LoggedOnUser))
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("Failed to Rename the Folder '" + folder.Name + "'.", DomainManager.Instance.Domain + " - Rename Folder",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    folderTreeNode.Folder.Name = previousName;
                    return;
                }

                // Everything went well, inform the controls
                EventSinkResponse.Instance.Respond(
                    new LocalObjectEventArgs(
                        NotificationClass.CONTACTFOLDER,
                        NotificationType.UPDATE,
                        folder));

                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // Restores the name whichever step threw, including the notification.
                folderTreeNode.Folder.Name = previousName;
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to rename the folder.", DomainManager.Instance.Domain + " - Rename Folder.",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every exit from the try, so the cursor is reset even after an early
                // return.
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion
    }
}
