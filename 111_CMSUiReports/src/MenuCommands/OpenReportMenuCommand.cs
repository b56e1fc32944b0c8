/*
 * Opens an existing report for editing from a menu command. A multi-report goes to
 * MultiReportBuilderForm centered on its parent; any other report goes to ReportBuilderForm
 * centered on the screen. After OK, the edited report is saved through the reports session and an
 * update notification is sent with no object attached, while cancelling ends without saving.
 * Authorization failures show the no-access box, and other exceptions are logged and shown in a
 * message box.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Exceptions;
using CMS.Business.Reports;
using CMS.Business.Util;
using CMS.Security.Ui.Forms;
using CMS.Ui.Forms;
using CMS.Business.Localisation;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Reports.Forms;
using Business = CMS.Business;

namespace CMS.Ui.Reports.MenuCommands
{
    public class OpenReportMenuCommand : CMSMenuCommand
    {
        /// <summary>
        /// Fixed at construction; this same instance is handed to the builder form.
        /// </summary>
        readonly IReportInfo reportInfo = null;
        public OpenReportMenuCommand(IReportInfo reportInfo)
        {
            Text = Local.Instance.GetText(1100001);
            this.reportInfo = reportInfo;            
        }        

        protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
            try
            {
                IReportInfo report = null;
                // The runtime type picks the form, so a multi-report is never opened in
                // ReportBuilderForm.
                if (reportInfo is IMultiReportInfo)
                {
                    MultiReportBuilderForm form = new MultiReportBuilderForm();
                    form.Report = reportInfo as IMultiReportInfo;
                    form.StartPosition = FormStartPosition.CenterParent;
                    if (form.ShowDialog() == DialogResult.Cancel)
                        return;

                    report = form.Report;
                }
                else
                {
                    ReportBuilderForm form = new ReportBuilderForm();
                    form.Report = reportInfo;
                    form.StartPosition = FormStartPosition.CenterScreen;
                    if (form.ShowDialog() == DialogResult.Cancel)
                        return;
                    report = form.Report;
                }

                // Save takes the report by reference and may replace it; a false result shows a
                // message and skips the notification.
                bool isWriteSuccessful = ReportsUtil.Instance.Session.Save(ref report);

                if (!isWriteSuccessful)
                {
                    MessageBox.Show("It was not possible to save the report at this time.", Business.Domain.DomainManager.Instance.Domain, 
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // This update notice carries null rather than the saved report.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ReportConstants.NOTIFICATIONCLASS, Business.Notification.NotificationType.UPDATE, null));
            }
            catch (NotAuthorizedException)
            {
                MessageHelper.ShowNoAccessBox();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("Failed to preform this action due to an unexpected error.", Business.Domain.DomainManager.Instance.Domain, 
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
		}
    }
}
