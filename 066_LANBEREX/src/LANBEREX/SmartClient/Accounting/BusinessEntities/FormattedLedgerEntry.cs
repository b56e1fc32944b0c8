/*
 * Wraps a LedgerEntry for ledger views. Decoration builds wrappers for the ledger, for the matter
 * reached through the ledger's accounting matters, and, for debit entries with an invoice, for the
 * invoice and its disbursement and fixed items. The Transaction getter falls back to the journal
 * entry's transaction, and every property built on Transaction sees that fallback. Amount is split
 * into Debit and Credit columns and a signed Balance. RunningBalance, ReconciliationDate and
 * TransactionLabel are stored values set by callers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    [DataContract]
    public class FormattedLedgerEntry : LedgerEntryDecorator
    {
        public FormattedLedgerEntry(LedgerEntry inner) : base(inner)
        {
        }

        /// <summary>
        /// Keeps the given component list and exposes it through LedgerEntryComponents. The other
        /// constructors leave it null.
        /// </summary>
        public FormattedLedgerEntry(LedgerEntry inner, BindingList<LedgerEntryComponent> components) : base(inner)
        {
            this.ledgerEntryComponents = components;
        }

        FormattedLedger formattedLedger;
        FormattedMatter formattedMatter;
        FormattedInvoice formattedInvoice;
        IList<FormattedInvoiceItem> disbursements;
        BindingList<LedgerEntryComponent> ledgerEntryComponents;

        public FormattedLedgerEntry(LedgerEntry inner, string transactionLabels) : base(inner)
        {
            this.TransactionLabel = transactionLabels;
        }

        protected override void OnDecorate(LedgerEntry inner)
        {
            base.OnDecorate(inner);

            if (inner.Ledger != null)
            {
                formattedLedger = new FormattedLedger(inner.Ledger);

                // Uses the same office, trust, disbursement order as FormattedLedger, read through
                // the ledger wrapper just created.
                var accountingMatter = Ledger.OfficeAccountingMatter ?? Ledger.TrustAccountingMatter ?? Ledger.DisbursementAccountingMatter;
                if (accountingMatter != null && accountingMatter.Matter != null)
                {
                    formattedMatter = new FormattedMatter(accountingMatter.Matter);
                }
            }
            // Only debit entries get an invoice wrapper. For credit entries Invoice stays null
            // even if the inner entry has an invoice.
            if (inner.Invoice != null && IsDebit)
            {
                this.formattedInvoice = new FormattedInvoice(inner.Invoice);
                // Keeps invoice items whose ItemType is Disbursement or Fixed, each wrapped
                // together with the invoice wrapper.
                disbursements = formattedInvoice.InvoiceItems.Where(ii => ii.ItemType == (short)InvoiceItemType.Disbursement || ii.ItemType == (short)InvoiceItemType.Fixed).Select(ii => new FormattedInvoiceItem(this.formattedInvoice, ii)).ToList();
            }
        }

        public FormattedInvoice Invoice
        {
            get { return this.formattedInvoice; }
        }
        
        public string DisbursementSupplierReference
        {
            get
            {
                if (DisbursementSet == null) return null;
                return DisbursementSet.SupplierRef;
            }
        }
        
        public string DisbursementDescription
        {
            get { if (DisbursementSet == null) return null; return DisbursementSet.SupplierName; }
        }

        public DateTime OriginalDate
        {
			get
			{
				// Without a transaction, EntryDate is used, so the result is never null.
				if (Transaction == null) return EntryDate;
				return Transaction.OriginalDate;
			}
        }

		public BindingList<LedgerEntryComponent> LedgerEntryComponents
		{
		    get { return ledgerEntryComponents; }
		}

        public virtual decimal? Credit
        {
            // Amount shows in Credit only for credit entries and is null otherwise.
            get { return !IsDebit ? Amount : null; }
        }

        public virtual decimal? Debit
        {
            get { return IsDebit ? Amount : null; }
        }
        public virtual decimal? Balance
		{
			// For example, a debit of 250 gives Debit 250, Credit null and Balance 250. The same
			// credit gives Credit 250, Debit null and Balance -250.
			get { return (decimal?)(IsDebit ? 1 : -1) * Amount; }
        }
        public virtual decimal? RunningBalance { get; set; }

	    public virtual DateTime? ReconciliationDate { get; set; }

		public virtual FormattedMatter Matter
		{
			get { return formattedMatter; }
		}

        public FormattedLedger Ledger
		{
			get { return formattedLedger; }
		}

	    public virtual string MatterDisplayName
	    {
			get { return formattedMatter != null ? formattedMatter.DisplayName : null; }
	    }
	    
        public virtual string MatterDescription
	    {
			get { return formattedMatter != null ? formattedMatter.Details : null; }
	    }

        public string ReferenceNumber
        {
            get
            {
                // The first available source wins, in this order: invoice number, disbursement set
                // reference, disbursement reference. This holds even if the chosen number is
                // empty.
                if (Invoice != null)
                {
                    return Invoice.InvoiceNumber;
                }
                if (DisbursementSet != null)
                {
                    return DisbursementSet.ReferenceNumber;
                }
                if (Disbursement != null)
                {
                    return Disbursement.ReferenceNumber;
                }
                return null;
            }
        }

        public string TransactionReference
        {
            get
            {
                if (Transaction == null) return null;
                return Transaction.ReferenceNumber;
            }
        }
        
		public string TransactionDescription
		{
			get
			{
				if (Transaction == null) return null;
				return Transaction.Description;
			}
		}

        public string OtherEntityDescription
        {
            get
            {
                if (Transaction == null) return null;
				// Name and address are joined by a newline and trimmed. For example, name "A" with
				// an empty address gives "A", with no trailing newline.
				return (Transaction.OtherEntityName + Environment.NewLine + Transaction.OtherEntityAddress).Trim();
            }
        }

        public string TransactionLabel
        {
            get;
            set;
        }

		public override Transaction Transaction
		{
			get
			{
				// Prefers the entry's own transaction and otherwise uses the journal entry's.
				if (base.Transaction != null)
				{
					return base.Transaction;
				}
				if (JournalEntry != null && JournalEntry.Transaction != null)
				{
						return JournalEntry.Transaction;
				}
				return null;
			}
			set
			{
				base.Transaction = value;
			}
		}

        public long? JournalID
        {
            get
            {
                if (Transaction == null) return null;
                return Transaction.JournalID;
            }
        }

        public string AuthorisedBy
        {
            get
            {
                if (Transaction == null) return null;
                return Transaction.AuthorisedBy;
            }
        }

		public string ShortPaymentDescription
		{
			get
			{
				if (Transaction != null && Transaction.Payment != null)
				{
					// A new FormattedPayment is built on every read.
					return new FormattedPayment(Transaction.Payment).Summary;
				}
				return null;
			}
		}

        public string PaymentDescription
        {
            get
            {
                if (Transaction != null && Transaction.Payment != null)
                {
                    return new FormattedPayment(Transaction.Payment).LongSummary;
                }
                return null;
            }
        }

        public bool? IsReceiptCleared
        {
            get
            {
                if (Transaction != null && Transaction.Payment != null)
                {
                    // Only receipts with a clearance date produce a value. Every other case
                    // returns null.
                    if (Transaction.TransactionType == (short) TransactionType.Receipt)
                    {
                        if(Transaction.Payment.ClearanceDate != null)
                        {
                            // True once the current local time has reached the clearance date.
                            return DateTime.Now >= Transaction.Payment.ClearanceDate; 
                        }
                    }
                    return null;
                }
                return null;
            }
        }

        public string StorageID
        {
            get
            {
                var id = Transaction?.StorageID;
                // A blank or whitespace-only StorageID is returned as null.
                if (!string.IsNullOrWhiteSpace(id)) return id;
                return null;
            }
        }
    }
}
