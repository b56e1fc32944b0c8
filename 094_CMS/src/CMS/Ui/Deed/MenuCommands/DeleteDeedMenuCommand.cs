/*
 * Menu command that deletes the deed selected in the client/case tree after a Yes/No confirmation.
 * It closes the deed's details form, then asks the deed session to delete the deed as the
 * logged-on user. On success it raises a local DELETE notification carrying the deed. Failures are
 * reported in a message box.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Deed;
using CMS.Ui.Images;
using CMS.Business.Util;
using CMS.Business.Notification;
using CMS.Ui.Notification;
using CMS.Ui.Deed.TreeNodes;
using CMS.Ui.Deed.Details;
using CMS.Ui.Util;

namespace CMS.Ui.Deed.MenuCommands
{
	public class DeleteDeedMenuCommand : DeedMenuCommand
	{
		/// <summary>
		/// Sets the menu text and icon, using the DeleteCase image index. It keeps the tree so that
		/// Execute can read the tree's selected node.
		/// </summary>
		public DeleteDeedMenuCommand(CMS.Ui.Client.TreeView.ClientCaseTreeView treeView)
		{
			this.Text = "Delete Deed...";
			this.treeView = treeView;			
			this.ImageIndex = CMSImageList.Instance.DeleteCase;
		}

		public override void Execute(object sender, EventArgs e)
		{
			try
			{								
				Cursor.Current = Cursors.WaitCursor;

                // No selection, or a node that is not a deed node, ends the command without any
                // message.
                DeedTreeNode crtn = this.treeView.SelectedNode as DeedTreeNode;
                if( crtn == null )
                    return;

                if( MessageBox.Show
                    (
                        "Are you sure you want to permanently delete the deed '" + crtn.Deed.Name + "'?'", 
                        "CMS - Delete Deed", 
                        MessageBoxButtons.YesNo, 
                        MessageBoxIcon.Question
                        ) == DialogResult.No
                    )
                {
                    return;
                }

                // GetInstance returns the cached details form for the deed, creating one if none
                // is registered. That form is closed before the deed is deleted.
                DeedDetails.GetInstance( crtn.Deed ).Close();
                // A false result stops here with an error message, so no notification is sent.
                if( !DeedMgmtSessionSingleton.Session.DeleteDeed( crtn.Deed, Authentication.Instance.LoggedOnUser ) )
                {
                    MessageBox.Show
                        (
                            "Failed to delete the deed " + crtn.Deed.Name, 
                            "CMS - Delete Deed - Error", 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error
                        );

                    return;
                }

                // notify other clients that the deed has been deleted
                LocalObjectEventArgs args = new LocalObjectEventArgs( NotificationClass.DEED, NotificationType.DELETE, crtn.Deed );
                // Reached only after a successful delete.
                EventSinkResponse.Instance.Respond( args );
            }
            catch( Exception exc )
            {
                // Any exception is logged and shown with a generic message. The finally block
                // resets the cursor on every path.
                CMSLogger.Logger.Error( exc );
                MessageBox.Show
                    ( 
                        "Failed to Delete the Deed, the reason has been logged.", 
                        "CMS - Delete Deed - Error", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Information 
                    );
            }
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}
}
