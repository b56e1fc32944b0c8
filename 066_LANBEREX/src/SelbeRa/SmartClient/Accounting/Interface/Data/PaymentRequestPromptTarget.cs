/*
 * Serialisable holder of the data for a payment request. It covers payee and address, amount and
 * tax, payment method and cheque type, requisition type, requester and approver details, the
 * matter, and collection files with their storage IDs.
 */
using System;
using System.Collections.Generic;

namespace SelbeRa.SmartClient.Accounting.Interface.Data
{
	[Serializable]
	public class PaymentRequestPromptTarget
	{
		public string Address { get; set; }
		public decimal Amount { get; set; }
		public string BeingFor { get; set; }
		/// <summary>
		/// The file name and storage ID lists are separate properties, and both start out null.
		/// </summary>
		public List<string> CollectionFilenames { get; set; }
		public List<string> CollectionStorageIds { get; set; }
		public bool HoldUntilReleased { get; set; }
		public long? MatterID { get; set; }
		public LANBEREX.Accounting.Interface.Constants.PaymentMethodType PaymentMethod { get; set; }
		public LANBEREX.Accounting.Interface.Constants.ChequeType PaymentChequeType { get; set; }
		public string PaymentTo { get; set; }
		public DateTime RequiredOn { get; set; }
		public LANBEREX.Accounting.Interface.Constants.ChequeRequisitionTypeInfo RequisitionType { get; set; }
		public decimal Tax { get; set; }
		public string TaxCode { get; set; }
		public bool TaxInclusive { get; set; }
		public long RequesterUserID { get; set; }
		public LANBEREX.Accounting.Interface.Constants.ChequeRequisitionApprover ApproverType { get; set; }
		public long? ApproverUserID { get; set; }
		public string ApproverUserName { get; set; }
	}
}
