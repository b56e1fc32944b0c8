/*
 * A window that writes off one disbursement. LoadData stores the disbursement and resets the date
 * to today and the reason to empty. The button hands the date, the disbursement id and the reason
 * to the presenter, then closes through it. The presenter is injected through the Presenter
 * setter, which links it back to this view.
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
    /// Writes off a disbursement on a date with a reason (written from its caller: the matter's
    /// disbursement list opens it in a window for the selected disbursement).
    /// </summary>
    [SmartPart]
    public class WriteOffDisbursementView : BaseView
    {
        private WriteOffDisbursementViewPresenter _presenter;
        private readonly DateTimePicker entryDatePicker = new DateTimePicker { Dock = DockStyle.Top };
        private readonly TextBox reasonTextBox = new TextBox { Multiline = true, Dock = DockStyle.Fill };
        private readonly Button writeOffButton = new Button { Text = "Write Off", Dock = DockStyle.Bottom };
        private FormattedDisbursement disbursement;

        public WriteOffDisbursementView()
        {
            Width = 400;
            Height = 220;
            // Docked controls are laid out from the last added back, so the button takes the
            // bottom, the Date label, picker and Reason label stack from the top, and the text box
            // added first fills the rest.
            Controls.Add(reasonTextBox);
            Controls.Add(new Label { Text = "Reason", Dock = DockStyle.Top });
            Controls.Add(entryDatePicker);
            Controls.Add(new Label { Text = "Date", Dock = DockStyle.Top });
            Controls.Add(writeOffButton);
            writeOffButton.Click += (sender, e) => WriteOff();
        }

        [CreateNew]
        public WriteOffDisbursementViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public void LoadData(FormattedDisbursement disbursement)
        {
            this.disbursement = disbursement;
            entryDatePicker.Value = DateTime.Today;
            reasonTextBox.Text = string.Empty;
        }

        public void WriteOff()
        {
            // Needs LoadData first; only the date part of the picker's value is passed.
            _presenter.WriteOff(entryDatePicker.Value.Date, disbursement.DisbursementID, reasonTextBox.Text);
            _presenter.Close();
        }
    }
}
