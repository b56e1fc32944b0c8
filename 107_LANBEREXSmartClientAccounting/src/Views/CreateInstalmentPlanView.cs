/*
 * Lets the user split an invoice's outstanding balance into an instalment plan, either by a fixed
 * instalment amount or by a number of instalments. InitView loads the invoice and a starting plan,
 * chooses the balance to divide and calls recalculateInstalments, which rebuilds InstalmentPlan
 * and the summary text. Later edits to the amount or the count run the calculation again, and
 * validateView enables OK only while the amount, count and start date pass. OK copies the start
 * date, days between and count into InstalmentPlan, then closes with DialogResult.OK; Cancel
 * closes with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class CreateInstalmentPlanView : BaseView
    {
        #region fields

        /// <summary>
        /// Kept from InitView; its ID goes into the rebuilt plan and its invoice date is the
        /// earliest start date validateView accepts.
        /// </summary>
        private FormattedInvoice _invoice;
        /// <summary>
        /// The sum being divided, which is also the upper limit for a single instalment amount in
        /// validateView.
        /// </summary>
        private decimal _invoiceBalance;

        #endregion

        #region public properties

        /// <summary>
        /// Set by the OK and Cancel handlers just before CloseView, so it holds the outcome once
        /// the view has closed.
        /// </summary>
        public DialogResult DialogResult { get; set; }

        /// <summary>
        /// Replaced by a new object on every recalculation; okButton_Click then overwrites three of
        /// its fields from the editors.
        /// </summary>
        public InvoiceInstalmentPlan InstalmentPlan { get; set; }

        #endregion

        public CreateInstalmentPlanView()
        {
            InitializeComponent();
        }

        public void InitView(FormattedInvoice invoice, InvoiceInstalmentPlan instalmentPlan)
        {
            if (invoice == null)
            {
                MessageBox.Show("This action can only be performed when an invoice has been selected", "Create Instalment Plan", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            _invoice = invoice;
            outstandingAmountTextEdit.EditValue = invoice.Balance;
            // The designer starts with amountCheckEdit checked, so this fires
            // instalmentNumberCheckEdit_CheckedChanged, which unchecks the amount option and shows
            // the count fields; the view therefore opens in number-of-instalments mode.
            instalmentNumberCheckEdit.Checked = true;
            startDateDateEdit.EditValue = instalmentPlan.StartDate;
            daysBetweenSpinEdit.EditValue = instalmentPlan.DaysBetween;
            instalmentNumberSpinEdit.EditValue = instalmentPlan.InstalmentNumber;

            // A plan whose TotalAmount is zero falls back to the invoice balance, for example 250,
            // or to 0 when the balance is null.
            if (instalmentPlan.TotalAmount == decimal.Zero)
                _invoiceBalance = invoice.Balance.HasValue ? invoice.Balance.Value : 0;
            else
                _invoiceBalance = instalmentPlan.TotalAmount;

            recalculateInstalments();
            
        }

        #region event handlers

        /// <summary>
        /// The DateTime cast holds because OK is enabled only after validateView has found a
        /// non-null start date.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            InstalmentPlan.StartDate = (DateTime) startDateDateEdit.EditValue;
            InstalmentPlan.DaysBetween = Convert.ToInt32(daysBetweenSpinEdit.EditValue);
            InstalmentPlan.InstalmentNumber = Convert.ToInt32(instalmentNumberSpinEdit.EditValue);
            
            DialogResult = DialogResult.OK;
            CloseView();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            CloseView();
        }

        /// <summary>
        /// The two radio handlers keep exactly one option checked. Each sets the other's Checked,
        /// which fires the other handler, and the chain stops once the value no longer changes.
        /// </summary>
        private void amountCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            instalmentNumberCheckEdit.Checked = !amountCheckEdit.Checked;
            switchInstalmentFields();
        }

        private void instalmentNumberCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            amountCheckEdit.Checked = !instalmentNumberCheckEdit.Checked;
            switchInstalmentFields();
        }


        private void instalmentNumberSpinEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (instalmentNumberSpinEdit.EditValue != null)
                recalculateInstalments();
        }

        /// <summary>
        /// Recalculates only when the whole view validates, so the calculation never receives a
        /// zero amount or one above the balance.
        /// </summary>
        private void instalmentAmountTextEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (validateView())
                recalculateInstalments();
        }

        /// <summary>
        /// Only revalidates; the start date reaches InstalmentPlan on the next recalculation or on
        /// OK.
        /// </summary>
        private void startDateDateEdit_EditValueChanged(object sender, EventArgs e)
        {
            validateView();
        }

        #endregion

        #region private methods

        private void switchInstalmentFields()
        {
            instalmentAmountLabelControl.Visible = amountCheckEdit.Checked;
            instalmentAmountTextEdit.Visible = amountCheckEdit.Checked;

            instalmentNumberLabelControl.Visible = instalmentNumberCheckEdit.Checked;
            instalmentNumberSpinEdit.Visible = instalmentNumberCheckEdit.Checked;
        }

        /// <summary>
        /// Clears old errors and then checks every rule without stopping at the first failure. The
        /// result is also written to okButton.Enabled. A missing count is reported on the amount
        /// editor.
        /// </summary>
        private bool validateView()
        {
            bool isValid = true;

            ErrorProvider.ClearErrors();

            if (instalmentAmountTextEdit.EditValue == null || (decimal) instalmentAmountTextEdit.EditValue == decimal.Zero)
            {
                ErrorProvider.SetError(instalmentAmountTextEdit, "Please enter an instalment amount");
                isValid = false;
            }
            else if ((decimal) instalmentAmountTextEdit.EditValue > _invoiceBalance)
            {
                ErrorProvider.SetError(instalmentAmountTextEdit, "Instalment amount cannot be higher than the outstanding balance on the invoice");
                isValid = false;
            }

            if (instalmentNumberSpinEdit.EditValue == null || Convert.ToInt32(instalmentNumberSpinEdit.EditValue) == 0)
            {
                ErrorProvider.SetError(instalmentAmountTextEdit,"Please enter the number of instalments");
                isValid = false;
            }

            // Compares dates only, so a start on the invoice day itself passes.
            if (startDateDateEdit.EditValue == null || _invoice.InvoiceDate.Date > ((DateTime) startDateDateEdit.EditValue).Date)
            {
                ErrorProvider.SetError(startDateDateEdit, "Start date must be the invoice date or later ('" + _invoice.InvoiceDate.ToShortDateString() + "')");
                isValid = false;
            }

            return okButton.Enabled = isValid;
        }

        /// <summary>
        /// In number mode, a balance of 1000 over 3 instalments gives 333.33 each, a remainder of
        /// 0.01 and a final payment of 333.34. In amount mode, 1000 at 300 gives a count of 3 and a
        /// final payment of 400.
        /// </summary>
        private void recalculateInstalments()
        {
            decimal lastInstalment = 0M;
            decimal instalment = 0M;
            int instalments = 0;

            if (amountCheckEdit.Checked)
            {
                instalment = decimal.Parse(instalmentAmountTextEdit.Text, System.Globalization.NumberStyles.Any);
                // An amount of zero or below divides by 1 instead, which avoids a division by
                // zero.
                instalments = (int) truncateValue(_invoiceBalance / (instalment <= 0 ? 1 : instalment), 0);
                instalmentNumberSpinEdit.EditValue = instalments;
                // This is the remainder left after whole instalments. For example, a balance of
                // 1000 at 300 gives 3 instalments and a remainder of 1000 % 900 = 100. A zero
                // instalment count or amount leaves nothing to divide by, so nothing is recalculated.
                if (instalment * instalments == decimal.Zero)
                    return;
                lastInstalment = _invoiceBalance % (instalment * instalments);
            }
            else
            {
                instalments = Convert.ToInt32(instalmentNumberSpinEdit.EditValue);
                if (instalmentNumberSpinEdit.Value == decimal.Zero)
                    return;
                instalment = _invoiceBalance / instalmentNumberSpinEdit.Value;
                instalment = truncateValue(instalment, 2);
                instalmentAmountTextEdit.EditValue = instalment;
                lastInstalment = _invoiceBalance - instalment*(instalmentNumberSpinEdit.Value);
            }

            InstalmentPlan = new InvoiceInstalmentPlan
                                 {
                                     InvoiceID = _invoice.InvoiceID,
                                     DaysBetween = (int) daysBetweenSpinEdit.Value,
                                     FinalPaymentAmount = instalment + lastInstalment,
                                     InstalmentAmount = instalment,
                                     InstalmentNumber = instalments,
                                     TotalAmount = _invoiceBalance,
                                     StartDate = startDateDateEdit.DateTime
                                 };

            // The count is reduced after the plan is built, so the plan keeps the full count while
            // the summary lists the regular instalments apart from the final one, for example "2
            // instalments @ 300.00 and a final payment of 400.00".
            if (lastInstalment > decimal.Zero)
                instalments -= 1;

            System.Text.StringBuilder result = new System.Text.StringBuilder();
            result.AppendLine("Instalment Plan" + Environment.NewLine);
            result.Append(string.Format("{0} instalment{1} ", instalments, (instalments == 1 ? "" : "s")));
            result.AppendLine("@ " + instalment.ToString("F2"));
            if (lastInstalment > decimal.Zero)
                result.Append("and a final payment of " + (instalment + lastInstalment).ToString("F2"));
            resultMemoEdit.Text = result.ToString();
            resultMemoEdit.Visible = true;
        }

        /// <summary>
        /// Drops digits beyond the given places without rounding. With 2 places the factor is 0.01,
        /// and 333.3333 minus (333.3333 % 0.01 = 0.0033) gives 333.33. With 0 places the factor is
        /// 1, so only whole units remain.
        /// </summary>
        private decimal truncateValue(decimal value, int places)
        {
            decimal factor = (decimal)Math.Pow(10, -1 * places);
            return value - value % factor;
        }

        #endregion

        #region service dependencies

        /// <summary>
        /// Filled in by the CompositeUI container when the view is built.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        #endregion
    }

}
