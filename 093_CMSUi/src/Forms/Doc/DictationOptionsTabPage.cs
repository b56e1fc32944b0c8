/*
 * Builds an administrator options tab of four dictation text settings and, for users in the
 * Administrator role, a button that purges completed dictations older than a chosen date. The
 * purge runs in two stages, each queued on the thread pool while a modal progress window holds the
 * UI thread. AsyncGetDications fills the shared toDelete field, and then, after the user confirms,
 * AsycnDeleteDictations deletes the items one by one. The UI handler reads toDelete only after
 * each progress dialog returns.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Threading;

using CMS.Business.Security;
using CMS.Business.Dictation;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Notification;
using CMS.Business.Domain;
using CMS.Business.DataDriven;


using CMS.Ui.User;
using CMS.Ui.Notification;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Util;
using CMS.Ui.Archive.Version;
using CMS.Ui.Util;
using CMS.Ui.Doc;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Options.Tab;
using CMS.Ui.Options;
using CMS.Ui.Forms;
using DevExpress.XtraBars;
using CMS.Ui.Dictation;
using CMS.Ui.DataDriven;

namespace CMS.Ui.Forms.Doc
{
	public class DictationOptionsTabPage : ACheckBoxOptionsTabPage
	{
		public override bool Initialise()
		{
			RegisterForDirtyNotifications(
				RegisterTextBox("cms.dictation.source", "Locations (separated by ';')", string.Empty));

			RegisterForDirtyNotifications(
				RegisterTextBox("cms.dictation.recipient", "Default Transcriptionist", string.Empty));

			RegisterForDirtyNotifications(
				RegisterTextBox("cms.dictation.priority", "Default Priority", "medium"));

			// The label uses the domain's singular case name, giving "Case Folder" when
			// CaseSingular is "Case", and the default folder is "Documents".
			RegisterForDirtyNotifications(RegisterTextBox("cms.dictation.directory", string.Format("{0} Folder",
				DomainManager.Instance.CaseSingular), "Documents"));


			// The four text settings are registered regardless of role; only the purge button
			// depends on the Administrator role.
			if (Authentication.Instance.LoggedOnUser.HasRole("Administrator"))
			{
				base.RegisterButton(string.Empty, "Delete Completed Dictations", new EventHandler(DeleteCompletedDictations));
			}
			
			return true;
		}

		public override string GetTabName()
		{
			return "Dictation";
		}

		public override string GetTabTooltip()
		{
			return "This Tab contains Dictation options";
		}

		public override string GetTabDescription()
		{
			return "This Tab contains Dictation options";
		}

		public override OptionsTabType GetOptionsTabType()
		{
			return OptionsTabType.Admin;
		}

		private void DeleteCompletedDictations(object sender, EventArgs e)
		{
			// Reset before each run so that a failed fetch, which leaves the field untouched,
			// reads as an empty result instead of the previous run's list.
			toDelete = new ArrayList();
			DictationCutOffDateForm dtCutOffDate = new DictationCutOffDateForm();
			// Pre-fills the cutoff with a date one month before now; the user can change it, and
			// anything but OK ends the whole action.
			dtCutOffDate.CutoffDate = DateTime.Now.AddMonths(-1);
			dtCutOffDate.StartPosition = FormStartPosition.CenterParent;
			if (dtCutOffDate.ShowDialog() != DialogResult.OK)
			{
				//bail
				return;
			}

			DateTime cutoff = dtCutOffDate.CutoffDate;

			
			Cursor.Current = Cursors.WaitCursor;
			ProgressWindow progress = new ProgressWindow();
			progress.Text = "Retrieving completed dictations...";
			// The worker unpacks this array by position, progress window first and cutoff second,
			// so the order here must match AsyncGetDications.
			object[] threadState = { progress, cutoff };
			ThreadPool.QueueUserWorkItem(AsyncGetDications, threadState);
			// ShowDialog blocks this handler until the progress window closes, so toDelete is read
			// below only after the fetch has ended.
			progress.ShowDialog();
			

			if (toDelete.Count == 0)
			{
				MessageBox.Show(string.Format("There are no Completed dictations older than {0}", cutoff.ToShortDateString()),
					DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				if (MessageBox.Show(string.Format("There are {0} Completed dictations older than {1}. Do you wish to continue and permanently delete them?",
					toDelete.Count, cutoff.ToShortDateString()),
					DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					Cursor.Current = Cursors.WaitCursor;
					progress = new ProgressWindow();
					progress.Text = "Deleting Completed Dictations...";
					// The fetched list itself is handed to the delete worker, which walks it in
					// order.
					threadState = new object[2] { progress, toDelete };
					ThreadPool.QueueUserWorkItem(AsycnDeleteDictations, threadState);
					progress.ShowDialog();

					MessageBox.Show(string.Format("Deleted {0} Dictations", toDelete.Count),
					DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}

		}

		/// <summary>
		/// Sets the progress range to the item count and advances it by one per deletion, checking
		/// IsAborting before each item so an abort stops before the next delete. Each deletion
		/// raises a local DELETE notification for that dictation. An exception is logged and ends
		/// the loop, and End runs in finally either way.
		/// </summary>
		private void AsycnDeleteDictations(object threadState)
		{
			Cursor.Current = Cursors.WaitCursor;
			object[] tmp = threadState as object[];
			IProgressCallback progress = tmp[0] as IProgressCallback;
			ArrayList toDelete = tmp[1] as ArrayList;

			progress.Begin(0, toDelete.Count);
			try
			{
				for (int i = 0; i < toDelete.Count; i++)
				{
					if (progress.IsAborting)
					{
						break;
					}

					DictationInfo info = toDelete[i] as DictationInfo;

					BusinessAdapter.Instance.Dictation.DeleteDictation(ref info,
						Authentication.Instance.LoggedOnUser);

					EventSinkResponse.Instance.Respond(
						new LocalObjectEventArgs(NotificationClass.DICTATION, NotificationType.DELETE, info));

					progress.Increment(1);
				}
			}
			catch (Exception err)
			{
				CMSLogger.Logger.Error(err);
			}
			finally
			{
				progress.End();
				Cursor.Current = Cursors.Default;
			}
		}

		private void AsyncGetDications(object threadState)
		{
			Cursor.Current = Cursors.WaitCursor;
			object[] tmp = threadState as object[];
			IProgressCallback progress = tmp[0] as IProgressCallback;
			DateTime cutoff = (DateTime)tmp[1];

			progress.Begin(0, 1);
			try
			{
				// GetAllAndRelease turns the returned iterator into the ArrayList assigned to the
				// shared field; on an exception the field keeps the empty list set by the handler.
				toDelete = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.Dictation.GetAllCompletedDictationsOlderThan(cutoff));
			}
			catch (Exception err)
			{
				CMSLogger.Logger.Error(err);
			}
			finally
			{
				progress.End();
				Cursor.Current = Cursors.Default;
			}
		}

		private ArrayList toDelete = new ArrayList();
	}
}
