/*
 * Converts disbursement entities to and from their service-contract wrappers (summaries,
 * aggregates and simple aggregates), for both disbursement sets and single disbursements.
 * CanTranslate lists the supported target/source type pairs, and Translate picks the first branch
 * whose test matches. Nested members such as suppliers, matters and child disbursements are not
 * converted here but passed back to the supplied IEntityTranslatorService. Converting an entity
 * into a wrapper clones the entity or embeds it. Converting a wrapper back returns the entity
 * object held inside the wrapper, after copying the wrapper's other members onto it.
 */
namespace LANBEREX.Accounting.Library.EntityTranslators
{
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
    using LANBEREX.WebService.ServiceContracts.DataTypes;
    using System;
    using System.Linq;
    using LANBEREX.Infrastructure.Interface.Services;
    using LANBEREX.Accounting.Interface.Constants;

    /// <summary>
    /// Stateless translator: the empty constructor sets nothing, so one instance can serve any
    /// number of calls.
    /// </summary>
    public class DisbursementTranslator: IEntityTranslator
    {
        public DisbursementTranslator()
        {
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is ten separate target/source pairs.
        /// IsAssignableFrom also accepts derived types on either side.
        /// </summary>
        public bool CanTranslate(
            Type targetType,
            Type sourceType)
        {
            return typeof(DisbursementSet).IsAssignableFrom(targetType) && typeof(DisbursementSetSummary).IsAssignableFrom(sourceType) ||
                typeof(DisbursementSetSummary).IsAssignableFrom(targetType) && typeof(DisbursementSet).IsAssignableFrom(sourceType) ||
                typeof(DisbursementSetAggregate).IsAssignableFrom(targetType) && typeof(DisbursementSet).IsAssignableFrom(sourceType) ||
                typeof(DisbursementSet).IsAssignableFrom(targetType) && typeof(DisbursementSetAggregate).IsAssignableFrom(sourceType) ||
                typeof(DisbursementSetSimpleAggregate).IsAssignableFrom(targetType) && typeof(DisbursementSet).IsAssignableFrom(sourceType) ||
                typeof(DisbursementSet).IsAssignableFrom(targetType) && typeof(DisbursementSetSimpleAggregate).IsAssignableFrom(sourceType) ||
                typeof(DisbursementAggregate).IsAssignableFrom(targetType) && typeof(Disbursement).IsAssignableFrom(sourceType) ||
                typeof(Disbursement).IsAssignableFrom(targetType) &&
                typeof(DisbursementAggregate).IsAssignableFrom(sourceType) ||
                typeof(Disbursement).IsAssignableFrom(targetType) &&
                typeof(DisbursementSimpleAggregate).IsAssignableFrom(sourceType) ||
                typeof(DisbursementSimpleAggregate).IsAssignableFrom(targetType) && typeof(Disbursement).IsAssignableFrom(sourceType);
        }

        /// <summary>
        /// Generic form that only forwards the two type arguments to the Type-based overload.
        /// </summary>
        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        /// <summary>
        /// Branches are tried in order and the first match wins; any target/source pair that no
        /// branch matches throws. Wrapper-to-entity branches return the entity held inside the
        /// wrapper and change it in place, so callers get that same object back, not a copy.
        /// </summary>
        public object Translate(
            IEntityTranslatorService service,
            Type targetType,
            object source)
        {
            // Returns the summary's own DisbursementSet instance after setting its Supplier.
            if (typeof(DisbursementSet).IsAssignableFrom(targetType) && source is DisbursementSetSummary)
            {
                var summary = (DisbursementSetSummary) source;
                var result = summary.DisbursementSet;

                // With no SupplierAggregate the set's Supplier is cleared to null, unlike the
                // aggregate branches below, which leave it as it was.
                result.Supplier = summary.SupplierAggregate != null
                    ? service.Translate<Supplier>(summary.SupplierAggregate)
                    : null;

                return result;
            }
            else if (typeof(DisbursementSetSummary).IsAssignableFrom(targetType))
            {
                var backing = (DisbursementSet) source;
                
                var result = new DisbursementSetSummary
                {
                    DisbursementSet = backing,
                    SupplierAggregate = backing.Supplier != null
                        ? service.Translate<SupplierAggregate>(backing.Supplier)
                        : null
                };

                // Balance counts only entries with no ledger or an Office ledger, debits negative
                // and credits positive. Example: credit 100 on Office, debit 30 on Office and
                // debit 50 on a non-Office ledger give 100 - 30 = 70.
                result.Balance = backing.LedgerEntries.Where(le => le.Ledger == null || le.Ledger.LedgerType == (short)LedgerType.Office).Sum(le => (le.IsDebit ? -1 : 1) * le.Amount);

                return result;
            }
            else if (typeof(DisbursementSetAggregate).IsAssignableFrom(targetType) && source is DisbursementSet)
            {
                var backing = (DisbursementSet) source;

                // The set is cloned, and each child disbursement goes through the service to a
                // DisbursementSimpleAggregate, so the aggregate does not share the source's set
                // object.
                var result = new DisbursementSetAggregate
                {
                    DisbursementSet = EntityUtils.Clone(backing),
                    Disbursements = backing.Disbursements.Select(
                        d => service.Translate<DisbursementSimpleAggregate>(d))
                        .ToArray(),
                    SupplierAggregate = backing.Supplier != null
                        ? service.Translate<SupplierAggregate>(backing.Supplier)
                        : null
                };

                // Same Office-only signed sum as in the summary branch.
                result.Balance = backing.LedgerEntries.Where(le => le.Ledger == null || le.Ledger.LedgerType == (short)LedgerType.Office).Sum(le => (le.IsDebit ? -1 : 1) * le.Amount);
                // Each ledger entry is wrapped with its journal entry and that entry's
                // transaction. Transaction is null when there is no journal entry.
                result.LedgerEntries = backing.LedgerEntries.Select(le => new LedgerEntryTransactionAggregate()
                {
                    LedgerEntry = le,
                    JournalEntry = le.JournalEntry,
                    Transaction = le.JournalEntry == null ? null : le.JournalEntry.Transaction
                })
                .ToArray();

                return result;
            }
            else if (typeof(DisbursementSet).IsAssignableFrom(targetType) && source is DisbursementSetAggregate)
            {
                var backing = (DisbursementSetAggregate)source;
                // Reuses the set held in the aggregate rather than building a new one.
                var result = backing.DisbursementSet;

                // Supplier is replaced only when the aggregate carries one; otherwise the set
                // keeps its existing Supplier.
                if (backing.SupplierAggregate != null)
                {
                    result.Supplier = service.Translate<Supplier>(
                        backing.SupplierAggregate);
                }

                if (backing.Disbursements != null)
                {
                    // Child disbursements are converted back one by one through the service and
                    // handed to Assign; when the array is null the collection is left untouched.
                    result.Disbursements.Assign(
                        backing.Disbursements.Select(
                        d => service.Translate<Disbursement>(
                            d)));
                }

                // The aggregate's entries are copied into an array first. The set's ledger
                // collection is then cleared and refilled, so afterwards it holds exactly the
                // aggregate's entries.
                var les = backing.LedgerEntries.ToArray();
                result.LedgerEntries.Clear();
                foreach (var le in les)
                {
                    // Reattaches the journal entry to the ledger entry. The transaction is
                    // attached only when a journal entry exists to hold it.
                    var entry = le.LedgerEntry;
                    entry.JournalEntry = le.JournalEntry;
                    if (entry.JournalEntry != null)
                        entry.JournalEntry.Transaction = le.Transaction;
                    result.LedgerEntries.Add(entry);
                }

                return result;
            }
            else if (typeof(DisbursementSetSimpleAggregate).IsAssignableFrom(targetType) && source is DisbursementSet)
            {
                var backing = (DisbursementSet)source;

                // Same as the full aggregate branch, but without the ledger-entry list.
                var result = new DisbursementSetSimpleAggregate
                {
                    DisbursementSet = EntityUtils.Clone(backing),
                    Disbursements = backing.Disbursements.Select(
                        d => service.Translate<DisbursementSimpleAggregate>(d))
                        .ToArray(),
                    SupplierAggregate = backing.Supplier != null
                        ? service.Translate<SupplierAggregate>(backing.Supplier)
                        : null
                };

                result.Balance = backing.LedgerEntries.Where(le => le.Ledger == null || le.Ledger.LedgerType == (short)LedgerType.Office).Sum(le => (le.IsDebit ? -1 : 1) * le.Amount);

                return result;
            }
            else if (typeof(DisbursementSet).IsAssignableFrom(targetType) && source is DisbursementSetSimpleAggregate)
            {
                var backing = (DisbursementSetSimpleAggregate)source;
                // Same as the full aggregate reverse, but ledger entries are left untouched.
                var result = backing.DisbursementSet;

                if (backing.SupplierAggregate != null)
                {
                    result.Supplier = service.Translate<Supplier>(
                        backing.SupplierAggregate);
                }

                if (backing.Disbursements != null)
                {
                    result.Disbursements.Assign(
                        backing.Disbursements.Select(
                            d => service.Translate<Disbursement>(
                                d)));
                }

                return result;
            }
            else if (typeof(DisbursementAggregate).IsAssignableFrom(targetType) && source is Disbursement)
            {
                // The disbursement, its set and its account are cloned, while BillingStage and
                // Category are copied by reference. The disbursement's Balance becomes
                // MatterBalance.
                var backing = (Disbursement) source;
                var result = new DisbursementAggregate
                {
                    Disbursement = EntityUtils.Clone(
                        backing),
                    BillingStage = backing.BillingStage,
                    Category = backing.Category,
                    DisbursementSet = backing.DisbursementSet != null
                        ? EntityUtils.Clone(
                            backing.DisbursementSet)
                        : null,
                    MatterAggregate = backing.Matter != null
                        ? service.Translate<MatterSimpleAggregate>(
                            backing.Matter)
                        : null,
                    Account = backing.Account != null
                        ? EntityUtils.Clone(
                            backing.Account)
                        : null,
                    MatterBalance = backing.Balance,
                    StorageID = backing.StorageID
                };
                // Looks for an invoice item whose DisbursementID matches this disbursement.
                var invoiceItem = backing.InvoiceItems.Where(ii => ii.DisbursementID == backing.DisbursementID).FirstOrDefault();
                // InvoiceBalance is set only when the disbursement is Billed and such an item
                // exists; in every other case it stays null.
                result.InvoiceBalance = (backing.BillingStatus == (short)BillingStatusType.Billed && invoiceItem != null) ? invoiceItem.Invoice.Balance : null;
                // The set's supplier wins over the disbursement's own supplier. If neither exists,
                // Supplier is left unset.
                if (backing.DisbursementSet != null && backing.DisbursementSet.Supplier != null)
                {
                    result.Supplier = service.Translate<SupplierSimpleAggregate>(
                            backing.DisbursementSet.Supplier);
                }
                else if (backing.Supplier != null)
                {
                    result.Supplier = service.Translate<SupplierSimpleAggregate>(
                            backing.Supplier);
                }

                if (backing.Category != null)
                {
                    // The cloned disbursement gets its own Category clone, so it does not share
                    // the source's category object.
                    result.Disbursement.Category = EntityUtils.Clone(backing.Category);
                }

                return result;
            }
            else if (typeof(Disbursement).IsAssignableFrom(targetType) && source is DisbursementAggregate)
            {
                var backing = (DisbursementAggregate) source;
                // Reuses the wrapped disbursement. DisbursementSet and Balance are overwritten
                // even when the aggregate's values are null.
                var result = backing.Disbursement;
                
                result.DisbursementSet = backing.DisbursementSet;
                result.Balance = backing.MatterBalance;
                // A blank or whitespace StorageID is stored as null. Example: "  " becomes null,
                // while "abc" is kept.
                result.StorageID = string.IsNullOrWhiteSpace(backing.StorageID) ? null : backing.StorageID;

                if (backing.MatterAggregate != null)
                {
                    result.Matter = service.Translate<Matter>(
                        backing.MatterAggregate);
                }

                // The supplier is converted only when the disbursement has a SupplierID or belongs
                // to a set. Otherwise Supplier stays as it was.
                if (backing.Supplier != null)
                {
                    if(result.SupplierID != null)
                    {
                        result.Supplier = service.Translate<Supplier>(
                            backing.Supplier);
                    }
                    else if(result.DisbursementSet != null)
                    {
                        result.Supplier = service.Translate<Supplier>(
                            backing.Supplier);
                    }
                }

                if (backing.Category != null)
                {
                    // Category object and DisbursementCategoryID are set together so they stay
                    // consistent.
                    result.Category = backing.Category;
                    result.DisbursementCategoryID = backing.Category.DisbursementCategoryID;
                }

                if (backing.BillingStage != null)
                {
                    // BillingStageID is taken from the stage's MatterBillingStageID, keeping the
                    // ID and the object consistent.
                    result.BillingStage = backing.BillingStage;
                    result.BillingStageID = backing.BillingStage.MatterBillingStageID;
                }

                if (backing.Account != null)
                {
                    result.Account = backing.Account;
                }

                return result;
            }
            else if (typeof(DisbursementSimpleAggregate).IsAssignableFrom(targetType) && source is Disbursement)
            {
                var backing = (Disbursement) source;
                // Lighter wrapper: a clone of the disbursement and its account, plus the matter
                // converted through the service. There is no supplier, invoice or category
                // handling here.
                var result = new DisbursementSimpleAggregate
                {
                    Disbursement = EntityUtils.Clone(
                        backing),
                    Account =
                        backing.Account != null
                            ? EntityUtils.Clone(
                                backing.Account)
                            : null,
                    Matter =
                        backing.Matter != null
                            ? service.Translate<MatterSimpleAggregate>(
                                backing.Matter)
                            : null
                };
                return result;
            }
            else if (typeof(Disbursement).IsAssignableFrom(targetType) && source is DisbursementSimpleAggregate)
            {
                var backing = (DisbursementSimpleAggregate) source;
                // Returns the wrapped disbursement. Account and Matter are overwritten only when
                // the wrapper supplies them.
                var result = backing.Disbursement;
                if (backing.Account != null)
                {
                    result.Account = backing.Account;
                }

                if (backing.Matter != null)
                {
                    result.Matter = service.Translate<Matter>(
                        backing.Matter);
                }

                return result;
            }
            
            // Reached for any target/source pair not matched above, including pairs whose source
            // object has the wrong runtime type.
            throw new EntityTranslatorException("Translation not supported");
        }

        /// <summary>
        /// Casts the result to TTarget, so a result of another type fails at this cast.
        /// </summary>
        public TTarget Translate<TTarget>(
            IEntityTranslatorService service,
            object source)
        {
            return (TTarget) Translate(
                service,
                typeof(TTarget),
                source);
        }
    }
}
