/*
 * Shows a fixed-size dialog holding one date-and-time picker with OK and Cancel. The caller sets
 * Minimum, optionally sets Value, shows the dialog and reads Value when it closes with OK. Both
 * properties pass straight through to the picker.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Ui.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{
    /// <summary>
    /// Asks until when a workflow step waits: a date and time no earlier than Minimum.
    /// </summary>
    public class DelayIntervalForm : CMSForm
    {
        /// <summary>
        /// Shows day, short month name, year and 24-hour time to the minute, so seconds can't be
        /// edited.
        /// </summary>
        private readonly DateTimePicker picker = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "dd MMM yyyy HH:mm" };

        public DelayIntervalForm()
        {
            Text = string.Format("{0} - Delay until", DomainManager.Instance.Domain);
            ClientSize = new Size(260, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            picker.SetBounds(12, 12, 236, 24);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(92, 46, 75, 23) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(173, 46, 75, 23) };
            Controls.AddRange(new Control[] { picker, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Set this before Value, because the picker throws when given a Value earlier than its
        /// MinDate.
        /// </summary>
        public DateTime Minimum
        {
            get { return picker.MinDate; }
            set { picker.MinDate = value; }
        }

        public DateTime Value
        {
            get { return picker.Value; }
            set { picker.Value = value; }
        }
    }
}
