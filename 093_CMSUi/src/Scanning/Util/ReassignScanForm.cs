/*
 * A fixed-size dialog that picks the user that scans are reassigned to. Reassign stays disabled
 * until the combo box holds a user, and the caller reads User once ShowDialog returns OK. Closing
 * the dialog through either button sets its DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.User;
using CMS.Ui.Forms;

namespace CMS.Ui.Scanning.Util
{
    /// <summary>
    /// Picks the user that scans or extracts are reassigned to; Reassign is offered once a user is
    /// chosen, and the caller reads User after the dialog closes.
    /// </summary>
    public class ReassignScanForm : Form
    {
        private readonly UserComboBox userComboBox = new UserComboBox(false);
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();

        public ReassignScanForm()
        {
            Text = CMS.Business.Domain.DomainManager.Instance.Domain + " - Reassign Scan";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(340, 76);
            Label userLabel = new Label { Text = "User", TextAlign = ContentAlignment.MiddleRight };
            userLabel.SetBounds(8, 12, 48, 20);
            userComboBox.SetBounds(60, 12, 268, 22);
            // Every change of user re-evaluates whether Reassign can be used, so clearing the
            // choice disables it again.
            userComboBox.UserChanged += delegate { okButton.Enabled = User != null; };
            okButton.Text = "&Reassign";
            okButton.DialogResult = DialogResult.OK;
            // Disabled at the start so that OK can't be returned without a chosen user.
            okButton.Enabled = false;
            okButton.SetBounds(172, 44, 75, 23);
            cancelButton.Text = "&Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(253, 44, 75, 23);
            Controls.AddRange(new Control[] { userLabel, userComboBox, okButton, cancelButton });
            // Enter and Escape act as Reassign and Cancel. Enter does nothing while Reassign is
            // disabled.
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public IUserInfo User
        {
            get { return userComboBox.SelectedUser; }
            set { userComboBox.SelectedUser = value; }
        }
    }
}
