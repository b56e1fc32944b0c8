using System;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace SelbeRa.SmartClient.Accounting.Interface.BusinessEntities
{
	/// <summary>
	/// Represents an adjustment entry to add to a reconciliation.
	/// </summary>
	public class UIAdjustmentEntry : Decorator<AdjustmentEntryData>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UIAdjustmentEntry"/> class.
		/// </summary>
		/// <param name="inner">The inner.</param>
		public UIAdjustmentEntry(AdjustmentEntryData inner)
			: base(inner)
		{
			// An unallocated entry takes precedence. A journal entry is used only when its
			// transaction is also present, and otherwise the fields keep their defaults.
			if (inner.UnallocatedEntry != null)
			{
				AdjustmentType = ReconciliationAdjustmentType.Unallocated;
				IsDebit = inner.UnallocatedEntry.IsDebit;
				Amount = inner.UnallocatedEntry.Amount;
				OriginalDate = inner.UnallocatedEntry.OriginalDate;
				Memo = inner.UnallocatedEntry.Memo;
			}
			else
			{
				if (inner.JournalEntry != null && inner.Transaction != null)
				{
					AdjustmentType = ReconciliationAdjustmentType.GeneralLedger;
					IsDebit = inner.JournalEntry.IsDebit;
					Amount = inner.JournalEntry.Amount;
					Memo = inner.JournalEntry.Memo;
					// A journal entry has no date of its own, so the transaction date is used.
					OriginalDate = inner.Transaction.TransactionDate;
				}
			}
		}
		/// <summary>
		/// Gets the unallocated entry ID.
		/// </summary>
		/// <value>The unallocated entry ID.</value>
		public long? UnallocatedEntryID
		{
			get
			{
				return Inner.UnallocatedEntry == null ? null : Inner.UnallocatedEntry.UnallocatedEntryID;
			}
		}

		/// <summary>
		/// Gets the unallocated entry.
		/// </summary>
		/// <value>The unallocated entry.</value>
		public UnallocatedEntry UnallocatedEntry
		{
			get { return Inner.UnallocatedEntry; }
		}
		/// <summary>
		/// Gets or sets the original date.
		/// </summary>
		/// <value>The original date.</value>
		public DateTime OriginalDate { get; set; }
		/// <summary>
		/// Gets or sets the type of the adjustment.
		/// </summary>
		/// <value>The type of the adjustment.</value>
		public ReconciliationAdjustmentType AdjustmentType { get; set; }
		/// <summary>
		/// Gets or sets the memo.
		/// </summary>
		/// <value>The memo.</value>
		public string Memo { get; set; }
		/// <summary>
		/// Gets or sets the debit.
		/// </summary>
		/// <value>The debit.</value>
		public decimal? Debit
		{
			// Debit and Credit are two views of a single Amount; exactly one of them is non-null
			// at any time.
			get { return IsDebit ? Amount : null; }
			set
			{
				IsDebit = true;
				// A null value stores 0 but still switches the side to debit.
				Amount = value.GetValueOrDefault();
			}
		}
		/// <summary>
		/// Gets or sets the credit.
		/// </summary>
		/// <value>The credit.</value>
		public decimal? Credit
		{
			get { return IsDebit ? null : Amount; }
			set
			{
				IsDebit = false;
				Amount = value.GetValueOrDefault();
			}
		}
		/// <summary>
		/// Gets or sets the amount.
		/// </summary>
		/// <value>The amount.</value>
		public decimal Amount { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether this instance is debit.
		/// </summary>
		/// <value><c>true</c> if this instance is debit; otherwise, <c>false</c>.</value>
		public bool IsDebit { get; set; }
		/// <summary>
		/// Gets or sets the matter numbers.
		/// </summary>
		/// <value>The matter numbers.</value>
		public string MatterNumbers { get; set; }
	}
}
