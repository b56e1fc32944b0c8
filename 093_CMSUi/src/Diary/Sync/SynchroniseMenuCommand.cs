/*
 * Implements a menu command that runs one Outlook diary synchronisation when clicked. It then
 * shows the returned log messages in a modal output dialog. Any exception is logged and reported
 * in an error message box, and the wait cursor is always restored afterwards.
 */
using System;
using System.Collections.Generic;
using CMS.Ui.MenuCommands;
using CMS.Ui.Images;
using CMS.Ui.Diary;
using CMS.Ui.Forms;
using CMS.Ui.Desktop;
using CMS.Ui.OutlookApi;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Business.Domain;

namespace CMS.Ui.Diary.Sync
{
  public class SynchroniseMenuCommand : CMSMenuCommand
  {
    static string TITLE = "Synchronise...";

    private bool _syncTasks = false;
    private bool _syncAppointments = false;
    private bool _syncContacts = false;

    public SynchroniseMenuCommand(bool syncTasks, bool syncAppointments, bool syncContacts)
    {
      this.Text = TITLE;
      this.ImageIndex = CMSImageList.Instance.Synchronise;
      this._syncAppointments = syncAppointments;
      this._syncTasks = syncTasks;
      this._syncContacts = syncContacts;
      // The enabled state is read once, when the command is constructed.
      this.Enabled = DiarySyncEnabled.Instance.Enabled;
    }

    protected override void OnClick(EventArgs e)
    {
      base.OnClick(e);

      try
      {
        Cursor.Current = Cursors.WaitCursor;

				OutlookSynchroniser outlookSynchroniser = new OutlookSynchroniser();
				// The sync runs synchronously on the calling thread and returns the log messages
				// that the dialog displays.
				List<DiarySyncLogMessage> diarySyncLog = outlookSynchroniser.Run();

        DiarySyncOutputForm diarySyncOutput = new DiarySyncOutputForm();
        diarySyncOutput.StartPosition = FormStartPosition.CenterScreen;
        diarySyncOutput.BringToFront();

        diarySyncOutput.Populate(diarySyncLog);

        // Shown modally, with the desktop MDI parent as its owner.
        diarySyncOutput.ShowDialog(DesktopMdiParent.Instance.MdiParent);

      }
      catch(Exception exc)
      {
        String message = "Failed to synchronise diary.";
        CMSLogger.Logger.Error(message, exc);
        // The message box caption is the current domain name.
        DialogResult r = MessageBox.Show(message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        // Placed in finally so the default cursor comes back whether the sync succeeds or throws.
        Cursor.Current = Cursors.Default;
      }
    }
  }
}
