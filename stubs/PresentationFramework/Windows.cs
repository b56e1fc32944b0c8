// Stand-in for WPF (PresentationFramework), which Mono does not have: a plain stand-in with only the members the
// shell's splash window calls. No WPF window is shown: Application.Run returns at once and LoadComponent loads no
// markup, so the splash thread ends without a window and the sign-in form is the first window of the shell's start.
using System;

namespace System.Windows
{
    public class Window
    {
        public bool ShowInTaskbar { get; set; }

        public event EventHandler Activated;

        public void Close()
        {
        }
    }

    public class Application
    {
        /// <summary>Returns at once: there is no WPF window to show.</summary>
        public int Run(Window window)
        {
            return 0;
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
        }
    }
}

namespace System.Windows.Controls
{
    public class TextBlock
    {
        public string Text { get; set; }
    }
}
