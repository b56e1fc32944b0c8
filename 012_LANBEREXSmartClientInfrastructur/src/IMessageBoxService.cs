/*
 * Message box abstraction that mirrors the Windows Forms MessageBox.Show overloads. Each overload
 * adds one more parameter and returns the DialogResult, so callers can use another implementation
 * in place of the real dialog.
 */
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Infrastructure.Interface
{
    public interface IMessageBoxService
    {
        DialogResult Show(string text);
        DialogResult Show(string text, string caption);
        DialogResult Show(string text, string caption, MessageBoxButtons buttons);
        DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
        DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton);
    }
}
