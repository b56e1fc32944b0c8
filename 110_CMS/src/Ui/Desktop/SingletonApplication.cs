using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CMS.Ui.Desktop;

namespace CMS.Ui.Util
{
    /// <summary>
    /// The one running copy of a client program (the desktop, the dictation import) and its
    /// desktop window.
    /// </summary>
    public static class SingletonApplication
    {
        /// <summary>
        /// Held for the life of the process once IsAlreadyRunning has found no other copy.
        /// </summary>
        private static FileStream instanceLock;

        /// <summary>
        /// True when the lock file named for the program in the temporary folder is held (by
        /// another copy, or by an earlier call). Otherwise this process takes it and keeps it.
        /// </summary>
        public static bool IsAlreadyRunning()
        {
            string program = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name;
            string path = Path.Combine(Path.GetTempPath(), program + ".instance");
            FileStream stream = null;
            try
            {
                stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                stream.Lock(0, 1);
                instanceLock = stream;
                return false;
            }
            catch (IOException)
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
                return true;
            }
        }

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
