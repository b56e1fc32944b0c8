/*
 * Deletes the contact folder behind the selected tree node. Execute does nothing unless a folder
 * node is selected, and refuses while that node has child nodes. It then asks for confirmation,
 * calls DeleteFolder for the logged-on user and broadcasts a CONTACTFOLDER DELETE notification so
 * controls can drop the node.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Contact;
using CMS.Ui.Controls.Contact.TreeNodes;
using CMS.Ui.Images;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Business.Notification;
using CMS.Business.Domain;
using CMS.Ui.Forms;
using CMS.Business.Util;

namespace CMS.Ui.Controls.Contact.MenuItems
{
    /// <summary>
    /// Methods and values to control deleting a contact category folder.
    /// </summary>
    public class DeleteFolderMenuItem : ContactCategoryMenuItem
    {
        #region Construction

        public DeleteFolderMenuItem(BaseTreeView innerTreeView) : base(innerTreeView)
        {
            Text = "Delete Folder";
            ImageIndex = CMS.Ui.Images.CMSImageList.Instance.DeleteFolder;
        }
        
        #endregion
        #region Overrides of ToolStripItem

        public override void Execute(object sender, EventArgs e)
        {
            FolderTreeNode folderTreeNode = (innerTreeView).SelectedNode as FolderTreeNode;
            if (folderTreeNode == null)
            {
                // Category nodes and an empty selection are ignored without a message.
                return;
            }

            // Must check for children to prevent from delete
            if (folderTreeNode.Nodes.Count != 0)
            {
                // The rule uses the tree node's own child count: a node showing 2 children is
                // refused, and one with 0 goes on.
                MessageBox.Show("A folder cannot be deleted while Sub-folders or Contacts still exist.", DomainManager.Instance.Domain + " - Contact - Delete",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The checks and this prompt come before the wait cursor is set, so declining leaves
            // the cursor as it was.
            if (MessageBox.Show("Are you sure you want to permanently Delete the folder '" + folderTreeNode.Folder.Name + "'?",
                    "Contact - Delete Folder", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                IContactFolderInfo folder = folderTreeNode.Folder;
                // A false result shows an error and skips the notification. The name shown is read
                // from the folder variable after the call.
                if(!BusinessAdapter.Instance.ContactFolder.DeleteFolder(ref folder, Authentication.Instance.LoggedOnUser))
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("Failed to Delete the Folder '" + folder.Name + "'.", DomainManager.Instance.Domain + " - Contact - Delete Folder",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Everything went well, inform the controls
                EventSinkResponse.Instance.Respond(
                    new LocalObjectEventArgs(
                        NotificationClass.CONTACTFOLDER,
                        NotificationType.DELETE,
                        folder));

                // Reached only after the notification has been sent.
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to delete the folder.", DomainManager.Instance.Domain + " - Contact - Delete Folder.",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every exit from the try, so the cursor is reset even after an exception.
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion
    }
}
