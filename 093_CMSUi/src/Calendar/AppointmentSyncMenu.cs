/*
 * Adds a "Synchronise..." menu item that runs an Outlook diary sync and shows the resulting log in
 * a modal dialog. The item is enabled or disabled once, when it is built. A click sets the wait
 * cursor and runs the synchroniser. It then fills the output form with the returned messages and
 * shows it over the MDI parent window. Any exception is written to the log rather than shown, and
 * the cursor is always restored afterwards.
 */
using System;
using System.Collections.Generic;

using CMS.Business.Util;
using CMS.Ui.Images;
using CMS.Ui.Forms;
using CMS.Ui.Desktop;
using CMS.Ui.Forms.Calendar;
using CMS.Ui.Diary.Sync;


namespace CMS.Ui.Calendar
{
    public class AppointmentSyncMenu : DevExpress.Utils.Menu.DXMenuItem
    {
        public AppointmentSyncMenu()
            : base()
        {
            this.Caption = "Synchronise...";
            this.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.Synchronise];

            // The flag is read only here, so a change to the sync setting does not affect an item
            // that already exists.
            this.Enabled = DiarySyncEnabled.Instance.Enabled;
        }

        protected override void OnClick()
        {
            try
            {
                base.OnClick();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                OutlookSynchroniser synchroniser = new OutlookSynchroniser();
                List<DiarySyncLogMessage> logMessages = synchroniser.Run();

                DiarySyncOutputForm diarySyncOutputForm = new DiarySyncOutputForm();
                diarySyncOutputForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                diarySyncOutputForm.BringToFront();
                diarySyncOutputForm.Populate(logMessages);
                diarySyncOutputForm.ShowDialog(DesktopMdiParent.Instance.MdiParent);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                // This runs even when the sync or the dialog throws, so the wait cursor never
                // stays on screen.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }
}
