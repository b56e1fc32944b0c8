/*
 * Adds an Add Task entry to a case menu that opens the reminder wizard for a new task on that
 * case. Execute builds a reminder record named after the case, dated at the start of today, owned
 * by the logged-on user, marked unhandled and attached to the case. It then shows the wizard
 * modally. Errors are logged and the status text is reset to Ready.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Ui.Images;
using CMS.Ui.Reminder.Wizards;
using CMS.Business.Reminder;
using CMS.Ui.Util;
using CMS.Business.Util;
using CMS.Ui.Status;
using CMS.Business.DataDriven;
using CMS.Business.User;

namespace CMS.Ui.Case.MenuCommands
{
    /// <summary>
    /// </summary>
    public class CreateReminderMenuCommand : CaseMenuCommand
    {
        /// <summary>
        /// </summary>
        /// <param name="caseDes"></param>
        public CreateReminderMenuCommand(ICaseInfoDescriptor caseDes)
        {
            Text = "Add Task...";
            ImageIndex = CMSImageList.Instance.Task;
            CaseDescriptor = caseDes;
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                CMSStatus.Instance.Text = "Adding Task.";

                // INVALID_ID marks the record as not yet stored. The date is the start of today
                // converted to local time, e.g. run at 15:20 it becomes 00:00 of the same day.
                ReminderInfo ri = new ReminderInfo(InfoBase.INVALID_ID, CaseDescriptor.Name,
                    DateTimeUtil.AsLocalDt(DateTimeUtil.StartOfDay(DateTime.Now)), string.Empty,
                    Authentication.Instance.LoggedOnUser, null, ReminderStatus.Unhandled, CaseDescriptor);

                ReminderWizard rw = new ReminderWizard(ReminderWizard.ReminderWizardType.New);
                rw.StartPosition = FormStartPosition.CenterParent;
                rw.Reminder = ri;
                // Recipients start as an empty list rather than null.
                rw.ToUsers = new List<IUserInfo>();
                rw.ShowDialog();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.WaitCursor;
                CMSStatus.Instance.Text = "Ready.";
            }
        }
    }
}
