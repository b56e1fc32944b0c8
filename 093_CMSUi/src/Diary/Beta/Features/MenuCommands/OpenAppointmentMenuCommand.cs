/*
 * Shows a single appointment in a modal AppointmentForm centred on its parent. The appointment is
 * the one given at construction or else the view's selected one, and nothing happens when there is
 * none.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Diary;
using CMS.Business.Doc;
using CMS.Ui.Diary.Beta.Forms;
using CMS.Ui.Diary.Forms;
using CMS.Ui.Diary.Wizards;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
    public class OpenAppointmentMenuCommand : CMSMenuCommand
    {
        private static string TITLE = "Open Appointment...";

        private AppointmentFeatureControl appointmentControl = null;
        private DiaryEntryInfo appointmentInfo = null;

        /// <summary>
        /// Reads the view's selection at each call, so the command can be built once and still act
        /// on whatever is selected when clicked.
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
        public OpenAppointmentMenuCommand(AppointmentFeatureControl appointmentControl)
            : this()
        {
            this.appointmentControl = appointmentControl;
        }
        public OpenAppointmentMenuCommand(DiaryEntryInfo appointmentInfo)
            : this()
        {
            this.appointmentInfo = appointmentInfo;
        }
        private OpenAppointmentMenuCommand()
        {
            this.Text = TITLE;
            // Uses the general diary icon rather than a create, modify or delete one.
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.Diary;
        }
        #endregion

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            DiaryEntryInfo appointment = this.Appointment;
            if (appointment == null)
                return;

            AppointmentForm form = new AppointmentForm();
            // The appointment is assigned before ShowDialog so the form already has it when it is
            // displayed.
            form.Appointment = appointment;
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowDialog();
        }
    }
}
