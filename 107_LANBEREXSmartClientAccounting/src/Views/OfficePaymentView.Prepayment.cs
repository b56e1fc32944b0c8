/*
 * Builds a prepayment schedule that splits one account allocation over a chosen number of days or
 * months, and shows it in a grid. CalculatePrepayment first checks the allocation and the form. It
 * then reads the period from whichever radio button is checked and asks prepaymentController for
 * the dates and then for the schedule rows. Finally it replaces the contents of scheduleList and
 * refreshes the grid. The radio handlers switch which period field can be edited and clear the
 * other one. A supplier lookup by entity id also stores its result in the shared supplier field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class OfficePaymentView : RecordPaymentView,
                                     IOfficePaymentView
    {
        #region Dependency Injection

        /// <summary>
        /// The CompositeUI container fills this property, and TryGetSupplierByEntityID uses it to
        /// turn service results into Supplier entities.
        /// </summary>
        [ServiceDependency]
        public LANBEREX.Infrastructure.Interface.Services.IEntityTranslatorService EntityTranslatorService { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Prepayment

        private void CalculatePrepayment()
        {
            //Reset
            scheduleList.Clear();

            //VALIDATION
            if ((allocations == null || !allocations.Any() || allocations[0].AllocationTargetType.ToString() != allocationTargetType))
            {
                // This rejects an empty or null list, and a first allocation whose target type, as
                // a string, differs from allocationTargetType.
                MessageBox.Show("An Account type allocation must be selected to use the Prepayment feature", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Once this passes, exactly one allocation remains, so Single below finds it.
            if (allocations.Count > 1)
            {
                MessageBox.Show("Prepayments cannot be calculated for more than 1 item", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Both the base payment validation and the validation of every child control must
            // succeed.
            if (!base.Validate() || !ValidateChildren())
            {
                MessageBox.Show("Please correct the payment before calculating prepayments", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            //SETUP VARIABLES
            var allocation = allocations.Single();
            var accountname = allocation.TargetDisplayName;
            var accountid = allocation.Inner.AccountID.Value;
            var paymentamount = Convert.ToDecimal(allocation.AmountApplied);
            var prepaystartdate = Convert.ToDateTime(startDateEdit.EditValue);
            var dayslist = new List<DateTime>();
            // If neither radio button is checked, interval stays 0 and dayslist stays empty when
            // they reach the controller.
            var interval = 0;

            //Daily
            if (dailyRadioButton.Checked)
            {
                monthEdit.EditValue = "";

                if (string.IsNullOrEmpty(dayEdit.Text))
                {
                    MessageBox.Show("Please set the Daily Accrural Period", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Entries below 1 become 1, so an entry of 0 becomes 1. The value is written back
                // so the field shows the period actually used.
                interval = Math.Max(Convert.ToInt32(dayEdit.EditValue), 1);
                dayEdit.EditValue = interval;
                dayslist = prepaymentController.GetNumberOfDaysFromDate(prepaystartdate, interval);

                // For example, 100.00 over 3 days gives 33.33 per day. Three such amounts add up
                // to 99.99, not the full payment.
                var amount = Math.Round((paymentamount / interval), 2);
                dailyAmountSplitEdit.EditValue = amount;
            }

            //Monthly
            if (monthlyRadioButton.Checked)
            {
                dayEdit.EditValue = "";
                // Monthly mode shows no per-day split, so the stale daily amount is cleared.
                dailyAmountSplitEdit.EditValue = "";

                if (string.IsNullOrEmpty(monthEdit.Text))
                {
                    MessageBox.Show("Please set the Monthly Accrural Period", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                interval = Math.Max(Convert.ToInt32(monthEdit.EditValue), 1);
                monthEdit.EditValue = interval;
                dayslist = prepaymentController.GetNumberOfMonthsFromDate(prepaystartdate, interval);
            }

            try
            {
                // scheduleList was cleared at the start, so if the controller throws, it stays
                // empty and the message is shown.
                var newList = prepaymentController.CalculatePrepaymentAllocations(dayslist, paymentamount,
                                                                                  interval, accountname, accountid);
                scheduleList.Clear();
                scheduleList.AddRange(newList);
                allocationGridViewForPrepayment.RefreshData();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //Enable/disable the period fields for the money allocation
        private void monthlyRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Choosing a period mode is what enables calculation.
            monthEdit.Enabled = true;
            dayEdit.EditValue = "";
            dayEdit.Enabled = false;
            dailyAmountSplitEdit.EditValue = "";
            calculatePrepaymentButton.Enabled = true;
        }
        /// <summary>
        /// Unlike the monthly handler, this one leaves dailyAmountSplitEdit as it is; the next
        /// calculation overwrites it.
        /// </summary>
        private void dailyRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            dayEdit.Enabled = true;
            monthEdit.EditValue = "";
            monthEdit.Enabled = false;
            calculatePrepaymentButton.Enabled = true;
        }

        #endregion

        public FormattedSupplier TryGetSupplierByEntityID(long entityId)
        {
            // SingleOrDefault yields null when no supplier matches and throws if more than one is
            // returned. The result is kept in the supplier field as well as returned.
            supplier = _presenter.AccountingService.FindSuppliersByCriteria(
                new SupplierSearchCriteria { EntityID = entityId },
                new PageInfo(0, 1))
                .Select(sa =>
                    new FormattedSupplier(EntityTranslatorService.Translate<Supplier>(sa)))
                .SingleOrDefault();

            return supplier;
        }
    }
}
