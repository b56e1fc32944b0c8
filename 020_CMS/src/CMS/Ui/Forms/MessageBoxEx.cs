using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// Gives the standard message box's Yes, No and Cancel buttons other captions: between Register and
    /// Unregister, each message box the calling thread opens has its buttons relabelled with the set
    /// captions (a CBT window hook on Windows; where there is no such hook the boxes keep their captions).
    /// </summary>
    public static class MessageBoxEx
    {
        private const int WH_CBT = 5;
        private const int HCBT_ACTIVATE = 5;
        private const int IDCANCEL = 2;
        private const int IDYES = 6;
        private const int IDNO = 7;

        private delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);

        [ThreadStatic]
        private static IntPtr hook;
        [ThreadStatic]
        private static HookProc hookProc;

        public static string Yes { get; set; }
        public static string No { get; set; }
        public static string Cancel { get; set; }

        public static void Register()
        {
            if (hook != IntPtr.Zero || Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            hookProc = OnHook;
            hook = SetWindowsHookEx(WH_CBT, hookProc, IntPtr.Zero, GetCurrentThreadId());
        }

        public static void Unregister()
        {
            if (hook == IntPtr.Zero) return;
            UnhookWindowsHookEx(hook);
            hook = IntPtr.Zero;
            hookProc = null;
        }

        private static IntPtr OnHook(int code, IntPtr wParam, IntPtr lParam)
        {
            if (code == HCBT_ACTIVATE)
            {
                StringBuilder className = new StringBuilder(16);
                GetClassName(wParam, className, className.Capacity);
                // "#32770" is the window class of the system dialogs a message box is one of.
                if (className.ToString() == "#32770")
                {
                    if (Yes != null) SetDlgItemText(wParam, IDYES, Yes);
                    if (No != null) SetDlgItemText(wParam, IDNO, No);
                    if (Cancel != null) SetDlgItemText(wParam, IDCANCEL, Cancel);
                }
            }
            return CallNextHookEx(hook, code, wParam, lParam);
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

        [DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern bool SetDlgItemText(IntPtr hDlg, int nIDDlgItem, string lpString);

        [DllImport("kernel32.dll")]
        private static extern int GetCurrentThreadId();
    }
}
