/*
 * Gives each kind of accounting event a fixed numeric code, grouped in ranges: the 1000s for
 * office events, the 2000s for trust events, and the 3000s for sales, purchase, credit, write-off
 * and journal events. Each member's EnumInfo supplies a display name and sometimes a description
 * or resource keys. The values run from 1000 to 3015, which fits within the short that
 * IAccountingEvent.EventType exposes. Event classes pass one of these members to their base
 * constructor.
 */
using System;
using System.Linq;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// Do not change these values once set!!!
    /// These values must be assigned consistently across all versions of the application and must coincide with the seed data for FinancialEventType .
    /// </summary>
	public enum AccountingEventType
	{
		//Office Accounts from here
		[EnumInfo("Paying a Matter Disbursement", "Paying in advance on behalf of client, and billing the client later.")]
		[Obsolete("Use OfficePayment instead, the processor will deal with the different types")]
		OfficePaymentForClient = 1000,
		
		[EnumInfo("Paying From Client's Credit")]
		[Obsolete("Use OfficePayment instead, the processor will deal with the different types")]
		OfficeRefundCreditToClient = 1001,
		
		[EnumInfo("Paying Office Expenses")]
		[Obsolete("Use OfficePayment instead, the processor will deal with the different types")]
		OfficePayingOfficeExpenses = 1002,
		
		[EnumInfo("Paying Disbursement")]
		[Obsolete("Use OfficePayment instead, the processor will deal with the different types")]
		OfficePayingDisbursement = 1003,
        
        /// <summary>
        /// The office range leaves gaps, at 1100 and 1200-1201, after the obsolete payment kinds
        /// 1000-1003. OfficePayment is the member that replaces those four.
        /// </summary>
        [EnumInfo("Office to Trust Transfer", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.OfficeToTrust", DescriptionKey = "SelbeRa.Accounting.Resources::UIResources.OfficeToTrust")]
        OfficeToTrustTransfer = 1100,

        [EnumInfo("Office Receipt")]
        OfficeReceipt = 1200,

        [EnumInfo("Office Payment")]
        OfficePayment = 1201,

		//Trust Accounts from here
		[EnumInfo("Trust to Office Transfer", "Trust to Office Transfer", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.TrustToOffice", DescriptionKey = "SelbeRa.Accounting.Resources::UIResources.TrustToOffice")]
		TrustToOfficeTransfer = 2000,

        /// <summary>
        /// TrustReceipt and TrustPayment are the types that TrustReceiptEvent and TrustPaymentEvent
        /// construct with. Each carries resource keys for its display name and its description.
        /// </summary>
        [EnumInfo("Trust Receipt", "Trust Receipt", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.TrustReceipt", DescriptionKey = "SelbeRa.Accounting.Resources::UIResources.TrustReceipt")]
        TrustReceipt = 2001,

        [EnumInfo("Trust Payment", "Trust Payment", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.TrustPayment", DescriptionKey = "SelbeRa.Accounting.Resources::UIResources.TrustPayment")]
        TrustPayment = 2002,

        /// <summary>
        /// Unlike the other trust members, this one has no resource keys, only literal display and
        /// description text. TrustOfficeInterestTransferEvent uses it.
        /// </summary>
        [EnumInfo("Trust to Office Interest Transfer", "Trust to Office Interest Transfer")]
        TrustToOfficeInterestTransfer = 2003,

		/// <summary>
		/// The 3000 range runs without gaps from Sale to DisbursementRequested. SaleEvent,
		/// WriteOffDisbursementEvent, WriteOffSalesEvent, UnlinkOfficeReceiptEvent and
		/// UnlinkDisbursementEvent each construct with one of these members.
		/// </summary>
		[EnumInfo("Sale", "Sale")]
		Sale = 3000,
		[EnumInfo("Purchase", "Purchase")]
		Purchase = 3001,
		[EnumInfo("ApplyCredit", "ApplyCredit")]
		ApplyCredit = 3002,
		[EnumInfo("BankDeposit")]
		BankDeposit = 3003,
		[EnumInfo("FinaliseSale")]
        FinaliseSale = 3004,
        [EnumInfo("IssueCredit")]
        IssueCredit = 3005,
        [EnumInfo("WriteOffDisbursement")]
        WriteOffDisbursement = 3006,
        [EnumInfo("WriteOffSale")]
        WriteOffSale = 3007,
        [EnumInfo("ApplyDebit")]
        ApplyDebit = 3008,
        [EnumInfo("IssueDebit")]
        IssueDebit = 3009,
        [EnumInfo("Apply Interest")]
        ApplyInterest = 3010,
        [EnumInfo("Unlink Receipt")]
        UnlinkOfficeReceipt = 3011,
        [EnumInfo("Controlled Money Transaction")]
        ControlledMoneyTransaction = 3012,
        [EnumInfo("General Journal")]
        GeneralJournal = 3013,
        [EnumInfo("Unlink Disbursement")]
        UnlinkDisbursement = 3014,
        // 107's trust receipt offers its name as the default reason
        [EnumInfo("Disbursement Requested")]
        DisbursementRequested = 3015,
    }
}
