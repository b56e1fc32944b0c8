using System;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Asks for the date a journal's period closes and the accounting basis, cash ("CashBasis")
    /// or accrual, in a modal window (written from its caller, the journal configuration's
    /// PostClosingEntry); DialogResult tells whether the entry is to be posted (OK).
    /// </summary>
    [SmartPart]
    public class PostClosingEntryView : BaseView
    {
        private readonly DateTimePicker closingDatePicker = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Short };
        private readonly ComboBox basisComboBox = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

        public PostClosingEntryView()
        {
            basisComboBox.Items.AddRange(new object[] { "AccrualBasis", "CashBasis" });
            basisComboBox.SelectedIndex = 0;
            var okButton = new Button { Text = "Post", Dock = DockStyle.Bottom };
            var cancelButton = new Button { Text = "Cancel", Dock = DockStyle.Bottom };
            okButton.Click += (s, e) => Close(DialogResult.OK);
            cancelButton.Click += (s, e) => Close(DialogResult.Cancel);
            Controls.AddRange(new Control[] { basisComboBox, closingDatePicker, cancelButton, okButton });
        }

        public DialogResult DialogResult { get; private set; }

        public DateTime ClosingDate
        {
            get { return closingDatePicker.Value.Date; }
        }

        public string AccountingBasis
        {
            get { return (string)basisComboBox.SelectedItem; }
        }

        private void Close(DialogResult result)
        {
            DialogResult = result;
            FindForm()?.Close();
        }
    }
}
