/*
 * A fixed dialog that asks for the date and time a task is moved to. The caller sets Date and
 * Format before showing it and reads Date after OK. Format decides how the picker displays its
 * value.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using CMS.Business.Domain;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// Asks for the date and time a task is moved to. Format is a date format string; a standard
    /// one ("g", "d" ...) stands for its pattern in the current culture.
    /// </summary>
    public class TaskCustomDateForm : CMSForm
    {
        private readonly DateTimePicker datePicker = new DateTimePicker();
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();

        public TaskCustomDateForm()
        {
            Text = DomainManager.Instance.Domain + " - Move Task To";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size(260, 70);
            // Custom mode is needed so that the picker uses CustomFormat.
            datePicker.Format = DateTimePickerFormat.Custom;
            datePicker.SetBounds(8, 8, 244, 20);
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.SetBounds(96, 38, 75, 23);
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(177, 38, 75, 23);
            Controls.AddRange(new Control[] { datePicker, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public DateTime Date
        {
            get { return datePicker.Value; }
            set { datePicker.Value = value; }
        }

        public string Format
        {
            get { return datePicker.CustomFormat; }
            set
            {
                // A one-character value is taken as a standard format specifier and replaced with
                // the current culture's first pattern for it. For example, "d" gives "M/d/yyyy"
                // under en-US. Longer values are used as given, and reading Format back returns
                // the expanded pattern.
                datePicker.CustomFormat = value.Length == 1
                    ? CultureInfo.CurrentCulture.DateTimeFormat.GetAllDateTimePatterns(value[0])[0]
                    : value;
            }
        }
    }
}
