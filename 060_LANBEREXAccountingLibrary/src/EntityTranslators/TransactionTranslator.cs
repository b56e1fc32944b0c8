/*
 * Converts between the Transaction entity and its transfer shapes: TransactionAggregate,
 * TransactionSimpleAggregate, ControlledMoneyTransactionAggregate and the report-facing
 * TransactionData. CanTranslate lists the six supported target/source pairs, and Translate tests
 * the same pairs in turn, returns from the first branch that matches, and throws
 * EntityTranslatorException otherwise. Nested parts such as entities, ledgers, disbursement sets
 * and ledger entry data are passed back to the IEntityTranslatorService, so the result depends on
 * the other translators registered with that service. Rebuilding a Transaction mutates and returns
 * the aggregate's own Transaction object, while building an aggregate mostly works on clones.
 */
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using CashbookTransactionAllocation = LANBEREX.Accounting.Interface.DataTypes.CashbookTransactionAllocation;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class TransactionTranslator : IEntityTranslator
    {
        /// <summary>
        /// Both sides are checked with IsAssignableFrom, so derived types of the named target and
        /// source types also count as supported.
        /// </summary>
        public bool CanTranslate( System.Type targetType, System.Type sourceType )
        {
            return ( typeof( Transaction ).IsAssignableFrom( targetType ) && typeof( TransactionSimpleAggregate ).IsAssignableFrom( sourceType ) ) ||
                   ( typeof( TransactionSimpleAggregate ).IsAssignableFrom( targetType ) && typeof( Transaction ).IsAssignableFrom( sourceType ) ) ||
                   ( typeof( TransactionAggregate ).IsAssignableFrom( targetType ) && typeof( Transaction ).IsAssignableFrom( sourceType ) ) ||
                   ( typeof( Transaction ).IsAssignableFrom( targetType ) && typeof( TransactionAggregate ).IsAssignableFrom( sourceType ) ) ||
                   ( typeof( TransactionData ).IsAssignableFrom( targetType ) && typeof( Transaction ).IsAssignableFrom( sourceType ) ) ||
                   ( typeof( Transaction ).IsAssignableFrom( targetType ) && typeof( ControlledMoneyTransactionAggregate ).IsAssignableFrom( sourceType ) );
        }


        public bool CanTranslate<TTarget, TSource>( )
        {
            return CanTranslate( typeof( TTarget ), typeof( TSource ) );
        }


        /// <summary>
        /// The target is matched by type, but the source is matched with "is", so a null source
        /// fails every branch and ends in the exception at the bottom.
        /// </summary>
        public object Translate( IEntityTranslatorService service, System.Type targetType, object source )
        {
            if( typeof( Transaction ).IsAssignableFrom( targetType ) && source is TransactionAggregate )
            {
                TransactionAggregate tA = (TransactionAggregate)source;
                // The aggregate's Transaction is not copied. It is filled in place and returned,
                // so the aggregate and the result share the same object.
                Transaction t = tA.Transaction;

                t.Journal = tA.Journal;

                if( tA.OtherParty != null )
                {
                    t.OtherEntity = service.Translate<Entity>( tA.OtherParty );
                }

                t.Payment = tA.Payment;
                if( t.Payment != null )
                {
                    t.Payment.PaymentMethod = tA.PaymentMethod;
                    t.Payment.Account = tA.PaymentAccount;
                }

                // Related records are indexed by ID so that ledger entries and journal entries can
                // be linked to full objects. ToLookup accepts repeated IDs, and First then takes
                // the earliest one. An ID that is absent gives an empty group, and First throws
                // InvalidOperationException.
                ILookup<long, Ledger> ledgerLu = tA.Ledgers.Select( ld => service.Translate<Ledger>( ld ) ).ToLookup( ld => ld.LedgerID );
                ILookup<long, Account> accountLu = tA.Accounts.ToLookup( ac => ac.AccountID );
                ILookup<long, Reconciliation> reconciliationLu = tA.Reconciliations.ToLookup( re => re.ReconciliationID );
                ILookup<long, Invoice> invoiceLu = tA.Invoices.ToLookup( iv => iv.InvoiceID );
                ILookup<long, Disbursement> disbursementLu = tA.Disbursements.ToLookup( d => d.DisbursementID );
                // Disbursement sets are keyed by the ID of their inner DisbursementSet, and the
                // translated entity is stored as the value.
                ILookup<long, DisbursementSet> disbursementSetLu = tA.DisbursementSets.ToLookup( ds => ds.DisbursementSet.DisbursementSetID, ds => service.Translate<DisbursementSet>( ds ) );

                // For each journal entry, the lambda links its ledger entries and its account
                // before returning the entry. Each step needs the lookups built above.
                t.JournalEntries.Assign( tA.JournalEntries.Select( jed =>
                {
                    jed.JournalEntry.LedgerEntries.Assign( jed.LedgerEntries );
                    foreach( LedgerEntry le in jed.LedgerEntries )
                    {
                        le.Ledger = ledgerLu[le.LedgerID].First( );
                        // At most one of invoice, disbursement or disbursement set is linked.
                        // Invoice takes priority, then disbursement, then set, so an entry with
                        // both InvoiceID and DisbursementID gets only the invoice.
                        if( le.InvoiceID.HasValue )
                        {
                            le.Invoice = invoiceLu[le.InvoiceID.Value].First( );
                        }
                        else if( le.DisbursementID.HasValue )
                        {
                            le.Disbursement = disbursementLu[le.DisbursementID.Value].First( );
                        }
                        else if( le.DisbursementSetID.HasValue )
                        {
                            le.DisbursementSet = disbursementSetLu[le.DisbursementSetID.Value].First( );
                        }
                    }

                    jed.JournalEntry.Account = accountLu[jed.JournalEntry.AccountID].First( );
                    if( jed.JournalEntry.ReconciliationID.HasValue )
                    {
                        jed.JournalEntry.Reconciliation = reconciliationLu[jed.JournalEntry.ReconciliationID.Value].First( );
                    }

                    return jed.JournalEntry;
                } ) );

                // Transaction-level ledger entries are restored only when the aggregate yielded no
                // journal entries. If any journal entry exists, tA.LedgerEntries is ignored. The
                // clones keep the aggregate's own entries unchanged.
                if( t.JournalEntries.Count == 0 )
                {
                    t.LedgerEntries.AddRange( tA.LedgerEntries.Select( le =>
                    {
                        LedgerEntry l = le.Clone( );
                        l.Ledger = ledgerLu[le.LedgerID].First( );
                        return l;
                    } ) );
                }

                return t;
            }

            if( typeof( TransactionAggregate ).IsAssignableFrom( targetType ) && source is Transaction )
            {
                Transaction t = (Transaction)source;
                // Transaction, payment, account and journal are cloned, but PaymentMethod is
                // copied by reference. AccountingEventID takes the first accounting entry's event,
                // or the type's default when there are none.
                TransactionAggregate aggregate = new TransactionAggregate
                {
                    Transaction = t.Clone( ),
                    OtherParty = t.OtherEntity != null ? service.Translate<EntitySimpleAggregate>( t.OtherEntity ) : null,
                    Payment = t.Payment != null ? t.Payment.Clone( ) : null,
                    PaymentAccount = t.Payment?.Account != null ? t.Payment.Account.Clone( ) : null,
                    PaymentMethod = t.Payment != null && t.Payment.PaymentMethod != null ? t.Payment.PaymentMethod : null,
                    Journal = t.Journal != null ? t.Journal.Clone( ) : null,
                    AccountingEventID = t.AccountingEntries.Select( ae => ae.AccountingEventID ).FirstOrDefault( ),
                    StorageID = t.StorageID
                };

                aggregate.JournalEntries = t.JournalEntries.Select( je =>
                {
                    // The JournalEntry object itself is shared with the source, while its ledger
                    // entries are cloned.
                    var jed =
                        new TransactionAggregate.JournalEntryData
                        {
                            JournalEntry = je,
                            LedgerEntries = je.LedgerEntries.Select( le => le.Clone( ) ).ToList( )
                        };
                    return jed;
                } ).ToList( );

                // Distinct uses the Ledger type's equality to remove repeats among ledgers reached
                // through journal entries.
                aggregate.Ledgers = t.JournalEntries.SelectMany( je => je.LedgerEntries ).Select( le => le.Ledger ).Distinct( ).Select( ld => service.Translate<LedgerAggregate>( ld ) ).ToList( );

                aggregate.LedgerEntries = t.LedgerEntries.Select( le => le.Clone( ) ).ToList( );
                // Ledgers of transaction-level ledger entries are appended after those from
                // journal entries without a further Distinct. A ledger used by both can therefore
                // appear twice. The lookup on the way back keeps the first.
                t.LedgerEntries.Select( le => le.Ledger ).Distinct( ).Select( ld => service.Translate<LedgerAggregate>( ld ) ).ToList( ).ForEach( tle => aggregate.Ledgers.Add( ( tle ) ) );

                // Each journal entry adds one account clone, including repeats. This matches the
                // lookup used when rebuilding.
                aggregate.Accounts = t.JournalEntries.Select( je => je.Account.Clone( ) ).ToList( );

                aggregate.Reconciliations = t.JournalEntries.Where( je => je.Reconciliation != null ).Select( je => je.Reconciliation.Clone( ) ).ToList( );

                aggregate.Invoices = t.JournalEntries.SelectMany( je => je.LedgerEntries ).Where( le => le.Invoice != null ).Select( le => le.Invoice ).Distinct( ).Select( iv => iv.Clone( ) ).ToList( );
                aggregate.Disbursements = t.JournalEntries.SelectMany( je => je.LedgerEntries ).Where( le => le.Disbursement != null ).Select( le => le.Disbursement ).Distinct( ).Select( d => d.Clone( ) ).ToList( );
                // Disbursement sets are taken once per ledger entry, with no Distinct, unlike
                // invoices and disbursements.
                aggregate.DisbursementSets = t.JournalEntries.SelectMany( je => je.LedgerEntries ).Where( le => le.DisbursementSet != null ).Select( le => service.Translate<DisbursementSetSimpleAggregate>( le.DisbursementSet ) ).ToList( );

                return aggregate;
            }

            if( typeof( Transaction ).IsAssignableFrom( targetType ) && source is TransactionSimpleAggregate )
            {
                TransactionSimpleAggregate tsA = (TransactionSimpleAggregate)source;
                // As in the TransactionAggregate branch, this Transaction is mutated in place and
                // returned.
                Transaction t = tsA.Transaction;

                if( tsA.Payment != null )
                {
                    t.Payment = tsA.Payment;
                    if( tsA.PaymentMethod != null )
                    {
                        t.Payment.PaymentMethod = tsA.PaymentMethod;
                    }
                }

                // Each journal entry gets a back-reference to the owning transaction before being
                // attached.
                foreach( JournalEntry je in tsA.JournalEntries )
                {
                    je.Transaction = t;
                }

                // Ordering by the bool descending puts debits (true) before credits.
                // OrderByDescending is stable, so [credit A, debit B, credit C] becomes [B, A, C].
                t.JournalEntries.Assign( tsA.JournalEntries.OrderByDescending( je => je.IsDebit ) );

                return t;
            }

            if( typeof( TransactionSimpleAggregate ).IsAssignableFrom( targetType ) && source is Transaction )
            {
                Transaction t = (Transaction)source;
                TransactionSimpleAggregate aggregate = new TransactionSimpleAggregate
                {
                    Transaction = t.Clone( )
                };

                if( t.Payment != null )
                {
                    aggregate.Payment = t.Payment.Clone( );
                    if( t.Payment.PaymentMethod != null )
                    {
                        aggregate.PaymentMethod = t.Payment.PaymentMethod.Clone( );
                    }
                }

                // The array holds the same journal entry objects as the source transaction, not
                // clones.
                aggregate.JournalEntries = t.JournalEntries.ToArray( );

                return aggregate;
            }

            if( typeof( Transaction ).IsAssignableFrom( targetType ) && source is ControlledMoneyTransactionAggregate )
            {
                ControlledMoneyTransactionAggregate cmTA = (ControlledMoneyTransactionAggregate)source;
                Transaction t = cmTA.Transaction;

                // Any existing ledger entries are replaced by the aggregate's single entry.
                t.LedgerEntries.Assign( new[] { cmTA.LedgerEntry } );

                // Payment is assigned even when null. In that case a non-null PaymentMethod would
                // be set on a null payment and throw NullReferenceException.
                t.Payment = cmTA.Payment;
                if( cmTA.PaymentMethod != null )
                {
                    t.Payment.PaymentMethod = cmTA.PaymentMethod;
                }

                return t;
            }

            if( typeof( TransactionData ).IsAssignableFrom( targetType ) && source is Transaction )
            {
                Transaction t = (Transaction)source;

                TransactionData data = new TransactionData
                {
                    TransactionID = t.TransactionID,
                    TransactionDate = t.TransactionDate,
                    OriginalDate = t.OriginalDate,
                    CreatedOn = t.CreatedOn,
                    CreatedBy = t.CreatedBy,
                    TransactionReference = t.ReferenceNumber,
                    TransactionType = (TransactionType)t.TransactionType,
                    OtherEntityName = t.OtherEntityName,
                    Description = t.Description,
                    Amount = t.Amount
                };

                // If the transaction has no payment of its own, it falls back to the payment of
                // the transaction it reverses. A reversal therefore reports the original's cheque
                // or EFT details.
                Payment payment = null;
                if( t.Payment != null )
                {
                    payment = t.Payment;
                }
                else if( t.Reverses?.Payment != null )
                {
                    payment = t.Reverses.Payment;
                }

                if( payment != null )
                {
                    // A payment reaching this point is dereferenced for its PaymentMethod, so a
                    // payment without a method throws here.
                    data.PaymentType = (PaymentMethodType)payment.PaymentMethod.PaymentMethodType;
                    data.RequiresBanking = payment.PaymentMethod.RequiresBanking;

                    data.ChequeNumber = payment.ChequeNumber;
                    data.ChequePayee = payment.Payee;

                    data.EFTAccountName = payment.AccountName;
                    data.EFTAccountNumber = payment.AccountNumber;
                    data.EFTBSBCode = payment.BSBCode;
                    data.EFTReference = payment.EFTReference;
                    data.EFTNumber = payment.EFTNumber;
                    data.EFTBankReference = payment.EFTBankReference;

                    data.IFTReference = payment.IFTReference;
                    // IFTAccountNumber and EFTAccountNumber both take payment.AccountNumber.
                    data.IFTAccountNumber = payment.AccountNumber;
                    data.ForeignBank = payment.ForeignBank;
                    data.SWIFTCode = payment.SWIFTCode;
                }

                // For banking transactions, the description is rebuilt from the first deposit
                // slip. Each payment on the slip contributes the reference number of its first
                // transaction. With references R1 and R2, it reads "Bank Deposit - Receipts: R1,
                // R2". If there is no slip, the description is left unchanged.
                if( t.TransactionType == (short)TransactionType.Banking )
                {
                    DepositSlip depositSlip = t.DepositSlips.FirstOrDefault( );
                    if( depositSlip != null )
                    {
                        data.Description = "Bank Deposit - Receipts: " +
                                           string.Join( ", ", depositSlip.DepositSlipPayments.Select( dp => dp.Payment.Transactions.First( ).ReferenceNumber ).ToArray( ) );
                    }

                    data.Amount = t.Amount;
                }

                // Union merges transaction-level and journal-level ledger entries, and equal
                // entries appear once.
                data.LedgerEntries = t.LedgerEntries.Union( t.JournalEntries.SelectMany( je => je.LedgerEntries ) ).Select( le => service.Translate<LedgerEntryData>( le ) ).ToArray( );
                // Receipts report their credit journal entries, and every other type reports its
                // debits. A receipt that debits the bank and credits income therefore lists only
                // the income allocation. The journal entry's Memo is carried into the allocation's
                // Type.
                data.JournalEntries =
                    t.JournalEntries.Where( je => t.TransactionType == (short)TransactionType.Receipt
                                                      ? !je.IsDebit
                                                      : je.IsDebit )
                     .Select( je =>
                     {
                         var cta = new CashbookTransactionAllocation
                         {
                             AccountID = je.AccountID,
                             AccountName = je.Account.AccountName,
                             AccountCode = je.Account.AccountCode,
                             Amount = je.Amount,
                             Tax = je.Tax,
                             TaxCode = je.TaxCode,
                             Type = je.Memo
                         };
                         return cta;
                     } ).ToArray( );

                return data;
            }


            // Reached when no branch matched the target type and the runtime type of the source.
            throw new EntityTranslatorException( "No translation available." );
        }


        /// <summary>
        /// The generic form casts the untyped result. An unmatched pair still surfaces as
        /// EntityTranslatorException, not as a cast error.
        /// </summary>
        public TTarget Translate<TTarget>( IEntityTranslatorService service, object source )
        {
            return (TTarget)Translate( service, typeof( TTarget ), source );
        }
    }
}
