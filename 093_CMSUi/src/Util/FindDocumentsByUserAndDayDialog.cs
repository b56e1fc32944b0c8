/*
 * A dialog that asks for a document owner and an inclusive range of days. The two date pickers
 * push each other so that From never falls after To. From is returned as the start of its day and
 * To as the last second of its day. Find is enabled only while an owner is chosen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.User;
using CMS.Ui.Forms;

namespace CMS.Ui.Util
{
    /// <summary>
    /// Asks for the owner and the days that documents are found for: From is the start of the first
    /// day, To the last moment of the last day; Find is offered once a user is chosen.
    /// </summary>
    public class FindDocumentsByUserAndDayDialog : Form
    {
        private readonly UserComboBox userComboBox = new UserComboBox(false);
        private readonly DateTimePicker fromDate = new DateTimePicker();
        private readonly DateTimePicker toDate = new DateTimePicker();
        private readonly Button findButton = new Button();
        private readonly Button cancelButton = new Button();

        public FindDocumentsByUserAndDayDialog()
        {
            Text = CMS.Business.Domain.DomainManager.Instance.Domain + " - Find Documents For Owner By Day";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(340, 132);
            Label userLabel = new Label { Text = "Owner", TextAlign = ContentAlignment.MiddleRight };
            Label fromLabel = new Label { Text = "From", TextAlign = ContentAlignment.MiddleRight };
            Label toLabel = new Label { Text = "To", TextAlign = ContentAlignment.MiddleRight };
            userLabel.SetBounds(8, 10, 48, 20);
            userComboBox.SetBounds(60, 10, 268, 22);
            fromLabel.SetBounds(8, 40, 48, 20);
            fromDate.SetBounds(60, 40, 268, 20);
            toLabel.SetBounds(8, 68, 48, 20);
            toDate.SetBounds(60, 68, 268, 20);
            // Moving From past To drags To forward to From's day, and the next handler does the
            // reverse. Each one only sets a value when the dates are out of order, so they do not
            // call each other in a loop.
            fromDate.ValueChanged += (s, e) => { if (toDate.Value.Date < fromDate.Value.Date) toDate.Value = fromDate.Value.Date; };
            toDate.ValueChanged += (s, e) => { if (fromDate.Value.Date > toDate.Value.Date) fromDate.Value = toDate.Value.Date; };
            userComboBox.UserChanged += delegate { findButton.Enabled = User != null; };
            findButton.Text = "&Find";
            findButton.DialogResult = DialogResult.OK;
            findButton.SetBounds(172, 100, 75, 23);
            cancelButton.Text = "&Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(253, 100, 75, 23);
            Controls.AddRange(new Control[] { userLabel, userComboBox, fromLabel, fromDate, toLabel, toDate, findButton, cancelButton });
            AcceptButton = findButton;
            CancelButton = cancelButton;
            // The combo box is filled inside the constructor, before the caller can set User.
            userComboBox.InitializeData(true);
            // Set here because filling the combo box may select a user without a UserChanged event
            // having enabled Find.
            findButton.Enabled = User != null;
        }

        public IUserInfo User
        {
            get { return userComboBox.SelectedUser; }
            set { userComboBox.SelectedUser = value; }
        }

        public DateTime From
        {
            // The time of day is dropped, so 5 March 14:20 gives 5 March 00:00.
            get { return fromDate.Value.Date; }
            set { fromDate.Value = value; }
        }

        public DateTime To
        {
            // Goes to the next midnight and steps back one second, so 5 March 14:20 gives 5 March
            // 23:59:59. Sub-second times after that on the same day are left out.
            get { return toDate.Value.Date.AddDays(1).AddSeconds(-1); }
            set { toDate.Value = value; }
        }
    }
}
