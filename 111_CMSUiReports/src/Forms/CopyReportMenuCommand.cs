/*
 * Duplicates a report as a menu command. Each click copies the stored report and opens the copy,
 * with no name, in the report builder dialog. Unless the dialog is cancelled, the copy is saved
 * through the report session and a CREATE notification is broadcast so report lists can add it.
 * Authorization failures show the no-access box; any other exception is logged and shown in an
 * error box.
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
	public class CopyReportMenuCommand : CMSMenuCommand
	{
		/// <summary>
		/// The report passed to CopyReport on each click; the builder edits the returned copy, not
		/// this reference.
		/// </summary>
		private readonly IReportInfo origReportInfo = null;
        public CopyReportMenuCommand(IReportInfo origReportInfo)
		{
            Text = Local.Instance.GetText(1100002);
			this.origReportInfo = origReportInfo;
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick (e);

			try
			{
				ReportBuilderForm reportBuilder = new ReportBuilderForm();
                IReportInfo copiedReport = ReportsUtil.Instance.CopyReport(origReportInfo);
                // The copy's name is blanked so the builder does not open with the original's
                // name.
                copiedReport.Name = string.Empty;
                reportBuilder.Report = copiedReport;
				reportBuilder.StartPosition = FormStartPosition.CenterScreen;

				// Only save if the DialogResult is OK. The Canel button will close this form
				// without saving any criteria.
				if (reportBuilder.ShowDialog() == DialogResult.Cancel)
					return;
                // Any dialog result other than Cancel reaches this point. The builder's report is
                // taken back because Save below takes it by ref, and the notification sends
                // whatever instance Save leaves in this variable.
                copiedReport = reportBuilder.Report;
				// Finally save the report
                if (!ReportsUtil.Instance.Session.Save(ref copiedReport))
				{
                    // A false result from Save ends the click here, and no notification is sent.
                    MessageBox.Show("It was not possible to save the report at this time.",
                        DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				
				//Now tell all the report managers to update their contents.
				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
					ReportConstants.NOTIFICATIONCLASS, NotificationType.CREATE, copiedReport));
			}
			catch(NotAuthorizedException)
			{
				MessageHelper.ShowNoAccessBox();
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				MessageBox.Show("Failed to preform this action due to an unexpected error.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
			} 
		}
	}
}
