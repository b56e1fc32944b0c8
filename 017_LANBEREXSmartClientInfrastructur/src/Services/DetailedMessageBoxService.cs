/*
 * Implements IMessageBoxService by passing each call unchanged to the matching MessageBox.Show
 * overload, so callers depend on the interface and can be given another implementation. Each call
 * blocks until the box is closed and returns the button that was pressed.
 */
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Infrastructure.Module.Services
{
    /// <summary>The client's message boxes.</summary>
    public class DetailedMessageBoxService : IMessageBoxService
    {
        public DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public DialogResult Show(string text, string caption)
        {
            return MessageBox.Show(text, caption);
        }

        public DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(text, caption, buttons);
        }

        public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        /// <summary>
        /// The defaultButton is the one Enter presses.
        /// </summary>
        public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }
    }
}
