/*
 * Menu command that plays each selected dictation. For every node it reuses the local MP3 at
 * MakeLocalDictationFilename when it exists, and otherwise downloads it from the server path that
 * the business layer returns. It then records a Played history entry for the logged-on user, opens
 * the file and runs template auto-population. Exceptions are logged without a message, and the
 * cursor is reset in finally.
 */
using System;
using CMS.Ui.Dictation.TreeListView;
using CMS.Ui.Util;
using CMS.Business.Dictation;
using System.IO;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Ui.Forms.Doc;
using System.Windows.Forms;
using CMS.Ui.Images;

namespace CMS.Ui.Dictation.MenuCommands
{
	/// <summary>
	/// HearDictationMenuCommand
	/// </summary>
	public class HearDictationMenuCommand : BaseMenuCommand
	{
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="innerTreeView"></param>
		public HearDictationMenuCommand(DictationTreeListView innerTreeView)
			: base(innerTreeView)
        {
            this.Text = "Play...";
			this.ImageIndex = CMSImageList.Instance.Dictation;
		}

        /// <summary>
        /// The OnClick event is raised when the menu item is clicked.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnClick(EventArgs e)
        {
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				foreach (DictationTreeListNode node in this.innerTreeView.SelectedNodes)
				{
					Cursor.Current = Cursors.WaitCursor;

					// Download the file
					string outputFilename = MakeLocalDictationFilename(node.Dictation);
					// A file that is already cached is played again without downloading it.
					if (!System.IO.File.Exists(outputFilename)) // this makes sense if you can repeatedly play
					{
						string remotePath = BusinessAdapter.Instance.Dictation.GetDictationMp3Document(node.Dictation);
						// With no server path there is nothing to fetch; the method returns and
						// the remaining selected nodes are not played.
						if (remotePath == null)
						{
							return;
						}

                        FileTransferClient ftClient = new FileTransferClient(false);
						ftClient.Download(outputFilename, remotePath, null);
					}

					// Checked again after the download, so a failed transfer shows a message
					// instead of opening a missing file; this also ends the loop.
					if (!System.IO.File.Exists(outputFilename))
					{
						MessageBox.Show("It was not possible to download the file at this time. Please contact a member of technical support.", DomainManager.Instance.Domain + " - Download", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}

					// Log the played operation
					DictationHistoryInfo dictationHistory = new DictationHistoryInfo(OperationType.Played, DateTime.Now);
					dictationHistory.Message = "Played dictation";
					dictationHistory.DictationID = node.Dictation.ID;
					dictationHistory.User = Authentication.Instance.LoggedOnUser;

					// History is saved before the file is opened, so the play is recorded even if
					// opening throws afterwards.
					BusinessAdapter.Instance.DictationHistory.SaveDictationHistory(dictationHistory);

					// Open the file
					DocumentOpenHelper.OpenDocument(outputFilename);

					DictationAutoCompleteHelper.AutoPopulateDictationTemplate(node.Dictation);
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
    }
}
