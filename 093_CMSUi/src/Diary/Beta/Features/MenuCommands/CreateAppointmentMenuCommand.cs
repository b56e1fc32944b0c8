/*
 * Opens the diary entry wizard to create an appointment, pre-filled either from an attached item
 * or from the appointment view that owns the command. The constructor used decides the source.
 * With an attachment, the wizard gets the logged-on user and a half-hour slot starting now. With a
 * view, it copies the view's user and current date range. A configured default user can then
 * replace the user chosen either way, the follow-up time is loaded, and the wizard is shown
 * modally. Any exception is logged, not shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Diary;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui.Diary.Beta.Forms;
using CMS.Ui.Diary.Forms;
using CMS.Ui.Diary.Wizards;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
    public class CreateAppointmentMenuCommand : CMSMenuCommand
    {
        private static string TITLE = "New Appointment...";

        private AppointmentFeatureControl appointmentControl = null;
        /// <summary>
        /// Set only by the attachment constructor; when non-null it takes priority over
        /// appointmentControl in OnClick.
        /// </summary>
        private IDDInfoDescriptor attachment = null;

        #region Constructors
        public CreateAppointmentMenuCommand(IDDInfoDescriptor attachment)
            : this()
        {
            this.attachment = attachment;
        }
        public CreateAppointmentMenuCommand(AppointmentFeatureControl appointmentControl)
            : this()
        {
            this.appointmentControl = appointmentControl;
        }
        /// <summary>
        /// Shared by both public constructors to set the menu caption and icon.
        /// </summary>
        private CreateAppointmentMenuCommand()
        {
            this.Text = TITLE;
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.CreateDiary;
        }
        #endregion

        protected override void OnClick(EventArgs e)
        {
            try
            {
                base.OnClick(e);

                DiaryEntryWizard wizard = new DiaryEntryWizard();
                // ITS 32-372 - Clicking the create new appointment button with a 
                // one day view set, placed the dialog off the left of the screen.
                wizard.StartPosition = FormStartPosition.CenterParent;

                // When no attachment was given, appointmentControl is used instead, so one of the
                // two must have been supplied.
                if (attachment != null)
                {
                    wizard.User = Authentication.Instance.LoggedOnUser;
                    wizard.StartDate = System.DateTime.Now;
                    // For example, a click at 09:10 gives a slot from 09:10 to 09:40.
                    wizard.EndDate = System.DateTime.Now.AddMinutes(30);
                    List<IDDInfoDescriptor> attachments = new List<IDDInfoDescriptor>(1);
                    attachments.Add(attachment);
                    wizard.Attachments = attachments;
                }
                else
                {
                    wizard.User = appointmentControl.User;
                    wizard.StartDate = appointmentControl.CurrentStartDate;
                    wizard.EndDate = appointmentControl.CurrentEndDate;
                }
                //ITS 95827 - Diary wizard user is wrong; workaround to set default user to logged on user
                int id = CMS.Config.CMSConfigurationSettings.GetConfigInt("cms.app.default.user", Authentication.Instance.LoggedOnUser.ID);
                // The setting falls back to the logged-on user's ID, so unless it is configured as
                // -1 the user chosen above is replaced by that user.
                if(id != -1)
                {
                  wizard.User = CMS.Ui.User.UserSessionProxy.Instance.GetUserByID(id);
                }
                // Create appointment fetches the follow up time as well.
                wizard.SetFollowUpTime();
                wizard.ShowDialog();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }
}
