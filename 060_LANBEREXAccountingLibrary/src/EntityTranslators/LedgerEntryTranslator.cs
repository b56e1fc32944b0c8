/*
 * Translates a LedgerEntry to and from LedgerEntryAggregate and LedgerEntrySimpleAggregate, and
 * one-way into a LedgerEntryData report row. The branch is chosen by target type first; for a
 * LedgerEntry target, it is chosen by the runtime type of the source. The entity-to-aggregate
 * branches clone the entry and its related objects and pass nested Ledger and Matter objects back
 * through the service. The reverse branches copy the aggregate's parts onto the aggregate's own
 * LedgerEntry and return that instance. Unsupported pairs throw EntityTranslatorException.
 */
using System;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Library.Entity;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class LedgerEntryTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return (typeof(LedgerEntry).IsAssignableFrom(targetType)
                && typeof(LedgerEntryAggregate).IsAssignableFrom(sourceType))
                || (typeof(LedgerEntryAggregate).IsAssignableFrom(targetType)
                && typeof(LedgerEntry).IsAssignableFrom(sourceType))
                || (typeof(LedgerEntry).IsAssignableFrom(targetType)
                && typeof(LedgerEntrySimpleAggregate).IsAssignableFrom(sourceType))
                || (typeof(LedgerEntrySimpleAggregate).IsAssignableFrom(targetType)
                && typeof(LedgerEntry).IsAssignableFrom(sourceType))
                || (typeof(LedgerEntryData).IsAssignableFrom(targetType)
                && typeof(LedgerEntry).IsAssignableFrom(sourceType));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return this.CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // This branch tests only the target type, so the source must be a LedgerEntry or the
            // cast throws InvalidCastException.
            if (typeof(LedgerEntryAggregate).IsAssignableFrom(targetType))
            {
                var le = (LedgerEntry)source;
                var leda = new LedgerEntryAggregate
                {
                    LedgerEntry = le.Clone(),
                    Invoice = le.Invoice != null ? le.Invoice.Clone() : null,
                    DisbursementSet = le.DisbursementSet != null ? le.DisbursementSet.Clone() : null
                };

                if (le.Ledger != null)
                {
                    // The nested ledger is converted through the service, which selects the
                    // translator registered for LedgerAggregate.
                    leda.Ledger = service.Translate<LedgerAggregate>(le.Ledger);
                }

                if (le.Invoice != null)
                {
                    // The matter comes from the invoice, so an entry without an invoice leaves
                    // Matter unset.
                    leda.Matter = service.Translate<MatterSimpleAggregate>(le.Invoice.Matter);
                }

                return leda;
            }
            else if (typeof(LedgerEntrySimpleAggregate).IsAssignableFrom(targetType))
            {
                // The source must be a LedgerEntry with a non-null Ledger, because LedgerType is
                // read from le.Ledger without a null check.
                var le = (LedgerEntry)source;
                var lesa = new LedgerEntrySimpleAggregate
                {
                    LedgerEntry = le.Clone(),
                    Invoice = le.Invoice != null ? le.Invoice.Clone() : null,
                    Disbursement = le.Disbursement != null ? le.Disbursement.Clone() : null,
                    DisbursementSet = le.DisbursementSet != null ? le.DisbursementSet.Clone() : null,
                    JournalEntry = le.JournalEntry != null ? le.JournalEntry.Clone() : null,
                    Payment = le.JournalEntry != null && le.JournalEntry.Transaction != null
                        ? le.JournalEntry.Transaction.Payment
                        : null,
                    PaymentMethod = le.JournalEntry != null && le.JournalEntry.Transaction != null
                        && le.JournalEntry.Transaction.Payment != null
                                ? le.JournalEntry.Transaction.Payment.PaymentMethod
                                : null,
                    LedgerType = (LedgerType)le.Ledger.LedgerType
                };

                // assign journal transaction; can be either merged with tax in le.Transaction
                // or come from linked journal entry

                if (le.Transaction != null)
                {
                    // The entry's own Transaction takes precedence over the journal entry's. Tax
                    // is the sum over all journal entries in that transaction; for example,
                    // entries taxed 1.50 and 2.50 give 4.00. If neither transaction exists,
                    // Transaction and Tax stay at their defaults.
                    lesa.Transaction = le.Transaction.Clone();
                    lesa.Tax = le.Transaction.JournalEntries.Sum(x => x.Tax);
                }
                else if (le.JournalEntry != null && le.JournalEntry.Transaction != null)
                {
                    lesa.Transaction = le.JournalEntry.Transaction.Clone();
                    lesa.Tax = le.JournalEntry.Transaction.JournalEntries.Sum(x => x.Tax);
                }

                return lesa;
            }
            else if (typeof(LedgerEntry).IsAssignableFrom(targetType)
                && source is LedgerEntrySimpleAggregate)
            {
                var lesa = (LedgerEntrySimpleAggregate)source;
                // Null parts in the aggregate leave the entry's existing values untouched.
                var le = lesa.LedgerEntry;

                if (lesa.Invoice != null)
                {
                    le.Invoice = lesa.Invoice;
                }

                if (lesa.DisbursementSet != null)
                {
                    le.DisbursementSet = lesa.DisbursementSet;
                }

                // This mirrors the forward direction. With a JournalEntry, the transaction is
                // attached to the journal entry; without one, it goes directly onto
                // le.Transaction.
                if (lesa.JournalEntry != null)
                {
                    le.JournalEntry = lesa.JournalEntry;

                    if (le.JournalEntry != null)
                    {
                        le.JournalEntry.Transaction = lesa.Transaction;

                        // Payment and PaymentMethod are written only when present, so a null in
                        // the aggregate keeps whatever the transaction already holds.
                        if (lesa.Payment != null)
                        {
                            le.JournalEntry.Transaction.Payment = lesa.Payment;

                            if (lesa.PaymentMethod != null)
                            {
                                le.JournalEntry.Transaction.Payment.PaymentMethod = lesa.PaymentMethod;
                            }
                        }
                    }
                }
                else if (lesa.Transaction != null)
                {
                    le.Transaction = lesa.Transaction;
                }

                return le;
            }
            else if (typeof(LedgerEntry).IsAssignableFrom(targetType)
                && source is LedgerEntryAggregate)
            {
                var leda = (LedgerEntryAggregate)source;
                var le = leda.LedgerEntry;
                // The matter is translated first so it can be attached to the invoice, and it is
                // used only when an Invoice is present.
                Matter m = null;

                if (leda.Matter != null)
                {
                    m = service.Translate<Matter>(leda.Matter);
                }

                if (leda.Ledger != null)
                {
                    // The ledger is rebuilt through the service, which hands it to the
                    // LedgerAggregate-to-Ledger translator.
                    le.Ledger = service.Translate<Ledger>(leda.Ledger);
                }

                if (leda.DisbursementSet != null)
                {
                    le.DisbursementSet = leda.DisbursementSet;
                }

                if (leda.Invoice != null)
                {
                    le.Invoice = leda.Invoice;

                    if (m != null)
                    {
                        le.Invoice.Matter = m;
                    }
                }

                return le;
            }
            else if (typeof(LedgerEntryData).IsAssignableFrom(targetType)
                && source is LedgerEntry)
            {
                LedgerEntry le = (LedgerEntry)source;
                // Union drops duplicates and keeps order, so office matters are checked first,
                // then trust, disbursement and trust interest.
                var matter = le.Ledger.OfficeAccountingMatters
                    .Union(le.Ledger.TrustAccountingMatters)
                    .Union(le.Ledger.DisbursementAccountingMatters)
                    .Union(le.Ledger.TrustInterestAccountingMatters)
                    .FirstOrDefault(); // assumes one-to-one matter ledger relationship

                return new LedgerEntryData
                {
                    EntryDate = le.EntryDate,
                    Description = le.Description,
                    MatterNumber = matter == null ? null : matter.Matter.MatterNumber,
                    MatterDetails = matter == null ? null : matter.Matter.Details,
                    SupplierName = le.Ledger.Suppliers.Any()
                        ? le.Ledger.Suppliers.FirstOrDefault().Entity.SortName
                        : null,
                    ClientName = matter == null ? null : matter.Matter.Client.Entity.SortName,
                    InvoiceNumber = le.Invoice == null ? null : le.Invoice.InvoiceNumber,
                    Amount = le.Amount,
                    IsDebit = le.IsDebit,
                    SupplierRef = le.DisbursementSet != null ? le.DisbursementSet.SupplierRef : null
                };
            }

            // Reached for any unsupported target type, or when a LedgerEntry target arrives with a
            // source that is neither aggregate type.
            throw new EntityTranslatorException();
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)this.Translate(service, typeof(TTarget), source);
        }
    }
}
