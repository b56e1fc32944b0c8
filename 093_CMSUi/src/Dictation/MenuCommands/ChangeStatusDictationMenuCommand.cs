/*
 * Menu command that moves each selected dictation to one fixed status, which is chosen when the
 * command is built. On click it asks for confirmation once. Then, for every selected node, it
 * skips dictations whose local MP3 file is open and closes the node's details form. Completing a
 * dictation calls CompleteDictation and removes the local working folder; any other status reloads
 * the dictation from the server and saves the new status. The result is written back into the
 * node, and a local notification is raised: DELETE for completion, UPDATE otherwise.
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
using CMS.Ui.Notification;
using CMS.Business.Notification;

namespace CMS.Ui.Dictation.MenuCommands
{
	/// <summary>
	/// ChangeStatusDictationMenuCommand
	/// </summary>
	public class ChangeStatusDictationMenuCommand : BaseMenuCommand
	{
        /// <summary>
        /// Status applied to every selected dictation on click; the constructor always replaces
        /// this Pending default.
        /// </summary>
        private DictationStatus status = DictationStatus.Pending;

        /// <summary>
		/// constructor
		/// </summary>
		/// <param name="status"></param>
		/// <param name="innerTreeView"></param>
		public ChangeStatusDictationMenuCommand(DictationStatus status, DictationTreeListView innerTreeView)
			: base(innerTreeView)
        {
            // Only In Progress and Complete get hand-written captions; any other status shows its
            // enum name, so Pending gives the caption "Pending".
            switch(status)
            {
                case DictationStatus.InProgress:
                    this.Text = "Mark as In Progress...";
                    break;
                case DictationStatus.Complete:
                    this.Text = "Mark as Complete";
                    break;
                default:
                    this.Text = status.ToString();
                    break;
            }//end of switch
            this.status = status;
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.DeleteDictation;
		}

        /// <summary>
        /// The OnClick event is raised when the menu item is clicked.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnClick(EventArgs e)
        {
			if (MessageBox.Show("Are you sure you want to mark the selected dictations as '" + this.status.ToString() + "'?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			Cursor.Current = Cursors.WaitCursor;

			foreach (DictationTreeListNode node in this.innerTreeView.SelectedNodes)
			{
				DictationInfo dictationInfo = node.Dictation;
				// An open local file blocks the change for this dictation only, and the loop moves
				// on to the next node.
				if (FileSystemLayer.IsFileOpen(MakeLocalDictationFilename(dictationInfo)))
				{
					MessageBox.Show("The Dictation " + dictationInfo.Name + " is currently open, please close the dictation before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					continue;
				}

                // The details form for this dictation is fetched and closed before its status
                // changes.
                DictationDetails ddetails = DictationDetails.GetInstance(node.Dictation);
                ddetails.Close();
              
                try
				{
					if (this.status == DictationStatus.Complete)
                    {
                    	// The node's own copy is passed by ref, so whatever the business layer
                    	// leaves in dictationInfo is what the node and the notification receive.
                    	BusinessAdapter.Instance.Dictation.CompleteDictation(ref dictationInfo, Authentication.Instance.LoggedOnUser);
                        string dpath = MakeLocalDictationDirectoryName(dictationInfo);
                        if (Directory.Exists(dpath))
                        {
                            try
                            {
                                // Removing the local folder is best effort: any exception is
                                // swallowed, and the dictation stays completed on the server.
                                Directory.Delete(dpath, true);
                            }
                            catch (Exception)
                            { }//end of try-catch
                        }//end of if
                    }
					else
					{
						// Other statuses start from a fresh server copy rather than the cached
						// node data, so only Status differs from what the server holds.
						dictationInfo = BusinessAdapter.Instance.Dictation.GetDictationByID(node.Dictation.ID);
						dictationInfo.Status = this.status;
                        BusinessAdapter.Instance.Dictation.ChangeDictationStatus(ref dictationInfo, Authentication.Instance.LoggedOnUser);
                    }//end of if
                    // Assigning through the Dictation setter redraws the row's icon and columns.
                    node.Dictation = dictationInfo;
                }
				catch (DictationException ex)
				{
					CMSLogger.Logger.Error(ex);
					MessageBox.Show("Failed to Complete the dictation " + node.Dictation.Name, DomainManager.Instance.Domain + " - Complete Dictation - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Returning here ends the whole click, so nodes after the failing one are not
					// processed.
					return;
				}

                // Completion is announced as a DELETE and any other status as an UPDATE.
                NotificationType notificationType = 
                    (status == DictationStatus.Complete ? 
                    NotificationType.DELETE : 
                    NotificationType.UPDATE);

				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                    NotificationClass.DICTATION,
                    notificationType,
					node.Dictation));
            }

            Cursor.Current = Cursors.Default;
        }
    }
}
