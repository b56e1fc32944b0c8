/*
 * Deletes a diary appointment after asking the user, then raises delete notifications so views can
 * refresh. The appointment is a fixed entry passed in or, failing that, the owning view's
 * selection. If other users share the entry, the user chooses between deleting it for all
 * recipients, deleting only this entry, or cancelling; otherwise a plain yes/no confirmation is
 * asked. Failures during deletion are logged and reported in a message box.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Diary;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Ui.Diary.Beta.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using System.Collections;
using System.Collections.Generic;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
    public class DeleteAppointmentMenuCommand : CMSMenuCommand
    {
        private static string TITLE = "Delete Appointment";

        private AppointmentFeatureControl appointmentControl = null;
        private DiaryEntryInfo appointmentInfo = null;

        /// <summary>
        /// An explicitly supplied entry wins; otherwise the view's current selection is read at the
        /// time of each call, and the result is null when neither exists.
        /// </summary>
        public DiaryEntryInfo Appointment
        {
            get
            {
                return (appointmentInfo != null)
                    ? appointmentInfo
                    : (appointmentControl != null)
                        ? appointmentControl.SelectedAppointment
                        : null;
            }
        }

        #region Constructors
        public DeleteAppointmentMenuCommand(AppointmentFeatureControl appointmentControl)
            : this()
        {
            this.appointmentControl = appointmentControl;
        }
        public DeleteAppointmentMenuCommand(DiaryEntryInfo appointmentInfo)
            : this()
        {
            this.appointmentInfo = appointmentInfo;
        }
        private DeleteAppointmentMenuCommand()
        {
            this.Text = TITLE;
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.DeleteDiary;
        }
        #endregion

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // Read once so the prompt, the delete and the notification all act on the same entry
            // even if the view's selection changes meanwhile.
            DiaryEntryInfo appointment = this.Appointment;
            if (appointment == null)
                return;

            // Reused after the prompt to mean delete for all recipients; it ends up true only when
            // other users exist and the user answered Yes.
            bool userConfirmation = BusinessAdapter.Instance.DiaryEntry.HasOtherUsers(appointment);
            if (userConfirmation)
            {
                DialogResult result = MessageBox.Show(
                    "Would you like to delete this appointment for all recipients?",
                    DomainManager.Instance.Domain,
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);

                if (result == DialogResult.Cancel)
                    return;

                // No leaves it false, so Delete is called with false and only the selected entry
                // is notified.
                userConfirmation = (result == DialogResult.Yes);
            }
            else
            {
                DialogResult result = MessageBox.Show(
                    "Are you sure you want to delete the selected appointment?",
                    DomainManager.Instance.Domain,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                if (result == DialogResult.No)
                    return;
            }

            try
            {
                // The linked entries are looked up before Delete is called, so the later
                // notifications use data read beforehand.
                int entryID = BusinessAdapter.Instance.DiaryEntry.GetDiaryEntryLinkID(appointment.ID);
                List<int> appIDs = BusinessAdapter.Instance.DiaryEntry.GetAppointmentIDs(entryID);
                Hashtable appointments = BusinessAdapter.Instance.DiaryEntry.GetDiaryEntries(appIDs.ToArray());

                BusinessAdapter.Instance.DiaryEntry.Delete(appointment, userConfirmation, Authentication.Instance.LoggedOnUser);

                if (userConfirmation)
                {
                    // One notification per linked entry; null values in the table are skipped.
                    foreach (DiaryEntryInfo app in appointments.Values)
                    {
                        if (app == null)
                            continue;

                        // Notify Multi-Delete
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                            NotificationClass.DIARY, NotificationType.DELETE, app));
                    }
                }
                else
                {
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                        NotificationClass.DIARY, NotificationType.DELETE, appointment));
                }

                // nb. The update in the view will be done by the EventSinkRegister, which must be set for every view.
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // The exception detail goes only to the log; the user sees a generic retry
                // message.
                MessageBox.Show(
                    string.Format(
                        "The Appointment could not be Deleted at this time. " +
                        "Please try again and if the problem persists contact a member of technical support."),
                        DomainManager.Instance.Domain,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }
    }
}
