/*
 * Toolbar entry that opens the dashboard as a maximised MDI child and reuses an existing dashboard
 * window if one is open.
 */
using CMS.Business.User;
using CMS.Ui.SnapIn;
using System.Windows.Forms;
using CMS.Ui.Desktop;

namespace CMS.Dashboard.Ui
{
    public class DashboardButton : AToolSnapIn
    {
        public override string Title => "Dashboard";

        public override int Group => 1;

        public override int Importance => 3;

        public override string IconName => "Dashboard";

        public override bool IsSupported(IUserInfo userInfo) => true;

        /// <summary>
        /// Offered to every user. Scans the MDI children and keeps the last dashboard form it
        /// finds, creating a new one only when none exists; it always returns true.
        /// </summary>
        public override bool Invoke(IUserInfo userInfo, Form mdiParent)
        {
            Cursor.Current = Cursors.WaitCursor;

            //Dashboard is singleton
            CMSDashboardForm dashboardForm = null;
            foreach (Form f in DesktopMdiParent.Instance.MdiParent.MdiChildren)
            {
                if (f is CMSDashboardForm)
                {
                    dashboardForm = f as CMSDashboardForm;
                }
            }

            if (dashboardForm == null)
            {
                dashboardForm = new CMSDashboardForm();
            }

            FormWindowState oldState = FormWindowState.Minimized;
            FormWindowState newState = FormWindowState.Maximized;

            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
            {
                oldState = newState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
            }

            // When an existing form is reused, it is brought forward rather than a second
            // dashboard being opened.
            dashboardForm.MdiParent = DesktopMdiParent.Instance.MdiParent;
            dashboardForm.WindowState = FormWindowState.Maximized;
            dashboardForm.Show();
            dashboardForm.BringToFront();

            Cursor.Current = Cursors.Default;

            return true;
        }
    }
}
