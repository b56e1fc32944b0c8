/*
 * Opens the report graph builder on an existing report as a menu command, shown only when the
 * report graphs setting is true. Unless the dialog is cancelled, the edited report is saved
 * through the report session and an UPDATE notification is broadcast. Errors are handled like the
 * other report menu commands: the no-access box for authorization failures, and logging plus an
 * error box for anything else.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Ui.MenuCommands;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using CMS.Security.Ui.Forms;
using CMS.Ui.Util;
using CMS.Business.Localisation;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Ui.Reports;
using CMS.Business.Reports;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Config;
using CMS.Business.Security;

namespace CMS.Ui.Reports.Forms
{
    public class OpenReportGraphMenuCommand : CMSMenuCommand
    {
        /// <summary>
        /// Not readonly, because each successful click replaces it with the edited and saved
        /// report, so a later click on the same command starts from that version.
        /// </summary>
        IReportInfo reportInfo = null;
        public OpenReportGraphMenuCommand(IReportInfo reportInfo)
        {
            Text = "Open Report Graphs";
            this.reportInfo = reportInfo;
            // Hidden by default, since false is passed as the fallback for this setting.
            Visible = CMSConfigurationSettings.GetConfigBoolean("cms.reports.enable.graphs", false);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            try
            {
                ReportGraphBuilderForm reportBuilder = new ReportGraphBuilderForm();
                // Load  the existing criteria values
                reportBuilder.Report = reportInfo;
                reportBuilder.StartPosition = FormStartPosition.CenterParent;

                // Only save if the DialogResult is OK. The Canel button will close this form
                // without saving any criteria.
                if (reportBuilder.ShowDialog() == DialogResult.Cancel)
                    return;
                // Any result other than Cancel reaches here. The builder's report is saved by ref,
                // and the notification carries the instance Save leaves in this field.
                reportInfo = reportBuilder.Report;

                if (!ReportsUtil.Instance.Session.Save(ref reportInfo))
                {
                    MessageBox.Show("It was not possible to save the report at this time.",
                        DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                
                //Now tell all the report managers to update their contents.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                    ReportConstants.NOTIFICATIONCLASS, NotificationType.UPDATE, reportInfo));
            }
            catch (NotAuthorizedException)
            {
                MessageHelper.ShowNoAccessBox();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("Failed to preform this action due to an unexpected error.", DomainManager.Instance.Domain,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
