/*
 * Calculates a vendor-payable water-usage settlement adjustment from two meter readings, and
 * supplies its edit panel and description text. DoCalc passes one ConveyancingAdjustmentItem
 * through MainCalc, the base SetFinalValues and SetDescription in turn. MainCalc derives usage and
 * an average daily rate from the readings, then projects that rate forward to the adjustment date.
 * It prices both parts at one price per kL, or at two prices split at a tariff start date when the
 * second-period box is ticked. SetDescription then builds the summary from the fields MainCalc
 * filled.
 */
using System;
using System.Windows.Forms;
using CMS.Settlement.Client.Render;
using CMS.Settlement.Client.Views;
using CMS.Settlement.Shared.Constants;

namespace CMS.Settlement.Client.DataTypes.SettlementAdjustmentOptions
{
    public class SimpleWaterUsageOption : ASettlementAdjustmentOption
    {
        public override string Name => "Water Usage";

        public override string PayableBy => PayableByType.Vendor;

        public override string Class => ItemClass.NonApportionable;

        public override Control EditPanel
        {
            get
            {
                // The panel is created on first access and kept in the base field, so the cast and
                // binding in MakeVisible always reach the same panel instance.
                if (editPanel == null)
                {
                    editPanel = new SimpleWaterPanel();
                }

                return editPanel;
            }
        }

        public override void MakeVisible(SettlementItemEditView view)
        {
            base.MakeVisible(view);
            // Amount is written by MainCalc, so the user can edit neither it nor who it is payable
            // for. The panel's binding source is then pointed at view.Target, so the panel's
            // fields edit the item being calculated.
            view.payableForComboBoxEdit.ReadOnly = view.amountSpinEdit.ReadOnly = true;
            view.payableForComboBoxEditButton.Enabled = false;
            ((SimpleWaterPanel)EditPanel).adjustmentItemsBindingSource.DataSource = view.Target;
        }

        /// <summary>
        /// The order matters, because SetDescription reads fields that MainCalc sets, such as
        /// WaterExtraUsage, AverageDailyUsage and WaterSecondPeriodDaysInPeriod.
        /// </summary>
        public override ConveyancingAdjustmentItem DoCalc(ConveyancingAdjustmentItem item)
        {
            item = MainCalc(item);
            item = SetFinalValues(item);
            item = SetDescription(item);
            return item;
        }

        protected override ConveyancingAdjustmentItem MainCalc(ConveyancingAdjustmentItem item)
        {
            if (item == null)
            {
                return null;
            }
            // Each early return below leaves Amount and the later fields as they were. Missing
            // dates, a non-positive reading, negative usage or a non-positive day count therefore
            // produce no new charge.
            if (item.MeterReadingDate != null && item.LastReadingDate != null)
            {
                // Both dates are cut to midnight, so the difference is already a whole number of
                // days; for example, 1 Jan to 31 Jan gives 30.
                item.WaterDaysInPeriod = (int)Math.Ceiling((item.MeterReadingDate.Value.Date - item.LastReadingDate.Value.Date).TotalDays);
            }
            else
            {
                return item;
            }
            // A reading of zero on either side is treated the same as a missing reading.
            if (item.MeterReadingValue > 0 && item.LastReadingValue > 0)
            {
                item.VendorWaterUsage = item.MeterReadingValue - item.LastReadingValue;
            }
            else
            {
                return item;
            }
            if (item.VendorWaterUsage < 0)
            {
                item.VendorWaterUsage = 0;
                return item;
            }
            if (item.WaterDaysInPeriod <= 0)
            {
                item.WaterDaysInPeriod = 0;
                return item;
            }

            // Reached only with positive readings, non-negative usage and a positive day count.
            // Example: 90 kL over 30 days gives 3 kL a day.
            item.AverageDailyUsage = Convert.ToDecimal((item.VendorWaterUsage)) / Convert.ToDecimal(item.WaterDaysInPeriod);
            // This counts the days from the meter reading to the adjustment date. If the
            // adjustment date is earlier, the count is negative, and so are WaterExtraUsage and
            // the extra charge built from it.
            item.WaterDaysToAdj = (int)Math.Ceiling((item.AdjustmentDate - item.MeterReadingDate.Value.Date).TotalDays);
            item.WaterExtraUsage = Convert.ToDecimal(item.WaterDaysToAdj) * item.AverageDailyUsage;

            // Do second period calculation
            if (item.SecondPeriodCheckbox)
            {
                // The tariff start must lie between the last reading and the adjustment date.
                // Otherwise the method returns with the average and the extra usage set, but with
                // no new subtotals or Amount.
                if (item.SecondPeriodStartDate == null || item.SecondPeriodStartDate.Value.Date > item.AdjustmentDate || item.SecondPeriodStartDate.Value.Date < item.LastReadingDate.Value.Date)
                {
                    return item;
                }

                // WaterDaysInPeriod now means only the days at the first price, from the last
                // reading to the tariff start. The two-range description in SetDescription
                // multiplies by it in that sense.
                item.WaterDaysInPeriod = (int)Math.Ceiling((item.SecondPeriodStartDate.Value.Date - item.LastReadingDate.Value.Date).TotalDays);
                // Second-period days are counted the same way as the first-period days, so first
                // plus second equals the full reading period. Example: last reading 1 Jan, tariff
                // change 11 Jan, meter 21 Jan gives 10 first days and 10 second days.
                int calculatedSecondPeriodDays = (int)Math.Ceiling((item.MeterReadingDate.Value.Date - item.SecondPeriodStartDate.Value.Date).TotalDays);
                // When the tariff starts after the meter reading, no second-price days fall inside
                // the reading period. The first-price days then run past the meter date.
                calculatedSecondPeriodDays = calculatedSecondPeriodDays < 0 ? 0 : calculatedSecondPeriodDays;

                item.WaterSecondPeriodDaysInPeriod = calculatedSecondPeriodDays;
                // Example: at 3 kL a day, 10 days at 2.00 gives 60 and 10 days at 2.50 gives 75,
                // for a subtotal of 135.
                item.WaterFirstPeriodCharge = Convert.ToDecimal(item.PricePerKiloLitre) *
                                              (Convert.ToDecimal(item.AverageDailyUsage) * Convert.ToDecimal(item.WaterDaysInPeriod));
                item.WaterSecondPeriodCharge = Convert.ToDecimal(item.SecondPeriodPricePerKiloLitre) * (Convert.ToDecimal(item.AverageDailyUsage) * calculatedSecondPeriodDays);
                item.WaterSubtotal = item.WaterFirstPeriodCharge + item.WaterSecondPeriodCharge;

                //Sold expenses adjusted into first and second period 
                if (item.MeterReadingDate.Value.Date < item.SecondPeriodStartDate.Value.Date && item.SecondPeriodStartDate.Value.Date < item.AdjustmentDate.Date)
                {
                    item.WaterDaysToAdjFirstPeriod = (int)Math.Ceiling((item.SecondPeriodStartDate.Value.Date - item.MeterReadingDate.Value.Date).TotalDays);
                    // The two parts add up to the days to adjustment. Example: meter 21 Jan, change
                    // 25 Jan, adjustment 30 Jan gives 4 first-price days and 5 second-price days.
                    item.WaterDaysToAdjSecondPeriod = (int)Math.Ceiling(((item.AdjustmentDate.Date - item.SecondPeriodStartDate.Value.Date).TotalDays));
                    item.WaterExtraSubtotal =
                        (Convert.ToDecimal(item.SecondPeriodPricePerKiloLitre) *
                         Convert.ToDecimal(item.WaterDaysToAdjSecondPeriod) *
                         Convert.ToDecimal(item.AverageDailyUsage)) +
                        (Convert.ToDecimal(item.PricePerKiloLitre) *
                         Convert.ToDecimal(item.WaterDaysToAdjFirstPeriod) *
                         Convert.ToDecimal(item.AverageDailyUsage));
                }
                else
                {
                    // If the tariff starts on or before the meter reading, or on the adjustment
                    // date itself, all projected usage is charged at the second price.
                    item.WaterExtraSubtotal = (Convert.ToDecimal(item.SecondPeriodPricePerKiloLitre) * Convert.ToDecimal(item.WaterExtraUsage));

                }
            }
            else
            {
                // Single-price example: 90 kL at 2.00 gives 180, and 15 kL projected (3 kL a day
                // for 5 days) gives 30.
                item.WaterSubtotal = Convert.ToDecimal(item.PricePerKiloLitre) * Convert.ToDecimal(item.VendorWaterUsage);
                item.WaterExtraSubtotal = (Convert.ToDecimal(item.PricePerKiloLitre) * Convert.ToDecimal(item.WaterExtraUsage));
            }

            // Amount and WaterFinalTotal receive the same sum; in the example above, 180 + 30 =
            // 210.
            item.Amount = item.WaterFinalTotal = item.WaterSubtotal + item.WaterExtraSubtotal;
            return item;
        }

        protected override ConveyancingAdjustmentItem SetDescription(ConveyancingAdjustmentItem item)
        {
            // The description is cleared first, so a ticked second period with no start date ends
            // with an empty description.
            item.Description = string.Empty;
            if (!item.SecondPeriodCheckbox)
            {
                // Calling .Value on VendorWaterUsage and PricePerKiloLitre needs both to have
                // values. Each bracketed amount is rounded away from zero to two decimal places,
                // as in the other branches.
                item.Description = $"{item.LastReadingDate:dd/MM/yyyy} to {item.MeterReadingDate:dd/MM/yyyy}. {Math.Round(item.VendorWaterUsage.Value, 2, MidpointRounding.AwayFromZero)}kL at {item.PricePerKiloLitre:c2} per kL ({Math.Round((item.VendorWaterUsage.Value * item.PricePerKiloLitre.Value), 2, MidpointRounding.AwayFromZero):c2}). Plus {Math.Round(item.WaterExtraUsage, 2, MidpointRounding.AwayFromZero)}kL at {item.PricePerKiloLitre:c2} per kL ({Math.Round((item.WaterExtraUsage * item.PricePerKiloLitre.Value), 2, MidpointRounding.AwayFromZero):c2}) to Adjustment Date";
            }
            else
            {
                // A tariff start before the meter reading shows the reading period as two ranges.
                // The first range ends the day before the start date, and each kL figure is the
                // average rate times that part's days. A start on or after the meter reading
                // instead shows the whole reading period at the first price. The projected extra
                // is then split at the start date using raw DateTime differences, and the
                // bracketed total is the sum of the two rounded parts.
                if (item.SecondPeriodStartDate != null && item.SecondPeriodStartDate < item.MeterReadingDate)
                {
                    item.Description = $"{item.LastReadingDate:dd/MM/yyyy} to {item.SecondPeriodStartDate.Value.AddDays(-1):dd/MM/yyyy}. {Math.Round(Convert.ToDecimal(item.AverageDailyUsage) * Convert.ToDecimal(item.WaterDaysInPeriod), 2, MidpointRounding.AwayFromZero)}kL at {item.PricePerKiloLitre:c2} per kL ({Math.Round((Convert.ToDecimal(item.AverageDailyUsage) * Convert.ToDecimal(item.WaterDaysInPeriod)) * Convert.ToDecimal(item.PricePerKiloLitre), 2, MidpointRounding.AwayFromZero):c2}). {item.SecondPeriodStartDate.Value:dd/MM/yyyy} to {item.MeterReadingDate:dd/MM/yyyy}. {Math.Round(Convert.ToDecimal(item.AverageDailyUsage) * Convert.ToDecimal(item.WaterSecondPeriodDaysInPeriod), 2, MidpointRounding.AwayFromZero)}kL at {item.SecondPeriodPricePerKiloLitre:c2} per kL ({Math.Round(Convert.ToDecimal(item.AverageDailyUsage) * Convert.ToDecimal(item.WaterSecondPeriodDaysInPeriod) * Convert.ToDecimal(item.SecondPeriodPricePerKiloLitre), 2, MidpointRounding.AwayFromZero):c2}).  Plus {Math.Round(item.WaterExtraUsage, 2, MidpointRounding.AwayFromZero)}kL ({Math.Round(item.WaterExtraSubtotal, 2, MidpointRounding.AwayFromZero):c2}) to Adjustment Date";

                }
                else if (item.SecondPeriodStartDate != null)
                {
                    // The parts count their days the same way as the calculation, so the bracketed
                    // total adds up to the extra charge.
                    item.Description = $"{item.LastReadingDate:dd/MM/yyyy} to {item.MeterReadingDate:dd/MM/yyyy}. {Math.Round(item.VendorWaterUsage.Value, 2, MidpointRounding.AwayFromZero)}kL at {item.PricePerKiloLitre:c2} per kL ({Math.Round((item.VendorWaterUsage.Value * item.PricePerKiloLitre.Value), 2, MidpointRounding.AwayFromZero):c2}). Plus {Math.Round(item.WaterExtraUsage, 2, MidpointRounding.AwayFromZero)}kL to Adjustment Date at {item.PricePerKiloLitre:c2} per kL {item.MeterReadingDate:dd/MM/yyyy} to {item.SecondPeriodStartDate:dd/MM/yyyy} ({Math.Round(((decimal)(item.SecondPeriodStartDate.Value - item.MeterReadingDate.Value).TotalDays) * item.AverageDailyUsage * item.PricePerKiloLitre.Value, 2, MidpointRounding.AwayFromZero):c2}) and {item.SecondPeriodPricePerKiloLitre:c2} per kL {item.SecondPeriodStartDate:dd/MM/yyyy} to {item.AdjustmentDate:dd/MM/yyyy} ({Math.Round(((decimal)(item.AdjustmentDate - item.SecondPeriodStartDate.Value).TotalDays) * item.AverageDailyUsage * item.SecondPeriodPricePerKiloLitre.Value, 2, MidpointRounding.AwayFromZero):c2}). [Total extra {(Math.Round(((decimal)(item.AdjustmentDate - item.SecondPeriodStartDate.Value).TotalDays) * item.AverageDailyUsage * item.SecondPeriodPricePerKiloLitre.Value, 2, MidpointRounding.AwayFromZero) + Math.Round((decimal)(item.SecondPeriodStartDate.Value - item.MeterReadingDate.Value).TotalDays * item.AverageDailyUsage * item.PricePerKiloLitre.Value, 2, MidpointRounding.AwayFromZero)):c2}]";
                }
            }

            return item;
        }
    }
}
