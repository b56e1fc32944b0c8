/*
 * Defines the concrete settlement adjustment options that can be picked for a settlement item.
 * Each option is an ASettlementAdjustmentOption subclass that sets a display Name and an item
 * Class, and sometimes a fixed PayableBy. Each also builds its edit panel on first use and keeps
 * it in the inherited editPanel field. MakeVisible overrides lock computed fields in the shared
 * SettlementItemEditView and bind the panel's binding source to view.Target, so panel edits land
 * on the ConveyancingAdjustmentItem being edited. Calculation is split across overridable steps:
 * DoCalc guards run the base calculation only once the required inputs are set, MainCalc derives
 * Amount or day counts, and SetFinalValues and SetDescription fill in balances and text. The
 * apportionable options hand these steps to the base SetAllowsDays and
 * SetApportionableFinalValues.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CMS.Settlement.Client.Render;
using CMS.Settlement.Client.Views;

using SETTLE = CMS.Settlement.Shared.Constants.PaymentStatusTypes;
using SELLBY = CMS.Settlement.Shared.Constants.PayableByType;
using ITEMCLASS = CMS.Settlement.Shared.Constants.ItemClass;

namespace CMS.Settlement.Client.DataTypes
{
    /// <summary>
    /// Non-apportionable, vendor-paid, GST-excluded charge whose amount is a count times a unit
    /// price. MakeVisible and SaveSettings share a default price through the application settings.
    /// </summary>
    public class CaveatDischargeOption : ASettlementAdjustmentOption
    {
        public override string Name
        {
            get { return "Discharge of Caveats"; }
        }

        public override string PayableBy
        {
            get { return SELLBY.Vendor; }
        }

        public override string Class
        {
            get { return ITEMCLASS.NonApportionable; }
        }

        public override bool ExcludeFromGST
        {
            get { return true; }
        }

        public override Control EditPanel
        {
            get
            {
                // The panel is built once per option instance and reused on later calls;
                // DischargePanel receives "caveat" as its constructor argument.
                if (editPanel == null)
                    editPanel = new DischargePanel("caveat");
                return editPanel;
            }
        }

        public override void MakeVisible(SettlementItemEditView view)
        {
            base.MakeVisible(view);
            // Amount is computed rather than typed, so the chained assignment locks both it and
            // payable-for.
            view.payableForComboBoxEdit.ReadOnly = view.amountSpinEdit.ReadOnly = true;
            view.payableForComboBoxEditButton.Enabled = false;

            // Only a price of exactly zero is replaced by the saved default that SaveSettings
            // stores; any other price is kept.
            if (view.Target.PriceperMortgagetobeDischarged == default(decimal))
            {
                view.Target.PriceperMortgagetobeDischarged = Properties.Settings.Default.PricePerCaveatToDischarge;
            }

            (EditPanel as DischargePanel).adjustmentItemsBindingSource.DataSource = view.Target;
        }

        protected override ConveyancingAdjustmentItem MainCalc(ConveyancingAdjustmentItem item)
        {
            // Both inputs are required, and a missing one clears Amount to null so no stale total
            // remains. For example, 3 caveats at 150.00 give 450.00.
            if (item.MortgagestobeDischarged != null && item.PriceperMortgagetobeDischarged != null)
                item.Amount = item.MortgagestobeDischarged * item.PriceperMortgagetobeDischarged;
            else
                item.Amount = null;

            return item;

        }
        protected override ConveyancingAdjustmentItem SetDescription(ConveyancingAdjustmentItem item)
        {
            // Adds the plural "s" only when the count is above one, so counts of one, zero or null
            // all read "caveat". Currency is formatted with the current culture.
            item.Description = string.Format("{0} caveat{1} at {2:c2} per caveat.",
                                             item.MortgagestobeDischarged,
                                             item.MortgagestobeDischarged > 1 ? "s" : "",
                                             item.PriceperMortgagetobeDischarged);


            return item;
        }

        public override bool SaveSettings(ConveyancingAdjustmentItem item)
        {
            try
            {
                // Reading .Value throws on a null price. That exception, or a failing Save, is
                // caught and reported as false, so the method never throws.
                Properties.Settings.Default.PricePerCaveatToDischarge = item.PriceperMortgagetobeDischarged.Value;
                Properties.Settings.Default.Save();
                return true;
            }
            catch { return false; }
        }
    }

    /// <summary>
    /// Non-apportionable charge for occupying premises over a period, priced per day as one total
    /// with no vendor/purchaser split; PayableBy is not fixed here.
    /// </summary>
    public class OccupationFeesOption : ASettlementAdjustmentOption
    {
        public override string Name
        {
            get { return "Occupation Fees"; }
        }

        public override string Class
        {
            get { return ITEMCLASS.NonApportionable; }
        }

        public override Control EditPanel
        {
            get
            {
                // The RentPanel is built from the inherited view field on first use and then
                // reused.
                if (editPanel == null)
                    editPanel = new RentPanel(view);
                return editPanel;
            }
        }

        public override void MakeVisible(SettlementItemEditView view)
        {
            base.MakeVisible(view);
            view.payableForComboBoxEdit.ReadOnly = view.amountSpinEdit.ReadOnly = true;
            view.payableForComboBoxEditButton.Enabled = false;

            Label purchaserRentLabel = (EditPanel as RentPanel).purchaserRentLabel;
            SpinEdit purchaserRentSpin = (EditPanel as RentPanel).purchaserRentSpin;
            Label vendorRentLabel = (EditPanel as RentPanel).vendorRentLabel;
            SpinEdit vendorRentSpin = (EditPanel as RentPanel).vendorRentSpin;

            (EditPanel as RentPanel).owingOrPaidComboBoxEdit.Visible = (EditPanel as RentPanel).owingOrPaidLabel.Visible =
                vendorRentSpin.Visible = vendorRentLabel.Visible = purchaserRentLabel.Visible = purchaserRentSpin.Visible = false;

            (EditPanel as RentPanel).adjustmentItemsBindingSource.DataSource = view.Target;
        }

        public override ConveyancingAdjustmentItem DoCalc(ConveyancingAdjustmentItem item)
        {
            // MainCalc and SetDescription read .Value on both dates, so the base calculation is
            // skipped until all four fields are set, and the item is returned unchanged.
            if (item.RentPeriodStart != null && item.RentPeriodEnd != null
                && item.RentPeriod != null && item.RentPayable != null)
            {
                base.DoCalc(item);
            }
            return item;
        }

        protected override ConveyancingAdjustmentItem MainCalc(ConveyancingAdjustmentItem item)
        {
            decimal yearlyRent = PerDayRent(item);
            // The day count is inclusive of both ends: day 1 to day 10 gives 9 + 1 = 10 days. The
            // cast drops any partial day.
            int DaysInPeriod = (int)(item.RentPeriodEnd.Value - item.RentPeriodStart.Value).TotalDays + 1;


            // yearlyRent holds PerDayRent's result, which the description shows as the per-day
            // rate; for example, 10 days at 50.00 gives 500.00.
            item.Amount = yearlyRent * DaysInPeriod;

            return item;

        }

        protected override ConveyancingAdjustmentItem SetDescription(ConveyancingAdjustmentItem item)
        {
            // Recomputes the same inclusive day count and PerDayRent, so the text agrees with
            // Amount.
            item.Description = string.Format("{0} occupying premises from {1:dd/MM/yyyy} to {2:dd/MM/yyyy} at {3:c2} {4} ({5} days @ {6:c2} per day).",
                item.PayableBy, item.RentPeriodStart, item.RentPeriodEnd, item.RentPayable, item.RentPeriod, 
                (int)(item.RentPeriodEnd.Value - item.RentPeriodStart.Value).TotalDays + 1, PerDayRent(item));
            return item;
        }
    }

    /// <summary>
    /// Rental income taken by the vendor, split at the adjustment date into vendor and purchaser
    /// shares; OwingorPaid picks which share is settled.
    /// </summary>
    public class RentOption : ASettlementAdjustmentOption
    {
        public override string Name
        {
            get { return "Rental Income"; }
        }

        public override string Class
        {
            get { return ITEMCLASS.NonApportionable; }
        }

        public override string PayableBy
        {
            get { return SELLBY.Vendor; }
        }

        public override Control EditPanel
        {
            get
            {
                if (editPanel == null)
                    editPanel = new RentPanel(view);
                return editPanel;
            }
        }

        public override void MakeVisible(SettlementItemEditView view)
        {
            base.MakeVisible(view);
            // PayableBy is fixed to the vendor, so its combo is locked as well, and the split
            // controls are shown.
            view.payableForComboBoxEdit.ReadOnly = view.amountSpinEdit.ReadOnly =
            view.payableByComboEdit.ReadOnly = true;
            view.payableForComboBoxEditButton.Enabled = false;
            Label purchaserRentLabel = (EditPanel as RentPanel).purchaserRentLabel;
            ((EditPanel as RentPanel).purchaserRentSpin).Visible = (EditPanel as RentPanel).vendorRentLabel.Visible =
                ((EditPanel as RentPanel).vendorRentSpin).Visible = purchaserRentLabel.Visible = true;

            (EditPanel as RentPanel).adjustmentItemsBindingSource.DataSource = view.Target;
        }

        public override ConveyancingAdjustmentItem DoCalc(ConveyancingAdjustmentItem item)
        {
            // OwingorPaid is also required because SetFinalValues and SetDescription branch on it.
            if (item.RentPeriodStart != null && item.RentPeriodEnd != null
                && item.RentPeriod != null && item.RentPayable != null && item.OwingorPaid != null)
            {
                base.DoCalc(item);
            }
            return item;
        }

        protected override ConveyancingAdjustmentItem MainCalc(ConveyancingAdjustmentItem item)
        {
            decimal totalRentAmount = PerDayRent(item);
            int DaysInPeriod = (int)(item.RentPeriodEnd.Value - item.RentPeriodStart.Value).TotalDays + 1;

            // Amount is the whole period's rent, using the same inclusive day count as
            // OccupationFeesOption.
            item.Amount = totalRentAmount * DaysInPeriod;

            // Splits only when the adjustment date falls strictly between start and end. Otherwise
            // the day and share fields are not written here and keep whatever values they already
            // hold.
            if (item.AdjustmentDate.Date > item.RentPeriodStart.Value.Date && item.AdjustmentDate.Date < item.RentPeriodEnd.Value.Date)
            {
                // Vendor days exclude the adjustment day and purchaser days include it, so the two
                // sum to DaysInPeriod. For a period from day 1 to day 31 with adjustment on day
                // 11, the vendor gets 10 days and the purchaser 21.
                item.VendorAllowsDays = (int)(item.AdjustmentDate - item.RentPeriodStart.Value).TotalDays;
                item.PurchaserAllowsDays = (int)(item.RentPeriodEnd.Value - item.AdjustmentDate).TotalDays + 1;
                // Each share is the per-day amount times its days, rounded to cents with halves
                // away from zero; with Amount 3100 over 31 days the shares are 2100.00 and
                // 1000.00.
                item.PurchaserRentAdjustment = Math.Round((((item.Amount.Value / Convert.ToDecimal(DaysInPeriod)) * Convert.ToDecimal(item.PurchaserAllowsDays))), 2,
                    MidpointRounding.AwayFromZero);
                item.VendorRentAdjustment = Math.Round((((item.Amount.Value / Convert.ToDecimal(DaysInPeriod)) * Convert.ToDecimal(item.VendorAllowsDays))), 2,
                    MidpointRounding.AwayFromZero);
            }

            return item;
        }

        protected override ConveyancingAdjustmentItem SetFinalValues(ConveyancingAdjustmentItem item)
        {
            // Owing selects the vendor share and any other value selects the purchaser share;
            // ApplyUnitLotsCalculation then adjusts it before the balance is set.
            decimal? amountOwing = item.OwingorPaid == SETTLE.Owing ? item.VendorRentAdjustment : item.PurchaserRentAdjustment;
            amountOwing = ApplyUnitLotsCalculation(item, amountOwing);

            item = SetRentBalance(item, amountOwing);
            return item;
        }

        private ConveyancingAdjustmentItem SetRentBalance(ConveyancingAdjustmentItem item, decimal? amountOwing)
        {
            // Both pays-amounts are cleared first so switching between Owing and Paid leaves no
            // stale value on the other side; a null amountOwing leaves Balance unchanged.
            item.PurchaserPaysAmount = item.VendorPaysAmount = null;
            if (amountOwing != null)
            {
                if (item.OwingorPaid == SETTLE.Owing)
                {
                    // With an owing amount of 1000 and a manual adjustment of 5, the purchaser
                    // pays 1005 and the balance is 1005.
                    item.PurchaserPaysAmount = amountOwing + item.ManualAdjustment;
                    item.Balance = amountOwing + item.ManualAdjustment;
                }
                else
                {
                    item.VendorPaysAmount = amountOwing + item.ManualAdjustment;
                    // Paid negates the amount before the manual adjustment is added: 1000 with 5
                    // gives the vendor 1005 to pay and a balance of -995.
                    item.Balance = -amountOwing + item.ManualAdjustment;
                }
            }

            return item;
        }

        protected override ConveyancingAdjustmentItem SetDescription(ConveyancingAdjustmentItem item)
        {
            // Owing text runs from the period start to the adjustment date and Paid text from the
            // adjustment date to the end, with day counts matching the vendor and purchaser days
            // above. With a period from day 1 to day 31 and adjustment on day 11, that is 10 days
            // and 21 days.
            if (item.OwingorPaid == SETTLE.Owing)
                item.Description = string.Format("Owing rental income from {0:dd/MM/yyyy} to {1:dd/MM/yyyy} at {2:c2} {3} ({4} days @ {5:c2} per day).",
                    item.RentPeriodStart, item.AdjustmentDate < item.RentPeriodEnd ? item.AdjustmentDate : item.RentPeriodEnd, item.RentPayable, item.RentPeriod,
                    item.AdjustmentDate < item.RentPeriodEnd ? (int)(item.AdjustmentDate - item.RentPeriodStart.Value).TotalDays : (int)(item.RentPeriodEnd.Value - item.RentPeriodStart.Value).TotalDays + 1, PerDayRent(item));
            else
                item.Description = string.Format("Paid rental income from {0:dd/MM/yyyy} to {1:dd/MM/yyyy} at {2:c2} {3} ({4} days @ {5:c2} per day).",
                    item.AdjustmentDate > item.RentPeriodStart ? item.AdjustmentDate : item.RentPeriodStart, item.RentPeriodEnd, item.RentPayable, item.RentPeriod,
                    item.AdjustmentDate > item.RentPeriodStart ? (int)(item.RentPeriodEnd.Value - item.AdjustmentDate).TotalDays + 1 : (int)(item.RentPeriodEnd.Value - item.RentPeriodStart.Value).TotalDays + 1,
                    PerDayRent(item));

            return item;
        }
    }

    /// <summary>
    /// Apportionable item that uses ApportionablePanel and the base SetAllowsDays and
    /// SetApportionableFinalValues pair. The other apportionable options below, apart from
    /// OtherApportionableOption, differ from this one only in Name.
    /// </summary>
    public class CouncilRatesOption : ASettlementAdjustmentOption
    {
        public override string Name
        {
            get { return "Council Rates"; }
        }

        public override string Class
        {
            get { return ITEMCLASS.Apportionable; }
        }

        public override Control EditPanel
        {
            get
            {
                if (editPanel == null)
                    editPanel = new ApportionablePanel(view);
                return editPanel;
            }
        }
        protected override ConveyancingAdjustmentItem MainCalc(ConveyancingAdjustmentItem item)
        {

            item = SetAllowsDays(item);

            return item;
        }
        protected override ConveyancingAdjustmentItem SetFinalValues(ConveyancingAdjustmentItem item)
        {
            return SetApportionableFinalValues(item);
        }
    }

    public class WaterSewerageRatesOption : ASettlementAdjustmentOption
    {
        public override string Name
        {
            get { return "Water / Sewerage Rates"; }
        }

        public override string Class
        {
            get { return ITEMCLASS.Apportionable; }
        }

        public override Control EditPanel
        {
            get
            {
                if (editPanel == null)
                    editPanel = new ApportionablePanel(view);
                return editPanel;
            }
        }
        protected override ConveyancingAdjustmentItem MainCalc(ConveyancingAdjustmentItem item)
        {

            item = SetAllowsDays(item);
            return item;
        }
        protected override ConveyancingAdjustmentItem SetFinalValues(ConveyancingAdjustmentItem item)
        {
            return SetApportionableFinalValues(item);
        }

    }

    public class InsurancePremiumOption : ASettlementAdjustmentOption
    {
        public override string Name
        {
            get { return "Insurance Premium"; }
        }

        public override string Class
        {
            get { return ITEMCLASS.Apportionable; }
        }

        public override Control EditPanel
        {
            get
            {
                if (editPanel == null)
                    editPanel = new ApportionablePanel(view);
                return editPanel;
            }
        }
        protected override ConveyancingAdjustmentItem MainCalc(ConveyancingAdjustmentItem item)
        {

            item = SetAllowsDays(item);
            return item;
        }
        protected override ConveyancingAdjustmentItem SetFinalValues(ConveyancingAdjustmentItem item)
        {

            return SetApportionableFinalValues(item);
        }
    }

    public class LandTaxOption : ASettlementAdjustmentOption
    {
        public override string Name
        {
            get { return "Land Tax"; }
        }

        public override string Class
        {
            get { return ITEMCLASS.Apportionable; }
        }

        public override Control EditPanel
        {
            get
            {
                if (editPanel == null)
                    editPanel = new ApportionablePanel(view);
                return editPanel;
            }
        }

        protected override ConveyancingAdjustmentItem MainCalc(ConveyancingAdjustmentItem item)
        {
            item = SetAllowsDays(item);
            return item;
        }
        protected override ConveyancingAdjustmentItem SetFinalValues(ConveyancingAdjustmentItem item)
        {

            return SetApportionableFinalValues(item);
        }

    }

    public class LocalLandServicesOption : ASettlementAdjustmentOption
    {
        public override string Name
        {
            get { return "Local Land Services"; }
        }

        public override string Class
        {
            get { return ITEMCLASS.Apportionable; }
        }

        public override Control EditPanel
        {
            get
            {
                if (editPanel == null)
                    editPanel = new ApportionablePanel(view);
                return editPanel;
            }
        }

        protected override ConveyancingAdjustmentItem MainCalc(ConveyancingAdjustmentItem item)
        {
            item = SetAllowsDays(item);
            return item;
        }
        protected override ConveyancingAdjustmentItem SetFinalValues(ConveyancingAdjustmentItem item)
        {
            return SetApportionableFinalValues(item);
        }

    }

    public class StrataLevysOption : ASettlementAdjustmentOption
    {
        public override string Name
        {
            get { return "Strata Levy"; }
        }

        public override string Class
        {
            get { return ITEMCLASS.Apportionable; }
        }

        public override Control EditPanel
        {
            get
            {
                if (editPanel == null)
                    editPanel = new ApportionablePanel(view);
                return editPanel;
            }
        }

        protected override ConveyancingAdjustmentItem MainCalc(ConveyancingAdjustmentItem item)
        {
            item = SetAllowsDays(item);
            return item;
        }

        protected override ConveyancingAdjustmentItem SetFinalValues(ConveyancingAdjustmentItem item)
        {
            return SetApportionableFinalValues(item);
        }

    }

    /// <summary>
    /// Apportionable item whose label comes from the user's payable-for choice; it mounts its own
    /// panel and writes its own description.
    /// </summary>
    public class OtherApportionableOption : ASettlementAdjustmentOption
    {
        public override string Name
        {
            get { return "Other Apportionable"; }
        }

        public override string Class
        {
            get { return ITEMCLASS.Apportionable; }
        }

        public override Control EditPanel
        {
            get
            {
                // A cached panel of any other type is replaced by a new ApportionablePanel.
                if (editPanel == null || !(editPanel is ApportionablePanel))
                    editPanel = new ApportionablePanel(view);
                return editPanel;
            }
        }

        public override bool UpdatesCombo
        {
            get { return true; }
        }

        public override void MakeVisible(SettlementItemEditView view)
        {
            // Mounts the panel directly instead of calling base. Panel2 is cleared and refilled
            // only when this panel is not already there, so repeated calls keep the existing
            // panel.
            if (!view.apportionItemHoriSplitContainer.Panel2.Controls.Contains(EditPanel))
            {
                view.apportionItemHoriSplitContainer.Panel2.Controls.Clear();
                EditPanel.Dock = DockStyle.Fill;
                EditPanel.BringToFront();
                view.apportionItemHoriSplitContainer.Panel2.Controls.Add(EditPanel);
            }

            // Payable-for stays editable here because SetDescription prints it as the item's
            // label.
            view.payableByComboEdit.ReadOnly = true;
            view.amountSpinEdit.ReadOnly = true;

            (EditPanel as ApportionablePanel).adjustmentItemsBindingSource.DataSource = view.Target;
        }

        protected override ConveyancingAdjustmentItem MainCalc(ConveyancingAdjustmentItem item)
        {
            item = SetAllowsDays(item);
            return item;
        }

        protected override ConveyancingAdjustmentItem SetFinalValues(ConveyancingAdjustmentItem item)
        {
            return SetApportionableFinalValues(item);
        }

        protected override ConveyancingAdjustmentItem SetDescription(ConveyancingAdjustmentItem item)
        {
            // Reports one side only: the vendor when VendorAllowsDays is set, otherwise the
            // purchaser. For example, VendorAllowsDays of 12 ends with the SELLBY.Vendor text
            // followed by "allows 12 days".
            item.Description = string.Format("{0} {1:dd/MM/yyyy} to {2:dd/MM/yyyy}. {3} allows {4} days",
                item.PayableFor, item.PayPeriodStart, item.PayPeriodEnd, item.VendorAllowsDays == null ? SELLBY.Purchaser : SELLBY.Vendor,
                item.VendorAllowsDays == null ? item.PurchaserAllowsDays : item.VendorAllowsDays);

            return item;
        }
    }

    public class WaterAvailabilityOption : ASettlementAdjustmentOption
    {
        public override string Name
        {
            get { return "Water Availability"; }
        }

        public override string Class
        {
            get { return ITEMCLASS.Apportionable; }
        }

        public override Control EditPanel
        {
            get
            {
                if (editPanel == null)
                    editPanel = new ApportionablePanel(view);
                return editPanel;
            }
        }
        protected override ConveyancingAdjustmentItem MainCalc(ConveyancingAdjustmentItem item)
        {
            item = SetAllowsDays(item);
            return item;
        }

        protected override ConveyancingAdjustmentItem SetFinalValues(ConveyancingAdjustmentItem item)
        {
            return SetApportionableFinalValues(item);
        }
    }
}
