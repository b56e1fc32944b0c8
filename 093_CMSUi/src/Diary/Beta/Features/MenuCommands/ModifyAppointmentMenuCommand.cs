/*
 * Opens the diary entry wizard on one existing appointment. The appointment is a fixed entry given
 * at construction or else the view's current selection; with neither, the click does nothing.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Diary;
using CMS.Ui.Diary.Beta.Forms;
using CMS.Ui.Diary.Wizards;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
    public class ModifyAppointmentMenuCommand : CMSMenuCommand
    {
        private static string TITLE = "Modify Appointment...";

        private AppointmentFeatureControl appointmentControl = null;
        private DiaryEntryInfo appointmentInfo = null;

        /// <summary>
        /// Same precedence as the other appointment commands: the supplied entry first, then the
        /// view's selection, else null.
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
        public ModifyAppointmentMenuCommand(AppointmentFeatureControl appointmentControl)
            : this()
        {
            this.appointmentControl = appointmentControl;
        }
        public ModifyAppointmentMenuCommand(DiaryEntryInfo appointmentInfo)
            : this()
        {
            this.appointmentInfo = appointmentInfo;
        }
        private ModifyAppointmentMenuCommand()
        {
            this.Text = TITLE;
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.ModifyDiary;
        }
        #endregion

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            DiaryEntryInfo appointment = this.Appointment;
            // Nothing is selected or supplied, so the click is ignored without any message.
            if (appointment == null)
                return;

            // The entry is handed to the wizard's constructor; no user, dates or follow-up time
            // are set here, unlike the create command.
            DiaryEntryWizard wizard = new DiaryEntryWizard(appointment);
            // ITS 33-629 - Also change StartPosition to CenterParent.
            wizard.StartPosition = FormStartPosition.CenterParent;
            wizard.ShowDialog();
        }
    }
}
