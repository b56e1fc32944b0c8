/*
 * Wraps a Payment for display in the user interface. It derives display text from the payment
 * method, the linked transaction and the bank fields, and keeps the method object and its ID in
 * step when the method is set. SetEntityPaymentDetails copies an entity's preferred payment method
 * and bank details into the payment. Summary and LongSummary come from the wrapped Payment itself.
 */
using System;
using System.Text;

using LANBEREX.Accounting.Interface;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;

using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Library;
using SelbeRa.Accounting.Resources;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
	/// <summary>
	/// Payment decorated with formatting and extra information needed in the user interface.
	/// </summary>
	public class FormattedPayment : PaymentDecorator
	{
		/// <summary>
		/// Starts from a fresh, empty Payment so a new payment can be filled in through this
		/// wrapper.
		/// </summary>
		public FormattedPayment() : this(new Payment())
		{
		}

		public FormattedPayment(Payment inner) : base(inner)
		{
		}

		public override PaymentMethod PaymentMethod
		{
			get
			{
				return base.PaymentMethod;
			}
			// Setting the method also sets PaymentMethodID, with null giving ID 0. A clearance
			// date is kept only for EFT and cheque payments, so switching a cheque to a credit
			// card wipes it. Setting null returns early and leaves the date as it was.
			set
			{
				base.PaymentMethod = value;
				base.PaymentMethodID = value == null ? 0 : value.PaymentMethodID;
				if (value == null)
					return;
				if (PaymentMethod.PaymentMethodType != (short)PaymentMethodType.EFTPayment &&
					PaymentMethod.PaymentMethodType != (short)PaymentMethodType.ChequePayment)
					ClearanceDate = null;
			}
		}

		public virtual string TransactionDescription
		{
			get
			{
				if (Transaction == null)
					return null;
				return Transaction.Description;
			}
		}

		public virtual string PaymentTypeDisplayName
		{
			get
			{
				if (PaymentMethod == null)
					return null;
				// The method type is stored as a short and is cast to the enum to look up its
				// display name.
				return EnumUtils.GetDisplayName((PaymentMethodType)PaymentMethod.PaymentMethodType);
			}
		}

		public virtual string OtherEntityName
		{
			get
			{
				return Transaction != null ? Transaction.OtherEntityName : null;
			}
		}

		public virtual DateTime? TransactionDate
		{
			get
			{
				return Transaction != null ? Transaction.TransactionDate : null;
			}
		}

		public virtual string Reference
		{
			get
			{
				// The type decides which field holds the reference: cheque number, EFT number,
				// card number or IFT reference. Any other type falls back to Memo, and with no
				// method the result is null.
				string reference = null;
				if (PaymentMethod != null)
				{
					if (PaymentMethod.PaymentMethodType == (short)PaymentMethodType.ChequePayment)
						reference = ChequeNumber;
					else if (PaymentMethod.PaymentMethodType == (short)PaymentMethodType.EFTPayment)
						reference = EFTNumber;
					else if (PaymentMethod.PaymentMethodType == (short)PaymentMethodType.CreditCard)
						reference = CreditCardNumber;
					else if (PaymentMethod.PaymentMethodType == (short)PaymentMethodType.IFTPayment)
						reference = IFTReference;
					else
						reference = Memo;
				}
				return reference;
			}
		}

		/// <summary>
		/// Does nothing when the entity has no preferred method, so existing bank fields stay as
		/// they are. Null bank fields become empty strings. Only PaymentMethodID is set, not
		/// PaymentMethod, so the clearance-date rule in the PaymentMethod setter does not run.
		/// </summary>
		public void SetEntityPaymentDetails(Entity entity)
		{
			if (!entity.PreferredPaymentMethod.HasValue) return;

			BSBCode = entity.BSBCode != null ? entity.BSBCode : "";
			AccountNumber = entity.AccountNumber != null ? entity.AccountNumber : "";
			AccountName = entity.AccountName != null ? entity.AccountName : "";
			Institution = entity.FinancialInstitution != null ? entity.FinancialInstitution : "";
			this.PaymentMethodID = entity.PreferredPaymentMethod.Value;
		}

		public virtual string Summary
		{
			get { return Inner.GetShortSummary(); }
		}

		public virtual string LongSummary
		{
			get { return Inner.GetLongSummary(); }
		}

        
		/// <summary>
		/// Gives one line per non-empty field, in the order BSB, account number, account name,
		/// institution, each ending in a newline. For example, only BSB "123" and institution
		/// "Bank" give two lines. When all four are blank the result is an empty string.
		/// </summary>
		public string BankDetailsSummary
		{
			get
			{
				StringBuilder sb = new StringBuilder();

				if (!string.IsNullOrEmpty(BSBCode))
					sb.AppendLine(UIResources.BSBCode + ": " + BSBCode);

				if (!string.IsNullOrEmpty(AccountNumber))
					sb.AppendLine("Account Number: " + AccountNumber);

				if (!string.IsNullOrEmpty(AccountName))
					sb.AppendLine("Account Name: " + AccountName);

				if (!string.IsNullOrEmpty(Institution))
					sb.AppendLine("Institution: " + Institution);

				return sb.ToString();
			}
		}
	}
}
