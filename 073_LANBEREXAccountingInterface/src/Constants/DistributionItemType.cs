/*
 * String keys naming each kind of distributable item. Every value is the fixed prefix
 * "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes." plus a kind name. The prefix's
 * last segment is plural, unlike this class name, so the values are not the full name of this
 * class.
 */
namespace LANBEREX.Accounting.Interface.Constants
{
    public class DistributionItemType
    {
        public const string Invoice = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.Invoice";
        public const string FileNote = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.FileNote";
        public const string TrustStatement = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.TrustStatement";
        public const string ControlledMoneyStatement = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.ControlledMoneyStatement";
        public const string InvoiceStatement = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.InvoiceStatement";
        public const string PreBillReport = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.PreBillReport";
        public const string CombinedLedgerReport = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.CombinedLedgerReport";
        /// <summary>
        /// The value ends in ControlledMoney, not ControlledMoneyTransaction as the field name
        /// does.
        /// </summary>
        public const string ControlledMoneyTransaction = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.ControlledMoney";
        /// <summary>
        /// The field spells Lodgment, but the value spells ReceiptLodgementForm.
        /// </summary>
        public const string ReceiptLodgmentForm = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.ReceiptLodgementForm";
        public const string FileCoverSheet = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.FileCoverSheet";
        public const string MatterDetailsReport = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.MatterDetailsReport";
        public const string ChequeRequisition = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.ChequeRequisition";
        public const string CreditNote = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.CreditNote";
    }
}
