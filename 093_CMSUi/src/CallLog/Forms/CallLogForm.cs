/*
 * Shows a call log read-only: assigning CallLog fills a two-column table of labelled values and
 * the message box below it, and nothing on the form writes back to the log.
 */
using System.Windows.Forms;
using CMS.Business.CallLog;
using CMS.Business.Util;
using CMS.Ui.Forms;

namespace CMS.Ui.CallLog.Forms
{
    /// <summary>
    /// Shows one call log, read only: who called whom and when, its type, status, subject, what it
    /// is about and the message.
    /// </summary>
    public class CallLogForm : CMSForm
    {
        private readonly TableLayoutPanel fields = new TableLayoutPanel();
        private readonly TextBox messageText = new TextBox();
        private readonly Button closeButton = new Button();
        private CallLogInfo callLog;

        public CallLogForm()
        {
            ClientSize = new System.Drawing.Size(420, 380);
            fields.Dock = DockStyle.Top;
            // With two columns, each AddField call puts a name label and then a value label into
            // one row.
            fields.ColumnCount = 2;
            fields.AutoSize = true;
            messageText.Dock = DockStyle.Fill;
            messageText.Multiline = true;
            messageText.ReadOnly = true;
            messageText.ScrollBars = ScrollBars.Vertical;
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            closeButton.Text = "Close";
            // Cancel is the result, and the button is also the CancelButton, so both Close and
            // Escape end the dialog.
            closeButton.DialogResult = DialogResult.Cancel;
            closeButton.SetBounds(335, 6, 75, 23);
            buttons.Controls.Add(closeButton);
            // The fill control is added first, so the top table and the bottom button panel are
            // laid out before it takes the remaining space.
            Controls.Add(messageText);
            Controls.Add(fields);
            Controls.Add(buttons);
            CancelButton = closeButton;
        }

        public CallLogInfo CallLog
        {
            get { return callLog; }
            set
            {
                callLog = value;
                // Clearing first lets the form be reused for another call log without stacking old
                // rows.
                fields.Controls.Clear();
                AddField("From", value.From != null ? value.From.FriendlyName : string.Empty);
                AddField("To", value.To != null ? value.To.FriendlyName : string.Empty);
                // The stored time is converted to local time and shown in the short date-time
                // pattern.
                AddField("When", DateTimeUtil.ToLocalDt(value.When).ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDateTimePattern)));
                AddField("Type", value.Type.ToString());
                AddField("Status", value.Status.ToString());
                AddField("Duration", value.DurationMinutes + " min");
                AddField("Regarding", value.InfoDescriptor != null ? value.InfoDescriptor.Name : string.Empty);
                AddField("Subject", value.Subject);
                messageText.Text = value.MessageBody;
            }
        }

        private void AddField(string name, string text)
        {
            fields.Controls.Add(new Label { Text = name + ":", AutoSize = true });
            // Null text becomes an empty string.
            fields.Controls.Add(new Label { Text = text ?? string.Empty, AutoSize = true });
        }
    }
}
