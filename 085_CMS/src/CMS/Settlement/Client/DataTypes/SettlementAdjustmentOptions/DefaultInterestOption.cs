/*
 * Computes default interest that the purchaser pays on the amount due at settlement. DoCalc waits
 * until the period, rate and payer are set. MainCalc then derives the interest base, the day count
 * and the rounded amount, and pushes intermediate figures to the InterestPanel. SetDescription
 * reuses the interestBase field that MainCalc last stored on this instance, so MainCalc must run
 * before it for the text to match.
 */
using System;
using System.Windows.Forms;
using CMS.Settlement.Client.Render;
using CMS.Settlement.Client.Views;

using SELLBY = CMS.Settlement.Shared.Constants.PayableByType;
using ITEMCLASS = CMS.Settlement.Shared.Constants.ItemClass;

namespace CMS.Settlement.Client.DataTypes.SettlementAdjustmentOptions
{
    public class DefaultInterestOption : ASettlementAdjustmentOption
    {
        public override string Name
        {
            get { return "Default Interest"; }
        }

        public override string PayableBy
        {
            get { return SELLBY.Purchaser; }
        }

        public override string Class
        {
            get { return ITEMCLASS.NonApportionable; }
        }

        public override Control EditPanel
        {
            get
            {
                if (editPanel == null)
                    editPanel = new InterestPanel();
                return editPanel;
            }
        }

        /// <summary>
        /// Written by MainCalc and read by SetDescription. It keeps its last value whenever
        /// MainCalc skips the calculation.
        /// </summary>
        private decimal interestBase;

        public override void MakeVisible(SettlementItemEditView view)
        {
            base.MakeVisible(view);
            view.payableForComboBoxEdit.ReadOnly = view.amountSpinEdit.ReadOnly = true;
            view.payableForComboBoxEditButton.Enabled = false;
            (EditPanel as InterestPanel).adjustmentItemsBindingSource.DataSource = view.Target;
        }

        /// <summary>
        /// The period dates are read through .Value in MainCalc and SetDescription, so the base
        /// calculation waits until all four fields are set.
        /// </summary>
        public override ConveyancingAdjustmentItem DoCalc(ConveyancingAdjustmentItem item)
        {
            if (item.InterestPeriodEnd != null && item.InterestPeriodStart != null && item.InterestPerAnnum != null
                && item.PayableBy != null)
            {
                item = base.DoCalc(item);
            }
            return item;
        }

        protected override ConveyancingAdjustmentItem MainCalc(ConveyancingAdjustmentItem item)
        {
            // Nothing changes unless Amount, the rate, Purchase and its AmountDueonSettlement are
            // all set.
            if (item.Amount != null)
            {
                if (item.InterestPerAnnum != null && item.Purchase != null)
                {
                    if (item.Purchase.AmountDueonSettlement != null)
                    {
                        // A zero Amount bases interest on the full amount due. A nonzero Amount,
                        // such as the interest this method stored on an earlier run, is subtracted
                        // first.
                        interestBase = (item.Amount.Value == 0 ?
                                       item.Purchase.AmountDueonSettlement.Value :
                                       (item.Purchase.AmountDueonSettlement.Value - item.Amount.Value));
                        (EditPanel as InterestPanel).AmountDueAtSettlement = interestBase;

                        // Both ends are truncated to dates, so the difference is whole and the end
                        // day is excluded: day 1 to day 11 gives 10 days. An end before the start
                        // gives a negative count and so a negative amount.
                        int numberOfDays = (int)Math.Ceiling((item.InterestPeriodEnd.Value.Date - item.InterestPeriodStart.Value.Date).TotalDays);
                        (EditPanel as InterestPanel).NumberOfDays = numberOfDays;

                        // Annual percent divided by 100 and by 365.25, times base and days. The
                        // panel's EffectiveDailyRate receives this unrounded total. For 10% on
                        // 100,000 over 10 days this gives 273.785078....
                        decimal amount = (EditPanel as InterestPanel).EffectiveDailyRate = (item.InterestPerAnnum.Value / 100) / 365.25M * interestBase * numberOfDays;

                        // Rounds to cents with halves away from zero, so the example above becomes
                        // 273.79.
                        amount = decimal.Round(amount, 2, MidpointRounding.AwayFromZero);

                        // Amount and InterestPayable both hold the rounded interest.
                        item.InterestPayable = item.Amount = amount;
                    }
                }
            }
            return item;
        }

        protected override ConveyancingAdjustmentItem SetDescription(ConveyancingAdjustmentItem item)
        {
            // p2 and p6 format fractions as percentages, so 10 per annum shows as about 10.00% and
            // the daily rate as about 0.027379%. The day count repeats MainCalc's formula.
            item.Description = string.Format("{0:c2} at {1:p2} per annum ({2:p6} per day x {3} days)",
                interestBase,
                item.InterestPerAnnum / 100,
                item.InterestPerAnnum.Value / 100 / 365.25M,
                (int)Math.Ceiling((item.InterestPeriodEnd.Value.Date - item.InterestPeriodStart.Value.Date).TotalDays));
            return item;
        }
    }
}
