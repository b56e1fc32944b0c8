/*
 * Adds two UI values to a reconciliation: the account name read through the inner account, and a
 * variance against a bank balance that the caller sets.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
	[DataContract]
	public class FormattedReconciliation: ReconciliationDecorator
	{
		public FormattedReconciliation(Reconciliation inner) : base(inner)
		{ }

		public virtual decimal Variance
		{
			// For example, an adjusted bank balance of 1,000 less a book balance of 950 gives 50.
			// AdjustedBankBalance is held only on this wrapper and is 0 until set.
			get { return AdjustedBankBalance - BookBalance; }
		}

		public virtual string AccountName
		{
			get { return Inner.Account.AccountName; }
		}

		public virtual decimal AdjustedBankBalance { get; set; }
	}
}
