/*
 * One small form serves two actions on an invoice, chosen by the flag LoadData receives: cancel
 * the invoice, or write off an amount of it. LoadData resets the fields and hides the amount for a
 * cancel. The OK button's Commit calls the matching presenter method with the picked date (time
 * removed) and then closes the view. LoadData must run first, because Commit reads the stored
 * invoice and flag.
 */
using System;
using System.Windows.Forms;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Cancels or writes off an invoice on a date with a reason; a write-off also takes the amount,
    /// the invoice's balance at first (written from its caller: the invoice list's presenter opens it
    /// for the selected invoice).
    /// </summary>
    [SmartPart]
    public class CancelOrWriteOffInvoiceView : BaseView
    {
        private CancelOrWriteOffInvoiceViewPresenter _presenter;
        private readonly DateTimePicker entryDatePicker = new DateTimePicker { Dock = DockStyle.Top };
        /// <summary>
        /// Maximum is raised because NumericUpDown's default cap is 100, and setting Value above
        /// the cap throws, which would happen for any larger balance.
        /// </summary>
        private readonly NumericUpDown amountUpDown = new NumericUpDown { Dock = DockStyle.Top, DecimalPlaces = 2, Maximum = decimal.MaxValue };
        private readonly TextBox reasonTextBox = new TextBox { Multiline = true, Dock = DockStyle.Fill };
        private readonly Button okButton = new Button { Dock = DockStyle.Bottom };
        private FormattedInvoice invoice;
        private bool cancel;

        public CancelOrWriteOffInvoiceView()
        {
            Width = 400;
            Height = 260;
            // Top-docked controls added later sit above earlier ones. The Date label, picker,
            // amount and Reason label therefore stack downward in that order, and the reason box
            // fills the rest.
            Controls.Add(reasonTextBox);
            Controls.Add(new Label { Text = "Reason", Dock = DockStyle.Top });
            Controls.Add(amountUpDown);
            Controls.Add(entryDatePicker);
            Controls.Add(new Label { Text = "Date", Dock = DockStyle.Top });
            Controls.Add(okButton);
            okButton.Click += (sender, e) => Commit();
        }

        [CreateNew]
        public CancelOrWriteOffInvoiceViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <param name="cancel">True cancels the invoice, false writes it off.</param>
        public void LoadData(FormattedInvoice invoice, bool cancel)
        {
            this.invoice = invoice;
            this.cancel = cancel;
            okButton.Text = cancel ? "Cancel Invoice" : "Write Off";
            amountUpDown.Visible = !cancel;
            // A null balance becomes 0. The amount is set even for a cancel, where the control
            // stays hidden.
            amountUpDown.Value = invoice.Balance ?? 0;
            entryDatePicker.Value = DateTime.Today;
            reasonTextBox.Text = string.Empty;
        }

        public void Commit()
        {
            if (cancel)
                _presenter.CancelInvoice(entryDatePicker.Value.Date, invoice.InvoiceID, reasonTextBox.Text);
            else
                _presenter.WriteOffInvoice(invoice.InvoiceID, entryDatePicker.Value.Date, amountUpDown.Value, reasonTextBox.Text);
            // Runs after either action, so the form closes once the presenter call returns.
            _presenter.Close();
        }
    }
}
