/*
 * An address prompt hosted in a form. Send closes the form with OK only when the box holds
 * non-blank text, and Cancel closes it with Cancel. The caller then reads DialogResult and the
 * trimmed TestEmailAddress.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Asks for the address that the debtor plans' test e-mail goes to, shown as a modal window;
    /// DialogResult tells whether it was sent (OK) or given up.
    /// </summary>
    [SmartPart]
    public class DebtorPlanConfigEmailDialog : BaseView
    {
        private readonly TextEdit emailTextEdit = new TextEdit { Dock = DockStyle.Top };

        public DebtorPlanConfigEmailDialog()
        {
            var okButton = new SimpleButton { Text = "Send", Dock = DockStyle.Right };
            var cancelButton = new SimpleButton { Text = "Cancel", Dock = DockStyle.Right };
            okButton.Click += (s, e) =>
            {
                // A blank or whitespace-only entry leaves the dialog open and shows no message.
                if (!string.IsNullOrWhiteSpace(emailTextEdit.Text))
                    Close(DialogResult.OK);
            };
            cancelButton.Click += (s, e) => Close(DialogResult.Cancel);
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton });
            Controls.AddRange(new Control[] { emailTextEdit, new Label { Text = "Send the test e-mail to:", Dock = DockStyle.Top }, buttons });
            Size = new System.Drawing.Size(320, 90);
        }

        /// <summary>
        /// Stays at the default None if the host form is closed any other way, such as from its
        /// title bar.
        /// </summary>
        public DialogResult DialogResult { get; private set; }

        public string TestEmailAddress
        {
            // Trimmed on every read, so surrounding spaces typed in the box never reach the
            // caller.
            get { return emailTextEdit.Text.Trim(); }
        }

        private void Close(DialogResult result)
        {
            DialogResult = result;
            // The view does not own a form. If it has not been placed in one yet, only the result
            // is recorded.
            var form = FindForm();
            if (form != null)
                form.Close();
        }
    }
}
