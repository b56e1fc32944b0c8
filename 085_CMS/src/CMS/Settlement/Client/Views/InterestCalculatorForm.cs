using System;
using System.Windows.Forms;
using CMS.Settlement.Client.DataTypes;

namespace CMS.Settlement.Client.Views
{
    /// <summary>
    /// The apportionable panel's compound interest calculator: interest on an amount at a yearly
    /// rate, compounded daily, between two dates (the item's amount, its pay period's start and
    /// the adjustment date to begin with). Apply puts the interest in the item's arrears/interest.
    /// </summary>
    public class InterestCalculatorForm : Form
    {
        private readonly ConveyancingAdjustmentItem target;
        private readonly NumericUpDown amountEdit = new NumericUpDown { Maximum = 1000000000, DecimalPlaces = 2 };
        private readonly NumericUpDown rateEdit = new NumericUpDown { Maximum = 100, DecimalPlaces = 3 };
        private readonly DateTimePicker fromEdit = new DateTimePicker();
        private readonly DateTimePicker toEdit = new DateTimePicker();
        private readonly Label interestLabel = new Label { AutoSize = true };

        public InterestCalculatorForm(ConveyancingAdjustmentItem target)
        {
            this.target = target;
            this.Text = "Compound Interest Calculator";
            this.amountEdit.Value = target.Amount ?? 0m;
            this.fromEdit.Value = target.PayPeriodStart ?? DateTime.Today;
            try
            {
                this.toEdit.Value = target.AdjustmentDate;
            }
            catch (InvalidOperationException)
            {
                this.toEdit.Value = DateTime.Today;
            }
            var apply = new Button { Text = "Apply" };
            apply.Click += (s, e) => { this.target.ArearsInterest = this.Interest; this.Close(); };
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            layout.Controls.AddRange(new Control[] {
                new Label { Text = "Amount:", AutoSize = true }, this.amountEdit,
                new Label { Text = "Rate (% a year):", AutoSize = true }, this.rateEdit,
                new Label { Text = "From:", AutoSize = true }, this.fromEdit,
                new Label { Text = "To:", AutoSize = true }, this.toEdit,
                new Label { Text = "Interest:", AutoSize = true }, this.interestLabel,
                apply });
            this.Controls.Add(layout);
            EventHandler changed = (s, e) => this.interestLabel.Text = this.Interest.ToString("c2");
            this.amountEdit.ValueChanged += changed;
            this.rateEdit.ValueChanged += changed;
            this.fromEdit.ValueChanged += changed;
            this.toEdit.ValueChanged += changed;
            changed(this, EventArgs.Empty);
        }

        /// <summary>
        /// The interest of the figures shown, to the cent; none when To is not after From.
        /// </summary>
        public decimal Interest
        {
            get
            {
                int days = (this.toEdit.Value.Date - this.fromEdit.Value.Date).Days;
                if (days <= 0)
                {
                    return 0m;
                }
                double growth = Math.Pow(1 + (double)this.rateEdit.Value / 100 / 365, days) - 1;
                return Math.Round(this.amountEdit.Value * (decimal)growth, 2, MidpointRounding.AwayFromZero);
            }
        }
    }
}
