using System.Windows.Forms;
using CMS.Ui.Desktop;

namespace CMS.Ui.Forms.Calendar
{
    /// <summary>
    /// Opens an appointment (or other diary) window as a child of the desktop's MDI window, in front.
    /// </summary>
    public static class AppointmentFormMDIHelper
    {
        public static void ShowInMDIContainer(Form form)
        {
            form.MdiParent = DesktopMdiParent.Instance.MdiParent;
            form.Show();
            form.BringToFront();
        }
    }
}
