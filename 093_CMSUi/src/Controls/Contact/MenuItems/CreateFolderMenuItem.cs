/*
 * Creates a contact folder under the node selected in the tree after asking for its name. Execute
 * shows the name dialog and derives category and parent from the selection. A category node gives
 * a root-level folder and a folder node gives a sub-folder of it. A name that ContainsFolder
 * reports as taken is rejected; otherwise CreateFolder is called for the logged-on user and a
 * CONTACTFOLDER CREATE notification is broadcast. The finally block resets the wait cursor on
 * every exit.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Contact;
using CMS.Ui.Controls.Contact.TreeNodes;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Business.Notification;
using CMS.Ui.Forms;
using CMS.Business.Domain;
using CMS.Business.Util;

namespace CMS.Ui.Controls.Contact.MenuItems
{
    /// <summary>
    /// Methods and values to control creating a contact category folder.
    /// </summary>
    public class CreateFolderMenuItem : ContactCategoryMenuItem
    {
        #region Construction

        public CreateFolderMenuItem(BaseTreeView innerTreeView) : base(innerTreeView)
        {
            Text = "Create Folder...";
            ImageIndex = CMS.Ui.Images.CMSImageList.Instance.CreateFolder;
        }
        
        #endregion

        #region Overrides of ToolStripItem

        public override void Execute(object sender, EventArgs e)
        {
            // The dialog starts with an empty name; cancelling it ends the command with no
            // business call and no message.
            FolderNameSelectorDialog folderDialog = new FolderNameSelectorDialog();
            folderDialog.Caption = "New Sub-Folder";
            folderDialog.FolderName = "";
            if (folderDialog.ShowDialog() == DialogResult.Cancel)
            {
                // No need to inform anyone, they canceled
            }
            else
            {
                try
                {
                    // The wait cursor is set only after the dialog closes, so it never shows while
                    // the user is typing.
                    Cursor.Current = Cursors.WaitCursor;

                    // A fresh folder object; only CategoryID, ParentFolderID and Name are set
                    // before it goes to the business layer.
                    IContactFolderInfo folder = new ContactFolderInfo();

                    // Base it on the current category or folder the user has selected
                    if((innerTreeView).SelectedNode as FolderTreeNode == null)
                    {
                        var categoryTreeNode = (innerTreeView).SelectedNode as CategoryTreeNode;
                        if(categoryTreeNode == null)
                        {
                            // Any other node type, or no selection at all, ends quietly; finally
                            // still restores the cursor.
                            return;
                        }
                        folder.CategoryID = categoryTreeNode.ContactCategory.ID;   // Inherit the category of the selected folder
                        // A category node gives a top-level folder of that category. For example,
                        // category 4 yields CategoryID 4 with the ROOT_PARENT_ID parent.
                        folder.ParentFolderID = ContactFolderInfo.ROOT_PARENT_ID;  // Parent is root
                    }
                    else
                    {
                        var folderTreeNode = (innerTreeView).SelectedNode as FolderTreeNode;
                        folder.CategoryID = folderTreeNode.Folder.CategoryID;   // Inherit the category of the selected folder
                        // For example, selecting folder 12 of category 4 yields CategoryID 4 and
                        // ParentFolderID 12.
                        folder.ParentFolderID = folderTreeNode.Folder.ID;       // Parent is the selected node above the inserted node
                    }
                    
                    // Common name
                    folder.Name = folderDialog.FolderName;

                    // See if the folder already exits
                    if (BusinessAdapter.Instance.ContactFolder.ContainsFolder(ref folder))
                    {
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show("A folder with this name already exists, please select another.", DomainManager.Instance.Domain + " - Contact - Create Sub Folder",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Returning here skips the create call, so nothing is stored and nothing
                        // is broadcast.
                        return;
                    }

                    // CreateFolder gets the object by reference along with the logged-on user. A
                    // false result counts as failure and sends no notification.
                    if (!BusinessAdapter.Instance.ContactFolder.CreateFolder(ref folder, Authentication.Instance.LoggedOnUser))
                    {
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show("Failed to Create the Folder '" + folder.Name + "'.", DomainManager.Instance.Domain + " - Contact Viewer - Create Sub Folder",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Everything went well, inform the controls
                    EventSinkResponse.Instance.Respond(
                        new LocalObjectEventArgs(
                            NotificationClass.CONTACTFOLDER,
                            NotificationType.CREATE,
                            folder));
                    
                    Cursor.Current = Cursors.Default;
                }
                catch (Exception ex)
                {
                    // Exceptions from the lookup, the create or the notification all end here;
                    // this caption has no domain prefix.
                    CMSLogger.Logger.Error(ex);
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("Failed to create the new Sub-Folder.", "Contact Viewer - Create Sub Folder.",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Runs on every exit, including the quiet return for an unsupported selection.
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        #endregion
    }
}
