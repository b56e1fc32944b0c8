/*
 * Contract for a message dialog that shows text and a caption, with an optional standard message
 * box icon or custom image and extra details text.
 */
using System.Windows.Forms;
using System.Drawing;

namespace LANBEREX.SmartClient.Infrastructure.Library
{
    public interface IMessageDialog
    {
        void SetMessage(string message, string caption);
        void SetMessage(string message, string caption, MessageBoxIcon icon);
        void SetMessage(string message, string details, string caption, MessageBoxIcon icon);

        void SetMessage(string message, string details,
            string caption, Image image);
    }//interface IMessageDialog
}
