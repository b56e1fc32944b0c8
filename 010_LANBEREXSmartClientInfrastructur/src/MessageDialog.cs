using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LANBEREX.SmartClient.Infrastructure.Library
{
    /// <summary>
    /// A message with its details (shown on request), its icon, and whether the user sends the error on
    /// (SendError).
    /// </summary>
    public class MessageDialog : XtraForm, IMessageDialog
    {
        private readonly PictureBox iconPictureBox = new PictureBox { Left = 10, Top = 10, Size = new Size(32, 32), SizeMode = PictureBoxSizeMode.Zoom };
        private readonly LabelControl messageLabel = new LabelControl { Left = 52, Top = 10, AutoSizeMode = LabelAutoSizeMode.Vertical, Width = 400 };
        private readonly MemoEdit detailsMemoEdit = new MemoEdit { Left = 10, Top = 90, Width = 442, Height = 160, Visible = false };
        private readonly CheckEdit sendErrorCheckEdit = new CheckEdit { Left = 10, Top = 60, Width = 200 };
        private readonly SimpleButton detailsButton = new SimpleButton { Text = "Details", Left = 296, Top = 58 };
        private readonly SimpleButton okButton = new SimpleButton { Text = "OK", Left = 377, Top = 58, DialogResult = DialogResult.OK };

        public MessageDialog()
        {
            Text = "Message";
            ClientSize = new Size(462, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            sendErrorCheckEdit.Properties.Caption = "Send an error report";
            detailsMemoEdit.Properties.ReadOnly = true;
            detailsButton.Click += (s, e) => ShowDetails(!detailsMemoEdit.Visible);
            AcceptButton = okButton;
            Controls.AddRange(new Control[] { iconPictureBox, messageLabel, sendErrorCheckEdit, detailsButton, okButton, detailsMemoEdit });
        }

        public bool SendError
        {
            get { return sendErrorCheckEdit.Checked; }
            set { sendErrorCheckEdit.Checked = value; }
        }

        public void SetMessage(string message, string caption)
        {
            SetMessage(message, null, caption, null);
        }

        public void SetMessage(string message, string caption, MessageBoxIcon icon)
        {
            SetMessage(message, null, caption, icon);
        }

        public void SetMessage(string message, string details, string caption, MessageBoxIcon icon)
        {
            SetMessage(message, details, caption, IconImage(icon));
        }

        public void SetMessage(string message, string details, string caption, Image image)
        {
            Text = caption;
            messageLabel.Text = message;
            detailsMemoEdit.Text = details;
            detailsButton.Visible = !string.IsNullOrEmpty(details);
            iconPictureBox.Image = image;
        }

        private void ShowDetails(bool show)
        {
            detailsMemoEdit.Visible = show;
            ClientSize = new Size(ClientSize.Width, show ? 260 : 90);
        }

        private static Image IconImage(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error.ToBitmap();
                case MessageBoxIcon.Warning: return SystemIcons.Warning.ToBitmap();
                case MessageBoxIcon.Question: return SystemIcons.Question.ToBitmap();
                case MessageBoxIcon.Information: return SystemIcons.Information.ToBitmap();
                default: return null;
            }
        }
    }
}
