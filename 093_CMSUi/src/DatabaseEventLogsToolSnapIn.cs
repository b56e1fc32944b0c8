/*
 * A tool snap-in that opens the database log viewer for users holding the "Logs" role. Invoke
 * creates the controller and form and links them both ways. It makes the form an MDI child of the
 * desktop and matches its window state to the currently active child.
 */
using System;
using System.Windows.Forms;

using CMS.Ui.SnapIn;
using CMS.Business.User;
using CMS.Business;
using CMS.Business.Util;
using CMS.Business.Relations;
using CMS.Ui.Util;
using CMS.Business.Localisation;

using CMS.Ui.Forms;

namespace CMS.Ui
{
    public class DatabaseEventLogsToolSnapIn : AToolSnapIn
    {
        public override string Title
        {
            get { return "Logs"; }
        }

        public override int Group
        {
            get { return 2; }
        }

        public override int Importance
        {
            get { return 2; }
        }

        public override string IconName
        {
            get { return "Logs"; }
        }

        public override bool IsSupported(IUserInfo userInfo)
        {
            // The role name is matched as the literal string "Logs".
            return userInfo.HasRole("Logs");
        }

        public override bool Invoke(IUserInfo userInfo, Form mdiParent)
        {
            try
            {
                IDatabaseLogFormController controller = new DatabaseLogFormController();
                IDatabaseLogView view = new CMSDatabaseLogForm(controller);

                // GetItems reads View, so this link must exist before the form asks for a page.
                controller.View = view;

                // With no active child, the form is shown minimized and then maximized. With an
                // active child in Normal state, the form is shown and stays Normal.
                FormWindowState originaFormlWindowState = FormWindowState.Minimized;
                FormWindowState finalFormlWindowState = FormWindowState.Maximized;
                if (Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
                {
                    originaFormlWindowState = finalFormlWindowState = Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
                }
                (view as Form).MdiParent = Desktop.DesktopMdiParent.Instance.MdiParent;
                (view as Form).WindowState = originaFormlWindowState;
                (view as Form).Show();
                (view as Form).WindowState = finalFormlWindowState;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            // Returns true even after a failure, which is only logged.
            return true;
        }

    }
}
