/*
 * Menu command that deletes every selected dictation after one confirmation. It is enabled only
 * for users holding the DELETE permission on Dictation. For each node it skips dictations whose
 * local MP3 file is open and closes the details form. It then asks the business layer to delete
 * the dictation, removes the local working folder and raises a DELETE notification carrying the
 * node's dictation. A DictationException stops processing of the remaining nodes.
 */
using System;
using CMS.Business.Dictation;
using CMS.Ui.Dictation.TreeListView;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Ui.Dictation.Details;
using CMS.Business.Doc;
using CMS.Business.Util;
using System.IO;
using CMS.Ui.Util;
using CMS.Business.Notification;
using CMS.Ui.Notification;

namespace CMS.Ui.Dictation.MenuCommands
{
	/// <summary>
	/// DeleteDictationMenuCommand
	/// </summary>
	public class DeleteDictationMenuCommand : BaseMenuCommand
	{
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="innerTreeView"></param>
		public DeleteDictationMenuCommand(DictationTreeListView innerTreeView)
			: base(innerTreeView)
        {
            this.Text = "Delete...";
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.DeleteDictation;
            this.Enabled = CMS.Business.Security.Shared.RoleController.Instance.HasPermission("Dictation", new string[] { "DELETE" }, Authentication.Instance.LoggedOnUser.ID);
        }

        /// <summary>
        /// The OnClick event is raised when the menu item is clicked.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnClick(EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to Delete the selected dictation(s)?", DomainManager.Instance.Domain + " - Delete Dictation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			Cursor.Current = Cursors.WaitCursor;

			foreach (DictationTreeListNode node in this.innerTreeView.SelectedNodes)
			{
				DictationInfo dictationInfo = node.Dictation;
				// An open local file skips only this dictation; the others are still deleted.
				if (FileSystemLayer.IsFileOpen(MakeLocalDictationFilename(dictationInfo)))
				{
					MessageBox.Show("The Dictation " + dictationInfo.Name + " is currently open, please close the dictation before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					continue;
				}

				DictationDetails details = DictationDetails.GetInstance(node.Dictation);
				details.Close();

				try
				{
                    // The dictation is passed by ref; the value left in dictationInfo is stored on
                    // the node and used for both the folder path and the notification.
                    BusinessAdapter.Instance.Dictation.DeleteDictation(ref dictationInfo, Authentication.Instance.LoggedOnUser);
                    node.Dictation = dictationInfo;

                    string dpath = MakeLocalDictationDirectoryName(dictationInfo);
                    if (Directory.Exists(dpath))
                    {
                        try
                        {
                            // Removing the local folder is best effort: any exception is swallowed
                            // once the server delete has succeeded.
                            Directory.Delete(dpath, true);
                        }
                        catch (Exception) { }//end of try-catch
                    }

                }
                catch (DictationException ex)
				{
					CMSLogger.Logger.Error(ex);
					MessageBox.Show("Failed to Delete the dictation " + node.Dictation.Name, DomainManager.Instance.Domain + " - Delete Dictation - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Returning ends the loop, so dictations after the failing one are untouched
					// and no notification is sent for the failing one.
					return;
				}

				// Sent only after a successful delete, carrying the node's updated dictation.
				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                    NotificationClass.DICTATION,
					NotificationType.DELETE,
					node.Dictation));
			}

			Cursor.Current = Cursors.Default;
        }
    }
}
