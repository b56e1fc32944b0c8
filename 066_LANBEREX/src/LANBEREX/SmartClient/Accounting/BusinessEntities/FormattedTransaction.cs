/*
 * Wraps a transaction for journal editing. It wraps the journal entries, splits them into debit
 * and credit lists and flattens all ledger entries into one list. It also wraps the payment and
 * seeds rows added to JournalEntries with this transaction, the tax delegates and the
 * tax-inclusive flag. Changing IsTaxInclusive pushes the new value to every entry.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Library;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
	[DataContract]
	public class FormattedTransaction : TransactionDecorator
	{
		private BindingList<FormattedJournalEntry> debitEntries;
		private BindingList<FormattedJournalEntry> creditEntries;

		private BindingList<FormattedJournalEntry> journalEntries;
		private BindingList<FormattedLedgerEntry> ledgerEntries;
		private FormattedPayment formattedPayment;
		private string _journalName;
		private long _journalID;
		private string _matterNumbers;

		/// <summary>
		/// Both fields are serialized, and amounts start out as tax-inclusive.
		/// </summary>
		[DataMember] private decimal editAmount;
		[DataMember] private bool isTaxInclusive = true;

		/// <summary>
		/// Only the base decoration is done. The journal ID and all entry lists stay unset, so the
		/// list properties return null.
		/// </summary>
		public FormattedTransaction(Transaction inner, bool asDescriptor) : base(inner)
		{
		}

		public FormattedTransaction(Transaction inner) : base(inner)
		{
			_journalID = inner.JournalID;
			// The combined list is built first because the debit and credit queries read it
			// through JournalEntries.
			journalEntries = new BindingList<FormattedJournalEntry>((from je in inner.JournalEntries
																	 select new FormattedJournalEntry(je)).ToList());
			// Only the combined list creates new rows. The debit and credit lists are separate
			// copies made here, sharing the same entry objects, and they do not follow later
			// changes to JournalEntries.
			journalEntries.AddingNew += journalEntries_AddingNew;
			debitEntries = new BindingList<FormattedJournalEntry>((from je in JournalEntries
				where je.IsDebit
				select je).ToList());
			creditEntries = new BindingList<FormattedJournalEntry>((from je in JournalEntries
				where !je.IsDebit
				select je).ToList());
			// Takes the ledger entries of every journal entry plus the transaction's own, and
			// Union drops repeats among the raw entries before each is wrapped.
			ledgerEntries = new BindingList<FormattedLedgerEntry>((from le in JournalEntries.SelectMany(je => je.LedgerEntries).Union(inner.LedgerEntries)
			                                                       select new FormattedLedgerEntry (le)).ToList());
		}

		protected override void OnDecorate(Transaction inner)
		{
			base.OnDecorate(inner);
			if (inner.Payment != null)
				formattedPayment = new FormattedPayment(inner.Payment);
		}

		public override DateTime TransactionDate
		{
			get { return base.TransactionDate; }
			set
			{
				base.TransactionDate = value;
				NotifyPropertyChanged("OriginalDate");
			}
		}

		public virtual BindingList<FormattedJournalEntry> DebitJournalEntries
		{
			get { return debitEntries; }
		}

		public virtual BindingList<FormattedJournalEntry> CreditJournalEntries
		{
			get { return creditEntries; }
		}

		public BindingList<FormattedJournalEntry> JournalEntries
		{
			get { return journalEntries; }
		}

		public BindingList<FormattedLedgerEntry> LedgerEntries
		{
			get { return ledgerEntries; }
		}

		public string JournalName
		{
			get { return _journalName; }
			set
			{
				if (_journalName != value)
				{
					_journalName = value;
				}
			}
		}

		public string MatterNumbers
		{
			get { return _matterNumbers; }
			set
			{
				if (_matterNumbers != value)
				{
					_matterNumbers = value;
				}
			}
		}

		public virtual long? InvoiceID
		{
			get
			{
				// Walks the journal entries' own ledger entries in order and returns the first
				// non-null InvoiceID, or null when none has one.
				return
				    (from je in journalEntries
				     from le in je.LedgerEntries
				     select le.InvoiceID).FirstOrDefault(id => id != null);
			}
		}


		public virtual string PaymentTypeDisplayName
		{
			get
			{
				return Payment == null ? null :
					Payment.PaymentTypeDisplayName;
			}
		}

		public virtual string PaymentDisplayName
		{
			get
			{
				return Payment == null ? null :
					Payment.Summary;
			}
		}

		/// <summary>
		/// Hides the base Payment with the formatted type. A reference typed as the base class
		/// still sees the raw payment, and the setter keeps that raw payment in step.
		/// </summary>
		public new FormattedPayment Payment
		{
			get
			{
				return formattedPayment;
			}
			set
			{
				if (formattedPayment != value)
				{
					formattedPayment = value;
					base.Payment = value == null ? null : value.Inner;
				}
			}
		}

        /// <summary>
        /// These delegates are copied into each new row when it is created, so assigning them later
        /// does not change rows that already exist.
        /// </summary>
        public Func<long, decimal, decimal> TaxExpression { get; set; }

        public Func<long, decimal, decimal> TaxComponentExpression { get; set; }

		public virtual decimal EditAmount
		{
			get { return editAmount; }
			set
			{
				if (value != editAmount)
				{
					editAmount = value;
				}
			}
		}

		public virtual bool IsTaxInclusive
		{
			get { return isTaxInclusive; }
			set
			{
				if (isTaxInclusive != value)
				{
					isTaxInclusive = value;
					// Only entries already in JournalEntries are updated here; rows added later
					// take the flag from the AddingNew handler.
					foreach (var entry in JournalEntries)
						entry.IsTaxInclusive = isTaxInclusive;
				}
			}
		}

		private void journalEntries_AddingNew(object sender, AddingNewEventArgs e)
		{
			// Supplies the object that AddNew inserts. It takes its tax code of 1 and the current
			// delegates and flag from this transaction.
			e.NewObject = new FormattedJournalEntry()
							  {
								  Transaction = this,
								  TaxCode = 1,
                                  TaxExpression = TaxExpression,
                                  TaxComponentExpression = TaxComponentExpression,
								  IsTaxInclusive = isTaxInclusive,
							  };
		}
	}
}
