using System;
using System.Windows.Forms;

namespace CMS.Ui.Controller
{
    public static class FormInvoker
    {
        /// <summary>
        /// Call ShowDialog from the form owner's thread.
        /// </summary>
        /// <param name="owner">The form owner</param>
        /// <param name="form">The form to show</param>
        /// <returns>DialogResult</returns>
        public static DialogResult ShowDialog(System.Windows.Forms.Control owner, System.Windows.Forms.Form form)
        {
            // Invoke blocks until the dialog closes on the owner's UI thread and fails if the
            // owner's handle has not been created yet.
            return (DialogResult)owner.Invoke(new Func<DialogResult>(() => form.ShowDialog()));
        }
    }
}
