/*
 * Asks the user for a single date, used as the cut-off for deleting completed dictations. The
 * caller sets CutoffDate, shows the form, and reads it back after OK. The dialog is fixed in size,
 * with OK taking Enter and Cancel taking Escape.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.Forms.Doc
{
    /// <summary>
    /// Asks for the date before which completed dictations are deleted.
    /// </summary>
    public class DictationCutOffDateForm : Form
    {
        private readonly DateTimePicker cutoffDatePicker = new DateTimePicker();

        public DictationCutOffDateForm()
        {
            Text = "Delete Completed Dictations";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(300, 100);

            Label label = new Label { Text = "Delete completed dictations older than:", Location = new Point(12, 12), AutoSize = true };
            cutoffDatePicker.Location = new Point(12, 34);
            cutoffDatePicker.Width = 276;
            Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(132, 66) };
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(213, 66) };
            Controls.AddRange(new Control[] { label, cutoffDatePicker, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public DateTime CutoffDate
        {
            // Only the date part is returned, so a value of 14:30 on a day comes back as that day
            // at 00:00.
            get { return cutoffDatePicker.Value.Date; }
            // The full value is stored, time included, and the getter drops the time again. A date
            // outside the picker's MinDate to MaxDate range throws.
            set { cutoffDatePicker.Value = value; }
        }
    }
}
