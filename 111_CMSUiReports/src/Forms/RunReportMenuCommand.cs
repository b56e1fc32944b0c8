/*
 * Runs either a saved report, through a fresh ReportRunner, or a report snap-in, sending the
 * output to the given preview control. Authorization failures show the no-access box, and other
 * exceptions are logged and shown in an error box.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Ui.MenuCommands;
using CMS.Ui.Forms;
using CMS.Security.Ui.Forms;
using CMS.Ui.Util;
using CMS.Business.Localisation;
using CMS.Business.Exceptions;
using CMS.Ui.Reports;
using CMS.Business.Reports;
using CMS.Business.DataDriven;
using CMS.Business.Security;

namespace CMS.Ui.Reports.Forms
{
	public class RunReportMenuCommand : CMSMenuCommand
	{
		/// <summary>
		/// Each constructor sets one of reportInfo and reportSnapin and leaves the other null.
		/// </summary>
		readonly IReportInfo reportInfo = null;
		readonly IReportSnapIn reportSnapin = null;
        readonly ReportPreviewControl preview = null;
		public RunReportMenuCommand(IReportInfo reportInfo, ReportPreviewControl preview)
		{
            Text = Local.Instance.GetText(1100003);
			this.reportInfo = reportInfo;
			this.preview = preview;
		}

        public RunReportMenuCommand(IReportSnapIn reportSnapin, ReportPreviewControl preview)
        {
            Text = Local.Instance.GetText(1100003);
            this.reportSnapin = reportSnapin;
            this.preview = preview;
        }

        protected override void OnClick(EventArgs e)
		{
            try
            {
                // Called inside the try, so exceptions from the base click handling are caught
                // too.
                base.OnClick(e);

                // A saved report takes precedence; with neither set, the click does nothing more.
                if (reportInfo != null)
                {
                    ReportRunner runner = new ReportRunner();
                    runner.Run(preview, reportInfo, false);
                }
                else if (reportSnapin != null)
                {
                    reportSnapin.Invoke(Authentication.Instance.LoggedOnUser, preview);
                }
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
