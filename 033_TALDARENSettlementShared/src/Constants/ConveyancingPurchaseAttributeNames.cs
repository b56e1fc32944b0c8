/*
 * Lists the attribute names of a conveyancing purchase, covering matter details, key dates, price
 * and deposit figures, parties, property address, settlement arrangements and totals. Each name is
 * a const string, and the static constructor gathers 62 of the 67 into ConveyancingAttributesList.
 * Reading a const does not run the static constructor, because consts are copied in at compile
 * time; only touching ConveyancingAttributesList does. The five names left out of the list are
 * VendorAdjustmentTotal, PurchaserAdjustmentTotal, TotalDeposit, InitialDeposit and
 * BalanceDeposit.
 */
namespace CMS.Settlement.Shared.Constants
{
    /// <summary>
    /// This has different attributes then the 3.3.0 ConveyancePurchaseAttributeNames
    /// </summary>
    public class ConveyancingPurchaseAttributeNames
    {
        /// <summary>
        /// Runs once, before the first access to ConveyancingAttributesList. The consts it reads
        /// are compile-time values, so declaring them further down causes no ordering problem.
        /// </summary>
        static ConveyancingPurchaseAttributeNames()
        {
            // The order follows the declarations, except that TotalSalePrice comes before
            // DepositPaid and GSTonPrice. Code that walks the list therefore sees that order
            // rather than the field order.
            ConveyancingAttributesList = new string[]
            {
                AdjustmentItems,
                PurchaserPaysAmount,
                VendorPaysAmount,
                AmountDueonSettlement,
                SettlementChequeTotal,
                ID,
                MatterName,
                MatterNumber,
                CaseDate,
                ResponsiblePerson,
                ActingPerson,
                AssistingPerson,
                EstimatedFees,
                EstimatedDisbursements,
                Comment,
                AdjustmentDate,
                SettlementDate,
                ExchangeDate,
                CoolingOffDate,
                DateNotProceeding,
                MortgagestobeDischarged,
                CaveatstobeWithdrawn,
                PriceexGST,
                TotalSalePrice,
                DepositPaid,
                GSTonPrice,
                BalancePayableonSettlement,
                StampDuty,
                StampDutyDueDate,
                BuyerType,
                Ownership,
                Vendors,
                VendorSolicitor,
                VendorSolicitorContact,
                VendorNotes,
                PropertyType,
                BuildingName,
                LevelUnitShop,
                PropertyNumber,
                StreetName,
                Suburb,
                State,
                PostCode,
                Council,
                Parish,
                County,
                Lots,
                Area,
                RateAdjustmentWorksheet,
                SettlementPeriod,
                SettlementTime,
                SettlementPlace,
                SettlementCheques,
                Mortgagees,
                MortgageeSolicitor,
                MortgageeSolicitorContact,
                MortgageeNotes,
                Authorities,
                ChequeShortfall,
                DebtorBalance,
                MarginPercentage,
                GSTApplies
            };
        }

        /// <summary>
        /// Same string as SchemaConstants.CONVEYANCING_ADJUSTMENT_ITEM_P, the name under which a
        /// purchase holds its adjustment items.
        /// </summary>
        public const string AdjustmentItems = "Adjustment Items";
        public const string PurchaserPaysAmount = "Purchaser Pays Amount";
        public const string VendorPaysAmount = "Vendor Pays Amount";
        /// <summary>
        /// These two totals have no spaces in their values and are not in
        /// ConveyancingAttributesList.
        /// </summary>
        public const string VendorAdjustmentTotal = "VendorAdjustmentTotal";
        public const string PurchaserAdjustmentTotal = "PurchaserAdjustmentTotal";
        public const string AmountDueonSettlement = "Amount Due on Settlement";
        public const string SettlementChequeTotal = "Settlement Cheque Total";
        public const string ID = "ID";
        public const string MatterName = "Matter Name";
        public const string MatterNumber = "Matter Number";
        public const string CaseDate = "Case Date";
        public const string ResponsiblePerson = "Responsible Person";
        public const string ActingPerson = "Acting Person";
        public const string AssistingPerson = "Assisting Person";
        public const string EstimatedFees = "Estimated Fees";
        public const string EstimatedDisbursements = "Estimated Disbursements";
        public const string Comment = "Comment";
        public const string AdjustmentDate = "Adjustment Date";
        public const string SettlementDate = "Settlement Date";
        public const string ExchangeDate = "Exchange Date";
        public const string CoolingOffDate = "Cooling Off Date";
        public const string DateNotProceeding = "Date Not Proceeding";
        public const string MortgagestobeDischarged = "Mortgages to be Discharged";
        public const string CaveatstobeWithdrawn = "Caveats to be Withdrawn";
        public const string PriceexGST = "Price ex. GST";
        public const string DepositPaid = "Deposit Paid";
        public const string GSTonPrice = "GST on Price";
        public const string TotalSalePrice = "Total Sale Price";
        /// <summary>
        /// These three deposit names are declared but left out of ConveyancingAttributesList,
        /// unlike DepositPaid.
        /// </summary>
        public const string TotalDeposit = "Total Deposit";
        public const string InitialDeposit = "Initial Deposit";
        public const string BalanceDeposit = "Balance Deposit";
        public const string BalancePayableonSettlement = "Balance Payable on Settlement";
        public const string StampDuty = "Stamp Duty";
        public const string StampDutyDueDate = "Stamp Duty Due Date";
        public const string BuyerType = "Buyer Type";
        public const string Ownership = "Ownership";
        public const string Vendors = "Vendors";
        public const string VendorSolicitor = "Vendor Solicitor";
        public const string VendorSolicitorContact = "Vendor Solicitor Contact";
        public const string VendorNotes = "Vendor Notes";
        public const string PropertyType = "Property Type";
        public const string BuildingName = "Building Name";
        /// <summary>
        /// The value contains commas and spaces, "Level, Unit, Shop", and must be matched as a
        /// whole.
        /// </summary>
        public const string LevelUnitShop = "Level, Unit, Shop";
        public const string PropertyNumber = "Property Number";
        public const string StreetName = "Street Name";
        public const string Suburb = "Suburb";
        public const string State = "State";
        public const string PostCode = "Post Code";
        public const string Council = "Council";
        public const string Parish = "Parish";
        public const string County = "County";
        /// <summary>
        /// Same string as ConveyancingAdjustmentItemAttributeNames.UnitEntitlementLots.
        /// </summary>
        public const string Lots = "Lots";
        public const string Area = "Area";
        public const string RateAdjustmentWorksheet = "Rate Adjustment Worksheet";
        public const string SettlementPeriod = "Settlement Period";
        public const string SettlementTime = "Settlement Time";
        public const string SettlementPlace = "Settlement Place";
        public const string SettlementCheques = "Settlement Cheques";
        public const string Mortgagees = "Mortgagees";
        public const string MortgageeSolicitor = "Mortgagee Solicitor";
        public const string MortgageeSolicitorContact = "Mortgagee Solicitor Contact";
        public const string MortgageeNotes = "Mortgagee Notes";
        public const string Authorities = "Authorities";
        public const string ChequeShortfall = "Cheque Shortfall";
        public const string DebtorBalance = "Debtor Balance";
        /// <summary>
        /// MarginPercentage and GSTApplies are stored without spaces, unlike most names in this
        /// class.
        /// </summary>
        public const string MarginPercentage = "MarginPercentage";
        public const string GSTApplies = "GSTApplies";

        /// <summary>
        /// Filled once by the static constructor with 62 names; because the field is readonly, it
        /// cannot be pointed at another array after that.
        /// </summary>
        public static readonly string[] ConveyancingAttributesList;
    }
}
