/*
 * Deletes one report as a menu command. It asks for Yes/No confirmation naming the report, then
 * calls the report session's delete. On success it broadcasts a DELETE notification carrying the
 * same report object so open report managers can drop it. A false result from the session shows a
 * notice and skips the notification; authorization errors show the no-access box, and other
 * exceptions are logged and shown as an error.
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

namespace CMS.Ui.Reports.Forms
{
    public class DeleteReportMenuCommand : CMSMenuCommand
	{
        /// <summary>
        /// Fixed at construction, so every click on this command targets the same report.
        /// </summary>
        readonly IReportInfo reportInfo = null;
        public DeleteReportMenuCommand(IReportInfo reportInfo)
        {
            Text = Local.Instance.GetText(1100004);
            this.reportInfo = reportInfo;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            try 
            {
                // Only an explicit No cancels; Yes goes on to the delete.
                if(MessageBox.Show(String.Format("Are you sure you want to delete '{0}'?", reportInfo.Name), DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                if (!ReportsUtil.Instance.Session.Delete(reportInfo))
                {
                    MessageBox.Show("It was not possible to delete the report at this time.",
                        DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                //Now tell all the report managers to update their contents.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                    ReportConstants.NOTIFICATIONCLASS, NotificationType.DELETE, reportInfo));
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
