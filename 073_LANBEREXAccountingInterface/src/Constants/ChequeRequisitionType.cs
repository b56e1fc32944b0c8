/*
 * Lists the kinds of cheque requisition with explicit values 0 to 34 and no gaps, so each value
 * stands for exactly one kind. Members 0-12 and 32-34 carry EnumInfo display text. Of these, 0-7
 * also give a description and a resource key for the display name, while 13-31 carry no EnumInfo
 * at all. MatterDisbursement is 0, so it is the value of any unset field of this type.
 */
using System;
using System.Linq;

using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    [Serializable]
	public enum ChequeRequisitionType
	{
		[EnumInfo("Matter Disbursement Payment", "Drawing a cheque with intention to bill the client later", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.ChequeRequisitionMatterDisbursement")]
		MatterDisbursement = 0,
        [EnumInfo("Matter Trust Payment", "Withdrawing credits from the trust ledger", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.ChequeRequisitionTrustLedger")]
        TrustLedger = 1,
        [EnumInfo("Matter Office Credits", "Withdrawing credits from the office ledger", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.ChequeRequisitionOfficeLedger")]
        OfficeLedger = 2,
        [EnumInfo("Office Expense Payment", "Internal office expense", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.ChequeRequisitionOfficeExpense")]
		OfficeExpense = 3,
        /// <summary>
        /// MatterDisbursementPurchase and OfficeExpensePurchase are the purchase counterparts of
        /// MatterDisbursement (0) and OfficeExpense (3).
        /// </summary>
        [EnumInfo("Matter Disbursement Purchase", "Record a matter disbursement as a puchase", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.ChequeRequisitionMatterDisbursementPurchase")]
        MatterDisbursementPurchase = 4,
        [EnumInfo("Office Expense Purchase", "Internal office expense as a purchase", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.ChequeRequisitionOfficeExpensePurchase")]
        OfficeExpensePurchase = 5,
		/// <summary>
		/// The two existing-AD kinds differ only in where the funds come from: office for 6 and
		/// trust for 7.
		/// </summary>
		[EnumInfo("Existing AD Office Payment", "Record a payment against an existing AD", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.ChequeRequisitionExistingADOfficePayment")]
		ExistingADOfficePayment = 6,
		[EnumInfo("Existing AD Trust Payment", "Record a payment against an existing AD from trust", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.ChequeRequisitionExistingADTrustPayment")]
		ExistingADTrustPayment = 7,
		/// <summary>
		/// From RefundPayment to Writeoff, members carry only a display name, with no description
		/// or resource key.
		/// </summary>
		[EnumInfo("Refund Payment")]
		RefundPayment = 8,
		[EnumInfo("Credit Card Charge")]
		CreditCardCharge = 9,
		[EnumInfo("Assurance")]
		Assurance = 10,
		[EnumInfo("Matter Receipt Reversal")]
		MatterReceiptReversal = 11,
		[EnumInfo("Write-off")]
		Writeoff = 12,
		// requisition types of another version, which its screens test for
		General = 13,
		/// <summary>
		/// These members keep explicit numbers, so 13 to 31 stay fixed even though none of them has
		/// display text.
		/// </summary>
		PurchaseRequisition = 14,
		PurchaseInvoice = 15,
		PurchaseCashPayment = 16,
		ADPayment = 17,
		ADInvoice = 18,
		OfficeInvoice = 19,
		SettlementDA = 20,
		JournalEntry = 21,
		Cheque = 22,
		DirectionToPay = 23,
		TrustInvestmentOrRedemption = 24,
		TrustDeposit = 25,
		TrustTaskCompleted = 26,
		PaymentAuthority = 27,
		PaymentCheque = 28,
		OfficeDeposit = 29,
		TrustDisbursement = 30,
		OfficeDisbursement = 31,
		// payment requisition kinds that 107's module actions pay (IssueChequeRequisitions): a trust
		// payment by funds transfer, a cheque to a debtor, a transfer to another matter
		[EnumInfo("EFT Payment")]
		RequisitionTypeEFT = 32,
		[EnumInfo("Debtor Cheque")]
		RequisitionTypeDebtorCheque = 33,
		[EnumInfo("Inter Matter Transfer")]
		RequisitionTypeInterMatter = 34
	}
}
