using System.Windows.Forms;

namespace CMS.Ui.Desktop
{
    /// <summary>
    /// The one desktop window of the client.
    /// </summary>
    public static class SingletonApplication
    {
        /// <summary>
        /// Brings the desktop window in front, restored if it was minimised (when a notification
        /// opens a window in it).
        /// </summary>
        public static void MakeVisible()
        {
            Form desktop = DesktopMdiParent.Instance.MdiParent;
            if (desktop == null)
            {
                return;
            }
            if (desktop.WindowState == FormWindowState.Minimized)
            {
                desktop.WindowState = FormWindowState.Normal;
            }
            desktop.Activate();
        }
    }
}
