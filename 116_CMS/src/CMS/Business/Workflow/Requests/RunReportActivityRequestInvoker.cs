/*
 * Runs a report template named by a workflow activity and shows the result in a maximized MDI
 * preview window. Data holds the report ID as text. The template is loaded, the logged-on user
 * must hold at least one of its roles, and ReportRunner then produces the report.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Business.Reports;
using CMS.Ui.Reports.Forms;
using CMS.Ui.Util;
using CMS.Ui.Desktop;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class RunReportActivityRequestInvoker : IActivityRequestInvoker
    {
        #region Constructors

        public RunReportActivityRequestInvoker() { }

        #endregion

        #region IActivityRequestInvoker Members

        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            // Data must be the report ID as decimal text, because Int32.Parse throws for null or
            // non-numeric data.
            IReportInfo ri = ReportsUtil.Instance.Session.Get(Int32.Parse(requestInfo.Data as string));
            
            if(ri == null)
            {
                MessageBox.Show("The Report Template is no longer valid.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // A missing template only informs the user and still returns true.
                return true;
            }

            bool securityCheck = false;
            // The first matching role is enough; a template with no roles blocks every user.
            foreach(string roleName in ri.UserRoles)
            {
                if(Authentication.Instance.LoggedOnUser.HasRole(roleName))
                {
                    securityCheck = true;
                    break;
                }
            }

            if(!securityCheck)
            {
                MessageBox.Show("You do not have security clearance to run this report.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // A failed role check also only informs the user and returns true.
                return true;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ReportRunner rr = new ReportRunner();
                GenericReport gr = rr.Run(ri, false);
                if (gr == null)
                {
                    // A null report from the runner fails the request.
                    return false;
                }

                ReportsPreviewForm rpf = new ReportsPreviewForm();
                rpf.Report = gr;
                rpf.MdiParent = DesktopMdiParent.Instance.MdiParent;
                rpf.WindowState = FormWindowState.Maximized;
                // Show is non-modal, so Invoke returns while the preview window stays open.
                rpf.Show();
                rpf.BringToFront();
                return true;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion
    }
}
