/*
 * Flat serializable record of one payment's details, with fields for cash, cheque, credit card,
 * EFT and foreign transfer payments side by side. Most fields tied to a single payment form are
 * nullable or strings and may be left empty. PaymentMethodID, TransactionID, Amount and the
 * payment and receipt statuses are non-nullable and always carry a value.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class PaymentData
	{
		/// <summary>
		/// Nullable, unlike TransactionID, which is a plain long and reads 0 when never set.
		/// </summary>
		[DataMember]
		public long? PaymentID { get;set; }

		[DataMember]
		public long? AccountID { get; set;}
		[DataMember]
		public string AccountName { get; set; }
		[DataMember]
		public string AccountNumber { get; set; }
		[DataMember]
		public decimal Amount { get; set;}
		[DataMember]
		public string BankBranch { get; set;}
		[DataMember]
		public string BSBCode { get; set;}
		/// <summary>
		/// Cash is split into nullable coins and notes; nothing here ties their sum to Amount.
		/// </summary>
		[DataMember]
		public decimal? CashCoins { get; set;}
		[DataMember]
		public decimal? CashNotes { get; set; }
		[DataMember]
		public string ChequeNumber { get; set;}
		/// <summary>
		/// Cheque status and type are raw short codes rather than enums, so this type does not
		/// limit their values.
		/// </summary>
		[DataMember]
		public short? ChequeStatus { get; set;}
		[DataMember]
		public short? ChequeType { get; set; }
		[DataMember]
		public DateTime? ClearanceDate { get; set;}
		[DataMember]
		public DateTime? CreditCardExpiry { get; set;}
		[DataMember]
		public string CreditCardName { get; set;}
		[DataMember]
		public string CreditCardNumber { get; set;}
		[DataMember]
		public string CreditCardType { get; set;}
		[DataMember]
		public int? DaysToClear { get; set;}
		[DataMember]
		public string Drawer { get; set;}
		[DataMember]
		public string EFTReference { get; set; }
		/// <summary>
		/// Unlike the short-coded statuses, the EFT process status is a typed nullable enum.
		/// </summary>
		[DataMember]
		public EftProcessStatus? EftProcessStatus { get;set; }
		[DataMember]
		public string Institution { get; set;}
		[DataMember]
		public DateTime? IssueDate { get; set;}
		[DataMember]
		public string Memo { get; set;}
		[DataMember]
		public string Payee { get; set;}
		[DataMember]
		public long PaymentMethodID { get; set;}
		[DataMember]
		public short? PaymentMethodType { get;set; }
		/// <summary>
		/// Payment and receipt statuses are non-nullable shorts, so they serialize as 0 when never
		/// set.
		/// </summary>
		[DataMember]
		public short PaymentStatus { get;set; }
		[DataMember]
		public short ReceiptStatus { get;set; }
		[DataMember]
		public string RequesterName { get; set;}
		[DataMember]
		public long TransactionID { get; set; }
		[DataMember]
		public string EFTNumber { get; set; }
		[DataMember]
		public string EFTBankReference { get; set; }
		[DataMember]
		public string EFTPurposeCode { get; set; }
		[DataMember]
		public string ForeignBank { get; set; }
		[DataMember]
		public string ForeignCurrency { get; set; }
		[DataMember]
		public string ForeignCountry { get; set; }
		[DataMember]
		public string IFTReference { get; set; }
		/// <summary>
		/// ForeignAmount and ExchangeRate are independent nullable values; nothing here derives
		/// either from Amount.
		/// </summary>
		[DataMember]
		public decimal? ForeignAmount { get; set; }
		[DataMember]
		public decimal? ExchangeRate { get; set; }
		[DataMember]
		public string SWIFTCode { get; set; }
	}
}
