/*
 * Holds the exact attribute-name strings used to read and write the fields of a conveyancing
 * adjustment item, such as its amounts, pay period, meter readings, tiered water prices, rent and
 * interest figures. Every member is a const string, so the compiler copies each value into the
 * code that uses it. A changed value only reaches other assemblies once they are rebuilt. Lookups
 * must match these spellings exactly, including spaces, hyphens and slashes.
 */
namespace CMS.Settlement.Shared.Constants
{
    /// <summary>
    /// This has different attributes then the 3.3.0 ConveyanceAdjustmentItemAttributeNames
    /// </summary>
    public class ConveyancingAdjustmentItemAttributeNames
    {
        public const string ManualAdjustment = "Manual Adjustment";
        public const string CoveredDays = "Covered Days";
        public const string PurchaserPaysAmount = "Purchaser Pays Amount";
        public const string VendorPaysAmount = "Vendor Pays Amount";
        public const string Name = "Name";
        public const string ID = "ID";
        public const string FKID = "FKID";
        public const string Class = "Class";
        public const string Type = "Type";
        public const string PayableBy = "Payable By";
        public const string PayableTo = "Payable To";
        public const string PayableFor = "Payable For";
        public const string Amount = "Amount";
        public const string OwingorPaid = "Owing or Paid";
        public const string PayPeriod = "Pay Period";
        public const string DatePaid = "Date Paid";
        public const string PayPeriodStart = "Pay Period Start";
        public const string PayPeriodEnd = "Pay Period End";
        public const string PayPeriodDays = "Pay Period Days";
        public const string Balance = "Balance";
        public const string AmountOutstanding = "Amount Outstanding";
        public const string ArearsInterest = "Arears/Interest";
        public const string GSTApplicable = "GST Applicable";
        public const string CreateCheque = "Create Cheque";
        public const string PurchaserAllowsDays = "Purchaser Allows Days";
        public const string VendorAllowsDays = "Vendor Allows Days";
        public const string UseUnitEntitlement = "Use Unit Entitlement";
        /// <summary>
        /// These two have much shorter stored names than their field names: the entitlement figures
        /// are stored under plain "Units" and "Lots".
        /// </summary>
        public const string UnitEntitlementUnits = "Units";
        public const string UnitEntitlementLots = "Lots";
        public const string LastReadingDate = "Last Reading Date";
        public const string LastReadingValue = "Last Reading Value";
        public const string MeterReadingDate = "Meter Reading Date";
        public const string MeterReadingValue = "Meter Reading Value";
        public const string AverageDailyUsage = "Average Daily Usage";
        public const string PricePerKiloLitre = "Price Per Kilo-Litre";

        /// <summary>
        /// Unlike the names around them, these three values have no spaces, so they must be written
        /// joined up exactly as here.
        /// </summary>
        public const string SecondPeriodPricePerKiloLitre = "SecondPeriodPricePerKiloLitre";
        public const string SecondPeriodStartDate = "SecondPeriodStartDate";
        public const string SecondPeriodCheckbox = "SecondPeriodCheckbox";

        public const string VendorWaterUsage = "Vendor Water Usage";
        /// <summary>
        /// Same string as the purchase-level MortgagestobeDischarged name, as are
        /// PurchaserPaysAmount and VendorPaysAmount above.
        /// </summary>
        public const string MortgagestobeDischarged = "Mortgages to be Discharged";
        public const string PriceperMortgagetobeDischarged = "Price per Mortgage to be Discharged";
        public const string RentPerDay = "Rent Per Day";
        public const string RentPeriodStart = "Rent Period Start";
        public const string RentPeriodEnd = "Rent Period End";
        public const string RentPayable = "Rent Payable";
        public const string RentPeriod = "Rent Period";
        public const string InterestPerAnnum = "Interest Per Annum";
        public const string InterestPeriodStart = "Interest Period Start";
        public const string InterestPeriodEnd = "Interest Period End";
        public const string InterestPayable = "Interest Payable";
        /// <summary>
        /// There are five volume tiers, each paired by number with a price constant below it; for
        /// example, Tier Two KL goes with Tier Two Price.
        /// </summary>
        public const string TierOneKL = "Tier One KL";
        public const string TierTwoKL = "Tier Two KL";
        public const string TierThreeKL = "Tier Three KL";
        public const string TierFourKL = "Tier Four KL";
        public const string TierFiveKL = "Tier Five KL";
        public const string TierOnePrice = "Tier One Price";
        public const string TierTwoPrice = "Tier Two Price";
        public const string TierThreePrice = "Tier Three Price";
        public const string TierFourPrice = "Tier Four Price";
        public const string TierFivePrice = "Tier Five Price";
        public const string SimpleWaterStartDate = "Simple Water Start Date";
        public const string SimpleWaterEndDate = "Simple Water End Date";
        public const string SimpleWaterUsage = "Simple Water Usage";
        public const string SimpleWaterRate = "Simple Water Rate";
        public const string Description = "Description";
        /// <summary>
        /// Same spelling as the ChequeID name on settlement cheques; Amount, Balance, Description
        /// and Payable To also match the cheque names.
        /// </summary>
        public const string ChequeID = "ChequeID";
    }
}
