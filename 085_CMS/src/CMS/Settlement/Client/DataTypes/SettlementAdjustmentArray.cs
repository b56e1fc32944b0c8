/*
 * Lists the settlement adjustment kinds as option objects and holds their shared edit-panel and
 * calculation logic. GetItems builds fresh instances on each call, and GetItem finds one of them
 * by display name. Each option creates its edit panel lazily and docks it into the view's lower
 * split panel in MakeVisible. DoCalc computes an adjustment item by running MainCalc,
 * SetFinalValues and SetDescription in that order, so a subclass overrides only the step it
 * changes. The balance sign follows who paid: a vendor-paid amount is positive, and otherwise the
 * amount is negated.
 */
using CMS.Settlement.Client.DataTypes.SettlementAdjustmentOptions;
using CMS.Settlement.Client.Render;
using CMS.Settlement.Client.Views;
using CMS.Settlement.Shared.Constants;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static CMS.Settlement.Client.Render.SettlementItemEditView;

namespace CMS.Settlement.Client.DataTypes
{
    public static class SettlementAdjustmentArray
    {
        /// <summary>
        /// Defines all the items that can be displayed in the Items Listing View
        /// </summary>
        public static List<ASettlementAdjustmentOption> GetItems()
        {
            // Every call builds new option instances, so a panel cached in one instance is not
            // reused by the next call's list; entries keep the order written here.
            return new List<ASettlementAdjustmentOption>
            {
                new WaterAvailabilityOption(),
                new GeneralOption(),
                new SimpleWaterUsageOption(),
                new MortgageDischargeOption(),
                new CaveatDischargeOption(),
                new DefaultInterestOption(),

                new OccupationFeesOption(),
                new RentOption(),
                new CouncilRatesOption(),
                new WaterSewerageRatesOption(),
                new InsurancePremiumOption(),
                new LandTaxOption(),
                new LocalLandServicesOption(),
                new StrataLevysOption(),
                new OtherApportionableOption()
            };
        }

        internal static ASettlementAdjustmentOption GetItem(string value)
        {
            // The name must match exactly, and an unknown or null value gives null; the option
            // found is a fresh instance with no panel yet.
            return GetItems().FirstOrDefault(sao => sao.Name == value);
        }
    }
    public abstract class ASettlementAdjustmentOption
    {
        /// <summary>
        /// Filled by the EditPanel getter on first use and then reused for the life of this
        /// instance.
        /// </summary>
        protected Control editPanel;
        public abstract string Name { get; }
        public virtual string PayableBy => string.Empty;
        public virtual bool IsHeader => false;
        public abstract string Class { get; }
        public virtual bool ExcludeFromGST => false;
        public virtual bool UpdatesCombo => false;
        public virtual bool Obsolete => false;
        public virtual string ChequeDescription => Name;

        /// <summary>
        /// Null until MakeVisible has run once.
        /// </summary>
        protected SettlementItemEditView view { get; set; }

        public virtual Control EditPanel
        {
            get
            {
                if (editPanel == null)
                {
                    editPanel = new BlankControlPanel();
                }
                return editPanel;
            }
        }

        /// <summary>
        /// The base version stores nothing and reports success; overrides return false when saving
        /// fails.
        /// </summary>
        public virtual bool SaveSettings(ConveyancingAdjustmentItem item)
        {
            return true;
        }

        public virtual void MakeVisible(SettlementItemEditView view)
        {
            this.view = view;

            // When the panel is already shown it is left alone, so its state survives repeated
            // calls; otherwise Panel2 is emptied first so that it holds only this option's panel.
            if (!view.apportionItemHoriSplitContainer.Panel2.Controls.Contains(EditPanel))
            {
                view.apportionItemHoriSplitContainer.Panel2.Controls.Clear();
                EditPanel.Dock = DockStyle.Fill;
                EditPanel.BringToFront();

                view.apportionItemHoriSplitContainer.Panel2.Controls.Add(EditPanel);
            }

            // Apportionable amounts are computed, so the amount and payable fields are locked; the
            // cast means an apportionable option must supply an ApportionablePanel, or the
            // following call throws.
            if (Class == ItemClass.Apportionable)
            {
                view.amountSpinEdit.ReadOnly = view.payableForComboBoxEdit.ReadOnly = view.payableByComboEdit.ReadOnly = true;
                view.payableForComboBoxEditButton.Enabled = false;
                (EditPanel as ApportionablePanel).SetPurchaserSellerVisibility();
                (EditPanel as ApportionablePanel).adjustmentItemsBindingSource.DataSource = view.Target;

            }
        }

        public virtual ConveyancingAdjustmentItem DoCalc(ConveyancingAdjustmentItem item)
        {
            // The order matters: the description reads the values that the final-values step has
            // just set.
            item = MainCalc(item);
            item = SetFinalValues(item);
            item = SetDescription(item);

            return item;
        }
        protected virtual ConveyancingAdjustmentItem MainCalc(ConveyancingAdjustmentItem item)
        {
            return item;
        }

        protected virtual ConveyancingAdjustmentItem SetFinalValues(ConveyancingAdjustmentItem item)
        {
            decimal? AmountOwing = null;

            // Amount must be set before this runs, because reading Value on a null Amount throws.
            AmountOwing = item.Amount.Value;

            AmountOwing = ApplyUnitLotsCalculation(item, AmountOwing);

            item = SetBalance(item, AmountOwing);

            return item;

        }

        protected decimal? ApplyUnitLotsCalculation(ConveyancingAdjustmentItem item, decimal? amountOwing)
        {
            // A null UseUnitEntitlement flag counts as false, so the amount passes through
            // unscaled.
            if (item.UseUnitEntitlement ?? false)
            {

                if (item.UnitEntitlementLots != null &&
                    item.UnitEntitlementUnits != null &&
                     item.UnitEntitlementUnits != 0 &&
                     item.UnitEntitlementLots != 0)
                {
                    // Scales by units over lots, e.g. 25 units of 1000 lots gives 0.025, so 2000
                    // becomes 50. The check is on both units and lots being non-zero.
                    decimal? ord = (item.UnitEntitlementUnits.Value / (decimal)item.UnitEntitlementLots.Value);

                    // A null amount stays null after scaling.
                    amountOwing = amountOwing * ord;
                }
            }

            return amountOwing;
        }
        /// <summary>
        /// Sets the correct balance based on vendor paid or purchaser paid
        /// </summary>
        protected ConveyancingAdjustmentItem SetBalance(ConveyancingAdjustmentItem item, decimal? amountOwing)
        {
            // reset all, safety first
            item.PurchaserPaysAmount = item.VendorPaysAmount = null;

            // A null amount leaves both pay amounts null and Balance unchanged.
            if (amountOwing != null)
            {
                // With an amount of 100 and a manual adjustment of 10, the vendor-paid case gives
                // PurchaserPaysAmount 110 and Balance 110; otherwise it gives VendorPaysAmount 110
                // and Balance -90.
                if (item.VendorPaid)
                {
                    item.PurchaserPaysAmount = amountOwing + item.ManualAdjustment;
                    item.Balance = (amountOwing + item.ManualAdjustment);
                }
                else
                {
                    item.VendorPaysAmount = amountOwing + item.ManualAdjustment;
                    item.Balance = (-amountOwing + item.ManualAdjustment);
                }
            }

            return item;
        }

        protected virtual ConveyancingAdjustmentItem SetDescription(ConveyancingAdjustmentItem item)
        {

            // Dates use the dd/MM/yyyy format; a set VendorAllowsDays names the vendor and its
            // days, otherwise the purchaser and PurchaserAllowsDays are shown.
            item.Description = $"{item.PayPeriodStart:dd/MM/yyyy} to {item.PayPeriodEnd:dd/MM/yyyy}. " +
                $"{(item.VendorAllowsDays == null ? PayableByType.Purchaser : PayableByType.Vendor)} allows {(item.VendorAllowsDays == null ? item.PurchaserAllowsDays : item.VendorAllowsDays)} days";
            return item;
        }

        protected static decimal PerDayRent(ConveyancingAdjustmentItem item)
        {
            // Weekly and fortnightly periods divide by 7 or 14 days, month-based periods record
            // their length in months, and any other value uses the inclusive day count between the
            // rent period dates, which must both be set.
            int periodDays = 1;
            int? forwardPeriodDivider = null;

            switch (item.RentPeriod)
            {
                case "Weekly":
                    periodDays = 7;
                    break;
                case "Fortnightly":
                    periodDays = 14;
                    break;
                case "Monthly":
                    forwardPeriodDivider = 1;
                    break;
                case "Bimonthly":
                    forwardPeriodDivider = 2;
                    break;
                case "Quarterly":
                    forwardPeriodDivider = 3;
                    break;
                case "Triannually":
                    forwardPeriodDivider = 4;
                    break;
                case "Biannually":
                    forwardPeriodDivider = 6;
                    break;
                case "Annually":
                    forwardPeriodDivider = 12;
                    break;
                default:
                    periodDays = (int)(item.RentPeriodEnd - item.RentPeriodStart).Value.TotalDays + 1;
                    break;
            }

            decimal perDayRent = 0;

            if (forwardPeriodDivider != null)
            {
                // Converts to a yearly rate and then to a per-day rate over 365 days, for example
                // a quarterly rent of 3000 gives 3000 / 3 * 12 / 365, about 32.88.
                perDayRent = item.RentPayable.Value / forwardPeriodDivider.Value * 12 / 365;
            }
            else
            {
                // For a custom ten-day range with rent of 1000, the inclusive count of 10 gives
                // 100 per day.
                perDayRent = item.RentPayable.Value / periodDays;
            }

            return perDayRent;
        }

        protected ConveyancingAdjustmentItem SetAllowsDays(ConveyancingAdjustmentItem item)
        {
            // If any of the three dates is missing, both day counts are cleared.
            if (item.PayPeriodEnd == null || item.AdjustmentDate == null || item.PayPeriodStart == null)
            {
                item.PurchaserAllowsDays = item.VendorAllowsDays = null;
            }
            else
            {
                if (item.VendorPaid)
                {
                    // Counts from the later of the adjustment date and the period start up to the
                    // period end, exclusive of the start; for a period of days 1 to 365 with
                    // adjustment on day 100 this gives 265.
                    item.PurchaserAllowsDays = (int)(item.PayPeriodEnd.Value.Date - (item.Purchase.AdjustmentDate.Value.Date < item.PayPeriodStart.Value.Date ? item.PayPeriodStart.Value.Date : item.AdjustmentDate.Date)).TotalDays;
                    item.VendorAllowsDays = null;
                }
                else
                {
                    // Counts inclusively from the period start, so adjustment on day 100 of a
                    // period starting on day 1 gives 100.
                    item.VendorAllowsDays = (int)(item.AdjustmentDate.Date - item.PayPeriodStart.Value.Date).TotalDays + 1;
                    item.PurchaserAllowsDays = null;
                }
            }

            return item;
        }

        protected ConveyancingAdjustmentItem SetApportionableFinalValues(ConveyancingAdjustmentItem item)
        {
            decimal? AmountOwing = null;

            if (item.Amount != null && item.PayPeriodEnd != null && item.PayPeriodStart != null && item.AdjustmentDate != null)
            {
                // The period is inclusive, so an end date one day before the start gives 0 and
                // anything earlier gives a negative count.
                decimal period = (decimal)(item.PayPeriodEnd.Value.Date - item.PayPeriodStart.Value.Date).TotalDays + 1;

                item.CoveredDays = period;

                if (period == 0)
                {
                    AmountOwing = 0;
                }
                else if (period < 0)
                {
                    AmountOwing = null;
                }
                else
                {
                    decimal numerator = item.Amount.Value;
                    // Reads the day counts that SetAllowsDays sets; a null count makes the amount
                    // null, so SetBalance then leaves both pay amounts null.
                    decimal? dom = item.VendorPaid ? item.PurchaserAllowsDays : item.VendorAllowsDays;
                    decimal? denominator = dom == null ? null : dom;

                    decimal? amount = numerator * denominator;
                    // For example, an amount of 1000 over a 100-day period with 25 allowed days
                    // gives 250.
                    amount = amount / period;

                    AmountOwing = amount;

                }

                if (AmountOwing != null)
                {
                    // Rounding happens before unit-entitlement scaling, so the scaled result is
                    // not rounded again.
                    AmountOwing = Decimal.Round(AmountOwing.Value, 2, MidpointRounding.AwayFromZero);
                }
            }
            else
            {
                // Missing inputs leave the item untouched, including its balance and pay amounts.
                return item;
            }

            AmountOwing = ApplyUnitLotsCalculation(item, AmountOwing);

            item = SetBalance(item, AmountOwing);

            // Arrears interest is added to the raw amount, not to the apportioned one.
            item.AmountOutstanding = item.Amount + item.ArearsInterest;


            return item;
        }

        public override string ToString()
        {
            // Controls that display objects through ToString show the option's name.
            return Name;
        }
    }
    /// <summary>
    /// A free-form, non-apportionable item whose description is just the payable-for text and whose
    /// manual adjustment cannot be edited.
    /// </summary>
    public class GeneralOption : ASettlementAdjustmentOption
    {
        public override string Name
        {
            get { return "General"; }
        }

        public override string Class => ItemClass.NonApportionable;
        public override bool UpdatesCombo => true;

        public override Control EditPanel
        {
            get
            {
                if (editPanel == null)
                {
                    editPanel = new BlankControlPanel();

                }
                return editPanel;
            }
        }

        public override void MakeVisible(SettlementItemEditView view)
        {
            base.MakeVisible(view);
            // Runs after the base call so that this lock is not undone by it.
            view.manualAdjustmentSpinEdit.ReadOnly = true;
        }

        protected override ConveyancingAdjustmentItem SetDescription(ConveyancingAdjustmentItem item)
        {

            item.Description = item.PayableFor;
            return item;
        }
    }
    public class MortgageDischargeOption : ASettlementAdjustmentOption
    {
        public override string Name
        {
            get { return "Discharge of Mortgages"; }
        }
        public override string PayableBy => PayableByType.Vendor;
        public override string Class => ItemClass.NonApportionable;
        public override bool ExcludeFromGST => true;

        public override Control EditPanel
        {
            get
            {
                if (editPanel == null)
                {
                    editPanel = new DischargePanel("mortgage");

                }
                return editPanel;
            }
        }
        public override void MakeVisible(SettlementItemEditView view)
        {
            base.MakeVisible(view);
            view.payableForComboBoxEdit.ReadOnly = view.amountSpinEdit.ReadOnly = true;
            view.payableForComboBoxEditButton.Enabled = false;

            // Only a price of exactly 0 is replaced with the saved default; a null price is left
            // as it is.
            if (view.Target.PriceperMortgagetobeDischarged == 0)
            {
                view.Target.PriceperMortgagetobeDischarged = Properties.Settings.Default.PricePerMortgageToDischarge;
            }

            (EditPanel as DischargePanel).adjustmentItemsBindingSource.DataSource = view.Target;

        }
        protected override ConveyancingAdjustmentItem MainCalc(ConveyancingAdjustmentItem item)
        {

            if (item.MortgagestobeDischarged != null && item.PriceperMortgagetobeDischarged != null)
            {
                // Two mortgages at 150 each give an Amount of 300; if either input is null, Amount
                // is cleared.
                item.Amount = item.MortgagestobeDischarged * item.PriceperMortgagetobeDischarged;
            }
            else
            {
                item.Amount = null;
            }

            return item;
        }

        protected override ConveyancingAdjustmentItem SetDescription(ConveyancingAdjustmentItem item)
        {

            // The plural "s" appears only for counts above 1, and the price uses the current
            // culture's currency format with two decimals.
            item.Description = string.Format("{0} mortgage{1} at {2:c2} per mortgage.", item.MortgagestobeDischarged, (item.MortgagestobeDischarged > 1 ? "s" : ""), item.PriceperMortgagetobeDischarged);

            return item;
        }
        public override bool SaveSettings(ConveyancingAdjustmentItem item)
        {
            try
            {
                // Stores this price as the default for later items; a null price throws on Value,
                // and that error, like any failure while saving, ends in the catch and returns
                // false.
                Properties.Settings.Default.PricePerMortgageToDischarge = item.PriceperMortgagetobeDischarged.Value;
                Properties.Settings.Default.Save();

                return true;
            }
            catch
            {
                return false;
            }
        }

    }
}
