using System;
using System.Windows.Forms;

namespace CMS.Ui.Controller
{
    public static class MessageBoxInvoker
    {
        /// <summary>
        /// Call MessageBox.Show from the form owner's thread.
        /// </summary>
        /// <param name="owner">The form owner</param>
        /// <param name="text">The message body</param>
        /// <param name="caption">The message box caption</param>
        /// <param name="buttons">The button selection</param>
        /// <param name="icon">The message box icon</param>
        /// <returns>DialogResult</returns>
        public static DialogResult Show(Control owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // The owner is passed to MessageBox.Show as well, so the box is modal to that
            // control's window. Invoke also runs the call on that control's thread.
            return (DialogResult)owner.Invoke(new Func<DialogResult>(() => MessageBox.Show(owner, text, caption, buttons, icon)));
        }
    }
}
