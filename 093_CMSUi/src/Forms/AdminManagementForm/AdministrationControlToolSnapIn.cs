/*
 * Registers an "Admin Management" tool that shows a CMSAdministrationControl, docked to fill, in a
 * new child window of the desktop's shared MDI parent. Invoke builds the window, matches its
 * window state to the active child and shows it. IsSupported returns false for every user.
 */
using System;
using CMS.Ui.SnapIn;
using CMS.Business.User;
using CMS.Ui.Desktop;

namespace CMS.Ui.Forms.AdminManagementForm
{
    public class AdministrationControlToolSnapIn : IToolSnapIn
    {
        public string Title
        {
            get
            {
                return "Admin Management";
            }
        }

        public int Group
        {
            get { return 1; }
        }

        public int Importance
        {
            get { return 1; }
        }

        public string IconName
        {
            get { return string.Empty; }
        }

        [field: NonSerialized]
        public event EventHandler NameChanged;

        /// <summary>
        /// Builds a new form and control on each call, and returns true on every path.
        /// </summary>
        public bool Invoke(IUserInfo userInfo, System.Windows.Forms.Form mdiParent)
        {
            var window = new System.Windows.Forms.Form();
            window.Text = "Admin Management";

            var control = new CMSAdministrationControl();
            control.Dock = System.Windows.Forms.DockStyle.Fill;
            window.Controls.Add(control);

            //Nothing to do if already the active window
            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == window)
            {
                return true;
            }

            // With no active child the window opens minimized and is maximized after showing.
            // Otherwise it starts and ends in the active child's state, so a Normal child gives a
            // Normal window.
            var initialState = System.Windows.Forms.FormWindowState.Minimized;
            var finalState = System.Windows.Forms.FormWindowState.Maximized;
            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
            {
                initialState = finalState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
            }

            // The MDI parent is set before Show so the form opens as a child. BringToFront comes
            // before the final state change so the new window is on top when it is resized.
            window.MdiParent = DesktopMdiParent.Instance.MdiParent;
            window.WindowState = initialState;
            window.Show();
            window.BringToFront();
            window.WindowState = finalState;

            return true;
        }
        public bool IsSupported(IUserInfo userInfo)
        {
            return false;
        }
    }
}
