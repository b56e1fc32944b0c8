/*
 * Adds an Add Timesheet entry to a case menu. Execute asks the business adapter for a blank
 * timesheet and pre-fills it with the case, the logged-on user and the last hour. It edits the
 * timesheet in a generic data-driven form until the user cancels or enters an end after the start.
 * A valid entry is created through the adapter and then announced as a timesheet-created
 * notification for listeners to process. Errors are logged and the status text is reset.
 */
using System;
using System.Windows.Forms;

using CMS.Ui.Util;
using CMS.Ui.Notification;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Images;
using CMS.Ui.Status;
using CMS.Business.Util;
using CMS.Business.Notification;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Timesheet;
using CMS.Business.Domain;


namespace CMS.Ui.Case.MenuCommands
{
    /// <summary>
    /// </summary>
    public class CreateTimesheetMenuCommand : CaseMenuCommand
    {
        /// <summary>
        /// Creates a new instance of Create Timesheet menu item
        /// </summary>
        /// <param name="caseDes"></param>
        public CreateTimesheetMenuCommand(ICaseInfoDescriptor caseDes)
        {
            Text = "Add Timesheet...";
            ImageIndex = CMSImageList.Instance.Timesheet;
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
                ITimesheetInfo timesheet = BusinessAdapter.Instance.Timesheet.MakeTimesheetInstance();
                // With no instance there is nothing to edit, so the command quits; the finally
                // block still runs.
                if (timesheet == null)
                {
                    return;
                }

                timesheet.Case = CaseDescriptor;
                timesheet.User = Authentication.Instance.LoggedOnUser;
                // Times are in UTC: the end is now and the start one hour earlier, e.g. 14:00 UTC
                // gives 13:00 to 14:00.
                timesheet.EndDate = DateTimeUtil.CurrentUtcTime;
                timesheet.StartDate = timesheet.EndDate.AddHours(-1);

                DataDrivenForm form = new DataDrivenForm();
                form.FeatureName = "Timesheets";
                form.Text = string.Format("{0} - Add Timesheet", DomainManager.Instance.Domain);
                form.StartPosition = FormStartPosition.CenterParent;

                bool showform = true;
                while (showform)
                {
                    // The form can hand back a different object, so the current timesheet is
                    // re-bound to the form on every pass.
                    form.DataDrivenInfo = timesheet;

                    if (form.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }

                    timesheet = form.DataDrivenInfo as ITimesheetInfo;

                    // Equal or reversed times force another pass: a start of 14:00 with an end of
                    // 14:00 gives equal ticks, so the message is shown and the form reopens with
                    // the edited values.
                    showform = timesheet.StartDate.Ticks >= timesheet.EndDate.Ticks;
                    if (showform)
                    {
                        MessageBox.Show("This time entry cannot end before it has started. Please review the start and end time again.",
                            DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                // The timesheet is passed by ref, so the reference may come back replaced by the
                // created record, which the event below then carries.
                BusinessAdapter.Instance.Timesheet.Create(ref timesheet, Authentication.Instance.LoggedOnUser);
                
                //fire creation event to be processed by listeners
                LocalObjectEventArgs evtArgs = new LocalObjectEventArgs(NotificationClass.TIMESHEET,
                                                              NotificationType.CREATE, timesheet);

                // The broadcast happens only after a successful create; if Create throws, the
                // catch logs it and no event fires.
                EventSinkResponse.Instance.Respond(evtArgs);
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
