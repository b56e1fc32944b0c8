/*
 * Creates a multi-report from a menu command. It opens MultiReportBuilderForm on a new
 * MultiReportInfo tagged with the command's category, saves the result through the reports
 * session, and broadcasts a create notification carrying the saved report. The command is visible
 * only when the model cache returns at least one model and a configuration flag, false by default,
 * is on. Authorization failures show the no-access box; any other exception is logged and reported
 * in a message box.
 */
using System;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Exceptions;
using CMS.Business.Reports;
using CMS.Business.Util;
using CMS.Config;
using CMS.Security.Ui.Forms;
using CMS.Ui.Forms;
using CMS.Business.Localisation;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Reports.Forms;
using Business = CMS.Business;

namespace CMS.Ui.Reports.MenuCommands
{
    public class NewMultiReportMenuCommand : CMSMenuCommand
    {
        /// <summary>
        /// Stays empty unless the category constructor is used; that constructor chains to this(),
        /// so text and visibility are still set.
        /// </summary>
        readonly string category = String.Empty;
        public NewMultiReportMenuCommand()
        {
            Text = Local.Instance.GetText(1100006);
            Visible = DDMdlCache.Instance.GetModels(true).Count != 0 && CMSConfigurationSettings.GetConfigBoolean("cms.reports.enabel.multi", false);
        }

        public NewMultiReportMenuCommand(string category)
            : this()
        {
            this.category = category;            
        }        

        protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
            try
            {
                MultiReportBuilderForm form = new MultiReportBuilderForm();
                IReportInfo report =new MultiReportInfo();
                report.Category = category;
                form.Report = report as IMultiReportInfo;
                form.StartPosition = FormStartPosition.CenterParent;
                // Cancel ends the command without saving or notifying.
                if (form.ShowDialog() == DialogResult.Cancel)
                    return;
                report = form.Report;
                // Save takes the report by reference, so the instance it leaves in report is the
                // one the notification carries. A false result shows a message and skips the
                // notification.
                bool isWriteSuccessful = ReportsUtil.Instance.Session.Save(ref report);
                if (!isWriteSuccessful)
                {
                    MessageBox.Show("It was not possible to save the report at this time.",Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }                
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ReportConstants.NOTIFICATIONCLASS, Business.Notification.NotificationType.CREATE, report));

            }
            catch (NotAuthorizedException)
            {
                MessageHelper.ShowNoAccessBox();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("Failed to preform this action due to an unexpected error.", Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
		}
    }
}
