/*
 * Defines the fixed choices offered for settlement adjustments: item classes, who pays, payment
 * status, pay period and the built-in adjustment kinds. SettlementAdjusterTypes builds one
 * SettlementAdjustmentInfo per built-in kind from ItemClass and PayableByType values. It collects
 * most of them, plus two separator entries, into TypesArray, which GetItem searches by display
 * name. GetCustomTypes reads further kinds at run time from a semicolon-separated string keyed by
 * context.
 */
using System;
using System.Linq;

namespace CMS.Settlement.Shared.Constants
{
    /// <summary>
    /// Known types for Settlement Adjustments.
    /// </summary>
    public static class ItemClass
    {
        /// <summary>
        /// These values become the ClassType of each built-in adjustment kind; the two separators
        /// use an empty class instead.
        /// </summary>
        public static string Apportionable = "Apportionable";
        public static string NonApportionable = "Non-Apportionable";
    }

    /// <summary>
    /// Widget shopfront value of Payable by. This flags the item has part of the vendor or the purchaser cheque.
    /// </summary>
    public static class PayableByType
    {
        public static string Vendor = "Vendor";
        public static string Purchaser = "Purchaser";
        /// <summary>
        /// Built after Vendor and Purchaser are set, so it holds the values they had when the class
        /// was first initialised.
        /// </summary>
        public static readonly string[] PayableByArray = new string[] { Vendor, Purchaser };
    }

    /// <summary>
    /// Basically this is a Widget ShopFront Item.
    /// </summary>
    [Obsolete("Use ASettlementAdjustmentOption instead")]
    public class SettlementAdjustmentInfo
    {
        /// <summary>
        /// In the built-in kinds, PayableBy is either a PayableByType value or empty when no payer
        /// is fixed. ClassType is an ItemClass value, or empty for the two separators.
        /// </summary>
        public string DisplayName;
        public string PayableBy;
        public string ClassType;

        public SettlementAdjustmentInfo(string displayName, string payableBy, string classType)
        {
            DisplayName = displayName;
            PayableBy = payableBy;
            ClassType = classType;
        }

        /// <summary>
        /// Returns DisplayName, so anything that shows the object as text shows its display name.
        /// </summary>
        public override string ToString() => DisplayName;
    }

    /// <summary>
    /// Widget shopfront value of Owing or Paid.
    /// Used in widget shop front comboboxes.
    /// </summary>
    public static class PaymentStatusTypes
    {
        public static string Paid = "Paid";
        public static string Owing = "Owing";
        public static string AdjustedAsPaid = "Adjusted as Paid";
        /// <summary>
        /// Lists Adjusted as Paid between Paid and Owing, which is not the declaration order.
        /// </summary>
        public static readonly string[] StatusArray = new string[] { Paid, AdjustedAsPaid, Owing };
    }

    /// <summary>
    /// Widget shopfront value of Pay Frequency/Period - how many times this is paid.
    /// </summary>
    public static class PeriodTypes
    {
        public const string Weekly = "Weekly";
        public const string Fortnightly = "Fortnightly";
        public const string Monthly = "Monthly";
        public const string Bimonthly = "Bimonthly";
        public const string Quarterly = "Quarterly";
        public const string Triannually = "Triannually";
        public const string Biannually = "Biannually";
        public const string Annually = "Annually";
        public const string Arbitrary = "Arbitrary";

        /// <summary>
        /// Keeps the declaration order, with Arbitrary last.
        /// </summary>
        public static readonly string[] PeriodTypesArray =
        {
            Weekly, Fortnightly, Monthly, Bimonthly, Quarterly, Triannually, Biannually, Annually, Arbitrary
        };
    }

    public static class SettlementAdjusterTypes
    {
        /// <summary>
        /// This is the prefix of the lookup key that GetCustomTypes builds.
        /// </summary>
        public const string SettlementAdjusterName = "SettlementAdjustmentWorksheet";
        public const string PayableToCombo = "PayableToCombo";

        /// <summary>
        /// Built-in kinds with an empty PayableBy leave the payer open; the rest fix it to Vendor
        /// or Purchaser.
        /// </summary>
        public static readonly SettlementAdjustmentInfo WaterAvailability =
            new SettlementAdjustmentInfo("Water Availability", string.Empty, ItemClass.Apportionable);

        public static readonly SettlementAdjustmentInfo General =
            new SettlementAdjustmentInfo("General", string.Empty, ItemClass.NonApportionable);

        public static readonly SettlementAdjustmentInfo WaterUsage =
            new SettlementAdjustmentInfo("Water Usage", PayableByType.Vendor, ItemClass.NonApportionable);
        public static readonly SettlementAdjustmentInfo MortgageDischarge =
            new SettlementAdjustmentInfo("Discharge of Mortgages", PayableByType.Vendor, ItemClass.NonApportionable);

        public static readonly SettlementAdjustmentInfo DefaultInterest =
            new SettlementAdjustmentInfo("Default Interest", PayableByType.Purchaser, ItemClass.NonApportionable);

        /// <summary>
        /// Declared but not placed in TypesArray, so GetItem("Tiered Water Usage") returns null.
        /// </summary>
        public static readonly SettlementAdjustmentInfo TieredWaterUsage =
            new SettlementAdjustmentInfo("Tiered Water Usage", PayableByType.Vendor, ItemClass.NonApportionable);

        public static readonly SettlementAdjustmentInfo OccupationFees =
            new SettlementAdjustmentInfo("Occupation Fees", string.Empty, ItemClass.NonApportionable);

        public static readonly SettlementAdjustmentInfo Rent =
            new SettlementAdjustmentInfo("Rental Income", PayableByType.Vendor, ItemClass.NonApportionable);

        public static readonly SettlementAdjustmentInfo CouncilRates =
            new SettlementAdjustmentInfo("Council Rates", string.Empty, ItemClass.Apportionable);

        public static readonly SettlementAdjustmentInfo WaterSewerageRates =
            new SettlementAdjustmentInfo("Water / Sewerage Rates", string.Empty, ItemClass.Apportionable);

        public static readonly SettlementAdjustmentInfo InsurancePremium =
            new SettlementAdjustmentInfo("Insurance Premium", string.Empty, ItemClass.Apportionable);

        public static readonly SettlementAdjustmentInfo LandTax =
            new SettlementAdjustmentInfo("Land Tax", string.Empty, ItemClass.Apportionable);

        public static readonly SettlementAdjustmentInfo LocalLandServices =
            new SettlementAdjustmentInfo("Local Land Services", string.Empty, ItemClass.Apportionable);

        public static readonly SettlementAdjustmentInfo StrataLevy =
            new SettlementAdjustmentInfo("Strata Levy", string.Empty, ItemClass.Apportionable);

        public static readonly SettlementAdjustmentInfo OtherApportionable =
            new SettlementAdjustmentInfo("Other Apportionable", string.Empty, ItemClass.Apportionable);

        /// <summary>
        /// Separator entries carry an empty PayableBy and ClassType and mark the start of each
        /// group in TypesArray.
        /// </summary>
        public static readonly SettlementAdjustmentInfo SeparatorAdjustable =
            new SettlementAdjustmentInfo("-Apportionable-", string.Empty, string.Empty);

        public static readonly SettlementAdjustmentInfo SeparatorNonAdjustable =
            new SettlementAdjustmentInfo("-Non Apportionable-", string.Empty, string.Empty);

        /// <summary>
        /// Must stay below every field it lists, because static initializers run in written order
        /// and any field declared after it would still be null when it is built. It holds 16
        /// entries: six non-apportionable kinds after their separator and eight apportionable kinds
        /// after theirs.
        /// </summary>
        public static readonly SettlementAdjustmentInfo[] TypesArray =
        {
            SeparatorNonAdjustable,
            General,
            WaterUsage,
            MortgageDischarge,
            DefaultInterest,
            OccupationFees,
            Rent,
            SeparatorAdjustable,
            CouncilRates,
            WaterSewerageRates,
            InsurancePremium,
            LandTax,
            LocalLandServices,
            StrataLevy,
            WaterAvailability,
            OtherApportionable,
        };

        /// <summary>
        /// Scans TypesArray in order with an exact, case-sensitive match on DisplayName and returns
        /// the first hit, or null when nothing matches. For example, "Council Rates" gives
        /// CouncilRates, "council rates" gives null, and "-Apportionable-" returns the separator
        /// entry.
        /// </summary>
        public static SettlementAdjustmentInfo GetItem(string text)
        {
            return TypesArray.Where(sat => sat.DisplayName == text).FirstOrDefault();
        }

        /// <summary>
        /// Gets the custom types of Settlement Adjustment widget items from a particular widget context.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string[] GetCustomTypes(string context)
        {
            // Builds the key from SettlementAdjusterName and the context; for example, context
            // "Sale" gives "SettlementAdjustmentWorksheet.Sale". It then splits the returned text
            // on semicolons, and because String.Split keeps empty pieces, "A;;B" yields three
            // entries with an empty middle one.
            return
                CMS.Ui.DataDriven.Render.ComboBoxDataSourceUtil.Instance.Get($"{SettlementAdjusterName}.{context}")
                    .Split(';').ToArray()
                ;
        }
    }
}
