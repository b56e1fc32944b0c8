using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using System.Collections.ObjectModel;
using LANBEREX.Accounting.Interface.Exceptions;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Library.Utils;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Interface;
using System.ServiceModel;

namespace LANBEREX.Accounting.Library
{
    /// <summary>
    /// Builder class used to abstract complexities of creating Transactions
    /// and LedgerEntries/JournalEntries in Accounting data structures.
    /// 
    /// Every TransactionBuilder has a single instance of journal, which defines what accounts
    /// this transaction uses (it can only post journal entries to one of these accounts)
    /// </summary>
    public class TransactionBuilder
    {
        /// <summary>
        /// Every account this builder posts to must be in this journal's accounts; GetAccount(long)
        /// throws for any other ID.
        /// </summary>
        private Journal journal;
        private List<LedgerEntry> ledgerEntries;

        /// <summary>
        /// Entries are merged by this key. Posting again with the same account, cost centre,
        /// division, tax code and memo adds to the existing entry instead of creating a new line.
        /// </summary>
        private IDictionary<EntryKey, JournalEntry> journalEntries = new Dictionary<EntryKey, JournalEntry>();
        private Transaction transaction;
        private IList<JournalAccount> journalAccounts;
        private EvlaLinDataContext db;

        /// <summary>
        /// A struct gets field-by-field value equality by default, so two keys match only when all
        /// five fields are equal. The memo is compared as a string value, and a null memo does not
        /// match an empty one.
        /// </summary>
        private struct EntryKey
        {
            public long AccountID;
            public long TaxCode;
            public long? CostCentreID;
            public long? DivisionID;
            public string Description;

            /// <summary>
            /// The parameter order (cost centre, then division, then tax code) differs from the
            /// field order, so callers must follow this signature.
            /// </summary>
            public EntryKey(long accountId, long? costCentreId, long? divisionId, long taxCodeId, string description)
            {
                AccountID = accountId;
                this.TaxCode = taxCodeId;
                this.CostCentreID = costCentreId;
                this.DivisionID = divisionId;
                this.Description = description;
            }
        }

        /// <summary>
        /// The one who posted the event.
        /// </summary>
        public LANBEREX.Accounting.Interface.AccountingEvents.PurchaseEvent PurchaseEvent
        {
            get;
            set;
        }

        /// <summary>
        /// Protected constructor. It is only there so Expression Visitors can switch on type.
        /// </summary>
        protected TransactionBuilder()
        {

        }

        /// <summary>
        /// TransactionBuilder constructor for new <see cref="Transaction"/>s
        /// </summary>
        public TransactionBuilder(EvlaLinDataContext db, Journal journal)
        {
            Construct(journal, db);
        }

        /// <summary>
        /// TransactionBuilder constructor for existing <see cref="Transaction"/>s
        /// </summary>
        public TransactionBuilder(EvlaLinDataContext db, Journal journal, Transaction transaction)
        {
            // Construct has to run first so that db, journal and the account list are set before
            // the existing entries are indexed.
            this.Construct(journal, db);

            this.transaction = transaction;
            // Existing entries are keyed on their memo, just as Post keys new ones, so later posts
            // with the same details merge into them. If two stored entries share a key, the later
            // one replaces the earlier one in the index.
            foreach (var je in transaction.JournalEntries)
            {
                EntryKey entryKey = new EntryKey(je.AccountID, je.CostCentreID, je.DivisionID, je.TaxCode, je.Memo);
                journalEntries[entryKey] = je;
            }
        }

        private void Construct(Journal journal, EvlaLinDataContext db)
        {
            this.journal = journal;
            this.db = db;
            // This is a local copy. Accounts created by GetOrCreateAccountID are appended here so
            // later lookups find them without reloading the journal.
            this.journalAccounts = new List<JournalAccount>(journal.JournalAccounts);
            this.ledgerEntries = new List<LedgerEntry>();
        }

        /// <summary>
        /// Whether or not to associate every <see cref="JournalEntry"/> with an 
        /// Account DTO. By default, this is disabled as no-one uses it still. It
        /// must be enabled manually.
        /// </summary>
        public bool AssociateWithAccount { get; set; }

        /// <summary>
        /// Gets the journal instance this transaction builder was constructed with.
        /// </summary>
        public Journal Journal
        {
            get
            {
                return this.journal;
            }
        }

        #region Debit and Credit Methods

        /// <summary>Add a Debit</summary>
        /// <param name="amount">The amount of the debit.</param>
        /// <param name="accountType">The account the debit is occurring against.</param>
        public JournalEntry Debit(AccountType accountType, decimal amount)
        {
            // The tax code ID here is the literal 1 rather than TaxCode.GSTFree, which the other
            // single-amount overloads use.
            return this.Debit(accountType, amount, 0, 1);
        }

        /// <summary>Add a Debit</summary>
        /// <param name="amount">The amount of the debit.</param>
        /// <param name="accountType">The account the debit is occurring against.</param>
        public JournalEntry Debit(AccountType accountType, long? costCentreId, decimal amount)
        {
            return this.Debit(accountType, costCentreId, amount, 0, TaxCode.GSTFree);
        }

        /// <summary>Add a Debit</summary>
        /// <param name="amount">The amount of the debit.</param>
        /// <param name="accountType">The account the debit is occurring against.</param>
        /// <returns>The Journal Entry that was added</returns>
        public JournalEntry Debit(long accountId, decimal amount)
        {
            return this.Debit(accountId, amount, 0, TaxCode.GSTFree, null);
        }

        /// <summary>Add a Debit</summary>
        /// <param name="amount">The amount of the debit.</param>
        /// <param name="accountType">The account the debit is occurring against.</param>
        /// <returns>The Journal Entry that was added</returns>
        public JournalEntry Debit(long accountId, decimal amount, string description)
        {
            return this.Debit(accountId, amount, 0, TaxCode.GSTFree, description);
        }

        /// <summary>Add a Debit</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the debit.</param>
        /// <param name="accountType">The account the debit is occurring against.</param>
        /// <returns>The Journal Entry that was added</returns>
        public JournalEntry Debit(long accountId, decimal exTaxAmount, decimal taxAmount, TaxCode taxCode, string description)
        {
            return this.Debit(accountId, null, exTaxAmount, taxAmount, (long)taxCode, description);
        }

        /// <summary>Add a Debit</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the debit.</param>
        /// <param name="accountType">The account the debit is occurring against.</param>
        /// <returns>The Journal Entry that was added</returns>
        public JournalEntry Debit(long accountId, long? costCentreId, decimal exTaxAmount, decimal taxAmount, TaxCode taxCode)
        {
            return this.Debit(accountId, costCentreId, exTaxAmount, taxAmount, (long)taxCode, null);
        }

        /// <summary>Add a Debit</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the debit.</param>
        /// <param name="accountType">The account the debit is occurring against.</param>
        /// <returns>The Journal Entry that was added</returns>
        public JournalEntry Debit(long accountId, decimal exTaxAmount, decimal taxAmount, long taxCode)
        {
            return this.Post(accountId, null, true, exTaxAmount, taxAmount, taxCode);
        }

        public JournalEntry Debit(long accountId, long? costCentreId, decimal exTaxAmount, decimal taxAmount, long taxCode, string description)
        {
            return this.Post(accountId, costCentreId, true, exTaxAmount, taxAmount, taxCode, description, false, null);
        }

        /// <summary>Add a Debit</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the debit.</param>
        /// <param name="accountType">The account the debit is occurring against.</param>
        /// <returns>The Journal Entry that was added</returns>
        public JournalEntry Debit(AccountType accountType, decimal exTaxAmount, decimal taxAmount, TaxCode taxCode)
        {
            return this.Post(accountType, null, true, exTaxAmount, taxAmount, (long)taxCode);
        }

        /// <summary>Add a Debit</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the debit.</param>
        /// <param name="accountType">The account the debit is occurring against.</param>
        /// <returns>The Journal Entry that was added</returns>
        public JournalEntry Debit(AccountType accountType, long? costCentreId, decimal exTaxAmount, decimal taxAmount, TaxCode taxCode)
        {
            return this.Post(accountType, costCentreId, true, exTaxAmount, taxAmount, (long)taxCode);
        }

        /// <summary>Add a Debit</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the debit.</param>
        /// <param name="accountType">The account the debit is occurring against.</param>
        /// <returns>The Journal Entry that was added</returns>
        public JournalEntry Debit(AccountType accountType, long? costCentreId, decimal exTaxAmount, decimal taxAmount, long taxCodeId)
        {
            return this.Post(accountType, costCentreId, true, exTaxAmount, taxAmount, taxCodeId);
        }

        /// <summary>Add a Debit</summary>
        /// <param name="amount">The amount of the debit.</param>
        /// <param name="accountType">The account the debit is occurring against.</param>
        public JournalEntry Debit(AccountType accountType, decimal exTaxAmount, decimal taxAmount, long taxCodeId)
        {
            return this.Post(accountType, true, exTaxAmount, taxAmount, taxCodeId);
        }

        /// <summary>Add a Credit</summary>
        /// <param name="amount">The amount of the credit.</param>
        /// <param name="accountType">The account the credit is occurring against.</param>
        public JournalEntry Credit(AccountType accountType, decimal amount)
        {
            // The tax code ID 1 is passed as a literal, as in the matching Debit overload.
            return this.Post(accountType, false, amount, 0, 1);
        }

        /// <summary>Add a Credit</summary>
        /// <param name="amount">The amount of the credit.</param>
        /// <param name="accountType">The account the credit is occurring against.</param>
        public JournalEntry Credit(AccountType accountType, long? costCentreId, decimal amount)
        {
            return this.Post(accountType, costCentreId, false, amount, 0, 1);
        }

        /// <summary>Add a Credit</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the credit.</param>
        /// <param name="accountType">The account the credit is occurring against.</param>
        public JournalEntry Credit(AccountType accountType, decimal exTaxAmount, decimal taxAmount, TaxCode taxCode)
        {
            return this.Credit(accountType, exTaxAmount, taxAmount, (long)taxCode);
        }

        /// <summary>Add a Credit</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the credit.</param>
        /// <param name="accountType">The account the credit is occurring against.</param>
        public JournalEntry Credit(AccountType accountType, decimal exTaxAmount, decimal taxAmount, long taxCode)
        {
            return this.Post(accountType, false, exTaxAmount, taxAmount, taxCode);
        }

        /// <summary>Add a Credit</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the credit.</param>
        /// <param name="accountType">The account the credit is occurring against.</param>
        public JournalEntry Credit(AccountType accountType, decimal exTaxAmount, decimal taxAmount, long taxCode, string description)
        {
            return this.Post(accountType, false, exTaxAmount, taxAmount, taxCode, description);
        }

        /// <summary>Add a Credit</summary>
        /// <param name="amount">The amount of the credit.</param>
        /// <param name="accountType">The account the credit is occurring against.</param>
        public JournalEntry Credit(long accountId, decimal amount)
        {
            return this.Post(accountId, null, false, amount, 0, 1);
        }

        /// <summary>Add a Credit</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the credit.</param>
        /// <param name="accountType">The account the credit is occurring against.</param>
        public JournalEntry Credit(long accountId, long? costCentreId, decimal amount, string description)
        {
            return this.Post(accountId, costCentreId, false, amount, 0, 1, description, false, null);
        }

        /// <summary>Add a Credit</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the credit.</param>
        /// <param name="accountType">The account the credit is occurring against.</param>
        public JournalEntry Credit(long accountId, decimal exTaxAmount, decimal taxAmount, long taxCode)
        {
            return this.Post(accountId, null, false, exTaxAmount, taxAmount, taxCode);
        }

        /// <summary>Add a Credit</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the credit.</param>
        /// <param name="accountType">The account the credit is occurring against.</param>
        public JournalEntry Credit(long accountId, decimal exTaxAmount, decimal taxAmount, long taxCode, string description)
        {
            return this.Post(accountId, null, false, exTaxAmount, taxAmount, taxCode, description, false, null);
        }

        /// <summary>Add a Credit</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the credit.</param>
        /// <param name="accountType">The account the credit is occurring against.</param>
        public JournalEntry Credit(long accountId, long? costCentreId, decimal exTaxAmount, decimal taxAmount, long taxCode, string description)
        {
            return this.Post(accountId, costCentreId, false, exTaxAmount, taxAmount, taxCode, description, false, null);
        }

        /// <summary>Add a Credit</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the credit.</param>
        /// <param name="accountType">The account the credit is occurring against.</param>
        public JournalEntry Credit(AccountType accountType, long? costCentreId, decimal exTaxAmount, decimal taxAmount, long taxCode)
        {
            return this.Post(accountType, costCentreId, false, exTaxAmount, taxAmount, taxCode);
        }

        /// <summary>Add a Credit</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the credit.</param>
        /// <param name="accountType">The account the credit is occurring against.</param>
        public JournalEntry Credit(long accountId, long? costCentreId, decimal exTaxAmount, decimal taxAmount, long taxCode)
        {
            return this.Post(accountId, costCentreId, false, exTaxAmount, taxAmount, taxCode);
        }

        /// <summary>Add a Post</summary>
        /// <param name="amount">The exTaxAmount of the credit.</param>
        /// <param name="accountType">The account the credit is occurring against.</param>
        /// <param name="isDebit">True if a debit; otherwise false</param>
        public JournalEntry Post(AccountType accountType, bool isDebit, decimal exTaxAmount, decimal taxAmount, TaxCode taxCode)
        {
            return this.Post(accountType, null, isDebit, exTaxAmount, taxAmount, (long)taxCode, null);
        }

        /// <summary>Add a Post</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the credit.</param>
        /// <param name="accountType">The account the credit is occurring against.</param>
        /// <param name="isDebit">True if a debit; otherwise false</param>
        public JournalEntry Post(AccountType accountType, bool isDebit, decimal exTaxAmount, decimal taxAmount, long taxCodeId)
        {
            return this.Post(accountType, null, isDebit, exTaxAmount, taxAmount, taxCodeId, null);
        }

        /// <summary>Add a Post</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the credit.</param>
        /// <param name="accountType">The account the credit is occurring against.</param>
        /// <param name="isDebit">True if a debit; otherwise false</param>
        public JournalEntry Post(AccountType accountType, long? costCentreId, bool isDebit, decimal exTaxAmount, decimal taxAmount, long taxCode)
        {
            return this.Post(accountType, costCentreId, isDebit, exTaxAmount, taxAmount, taxCode, null);
        }

        /// <summary>Add a Post</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the credit.</param>
        /// <param name="accountType">The account the credit is occurring against.</param>
        /// <param name="isDebit">True if a debit; otherwise false</param>
        public JournalEntry Post(AccountType accountType, bool isDebit, decimal exTaxAmount, decimal taxAmount, long taxCode, string memo)
        {
            return this.Post(this.GetAccount(accountType).AccountID, null, isDebit, exTaxAmount, taxAmount, taxCode, memo, false, null);
        }

        /// <summary>Add a Post</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the credit.</param>
        /// <param name="accountType">The account the credit is occurring against.</param>
        /// <param name="isDebit">True if a debit; otherwise false</param>
        public JournalEntry Post(AccountType accountType, bool isDebit, decimal exTaxAmount, decimal taxAmount, TaxCode taxCode, string memo)
        {
            // TaxCode is cast to int here and widened to long. Other overloads cast straight to
            // long. The resulting value is the same.
            return this.Post(this.GetAccount(accountType).AccountID, null, isDebit, exTaxAmount, taxAmount, (int)taxCode, memo, false, null);
        }

        /// <summary>Add a Post</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the credit.</param>
        /// <param name="accountType">The account the credit is occurring against.</param>
        /// <param name="isDebit">True if a debit; otherwise false</param>
        public JournalEntry Post(AccountType accountType, long? costCentreId, bool isDebit, decimal exTaxAmount, decimal taxAmount, long taxCode, string memo)
        {
            return this.Post(this.GetAccount(accountType).AccountID, costCentreId, isDebit, exTaxAmount, taxAmount, taxCode, memo, false, null);
        }

        /// <summary>Add a Post</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the credit.</param>
        /// <param name="accountId">The identifier of the account the credit is occurring against.</param>
        /// <param name="isDebit">True if a debit; otherwise false</param>
        public JournalEntry Post(long accountId, bool isDebit, decimal exTaxAmount, decimal taxAmount, long taxCode)
        {
            return this.Post(accountId, null, isDebit, exTaxAmount, taxAmount, taxCode, null, false, null);
        }

        /// <summary>Add a Post</summary>
        /// <param name="exTaxAmount">The exTaxAmount of the credit.</param>
        /// <param name="accountId">The identifier of the account the credit is occurring against.</param>
        /// <param name="isDebit">True if a debit; otherwise false</param>
        public JournalEntry Post(long accountId, long? costCentreId, bool isDebit, decimal exTaxAmount, decimal taxAmount, long taxCode)
        {
            return this.Post(accountId, costCentreId, isDebit, exTaxAmount, taxAmount, taxCode, null, false, null);
        }

        public JournalEntry Post(long accountId, JournalType journalType, long? costCentreId, long? divisionId, decimal exTaxAmount, decimal taxAmount, long taxCodeId, string memo, bool includeZero)
        {
            // Only JournalType.Debit gives a debit. Every other value posts a credit.
            return Post(accountId, costCentreId, journalType == Library.TransactionBuilder.JournalType.Debit, exTaxAmount, taxAmount, taxCodeId, memo, includeZero, divisionId);
        }

        /// <summary>
        /// Post to account specified
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="isDebit"></param>
        /// <param name="exTaxAmount"></param>
        /// <param name="taxAmount"></param>
        /// <param name="taxCode"></param>
        /// <returns>The posted journal entry</returns>
        public JournalEntry Post(long accountId, long? costCentreId, bool isDebit, decimal exTaxAmount, decimal taxAmount, long taxCode, string memo, bool includeZero = false, long? divisionId = null)
        {
            if (this.db == null)
            {
                throw new InvalidOperationException("To use this method, DataContext must be set when the TransactionBuilder is constructed.");
            }

            // An account ID of 0 is rejected with an accounting fault, before the general "not in
            // this journal" ArgumentException that GetAccount would throw.
            if (accountId == 0)
            {
                throw FaultUtils.CreateFaultException<AccountingFault>(new AccountingFault(AccountingErrorCode.NoValidAccount, "Cannot find account with ID 0"));
            }

            // The zero check runs before the account lookup, so a zero post to an account outside
            // the journal returns null instead of throwing.
            if (!includeZero && exTaxAmount == 0)
            {
                return null;
            }

            // This lookup throws ArgumentException when the account is not one of the journal's
            // accounts.
            Account account = this.GetAccount(accountId);
            EntryKey entryKey = new EntryKey(accountId, costCentreId, divisionId, taxCode, memo);

            JournalEntry e;
            // When an entry with this key already exists, an opposite-side post is subtracted and
            // the entry keeps its original side. Example: a debit of 100 followed by a credit of
            // 30 leaves a debit of 70. A credit of 130 would leave a debit of -30; the side is not
            // flipped.
            if (journalEntries.ContainsKey(entryKey))
            {
                e = journalEntries[entryKey];
                e.Amount += (e.IsDebit == isDebit ? 1 : -1) * exTaxAmount;
                // Tax is merged with the same sign rule as the amount.
                e.Tax += (e.IsDebit == isDebit ? 1 : -1) * taxAmount;
            }
            else
            {
                // Only a new entry takes its side (IsDebit) from this call.
                e = this.db.MakeJournalEntry(account, isDebit, exTaxAmount);
                if(this.AssociateWithAccount)
                {
                    e.Account = account;
                }
                e.CostCentreID = costCentreId;
                e.TaxCode = taxCode;
                e.Tax = taxAmount;
                e.DivisionID = divisionId;
                journalEntries[entryKey] = e;
            }
            // The memo is part of the key, so on a merge this writes back the same value.
            e.Memo = memo;

            // Entries built for an existing transaction are stamped with its ID. For new
            // transactions the ID comes from MakeTransaction in GetTransaction.
            if (this.transaction != null)
            {
                e.TransactionID = transaction.TransactionID;
            }

            return e;
        }

        /// <summary>
        /// Each entry is posted again, with no memo and no division. Entries that differed only in
        /// those fields therefore merge into one line. Zero-amount entries are skipped.
        /// </summary>
        public void PostEntries(IEnumerable<JournalEntry> entries)
        {
            foreach (JournalEntry e in entries)
            {
                this.Post(e.AccountID, e.CostCentreID, e.IsDebit, e.Amount, e.Tax, e.TaxCode);
            }
        }

        #endregion

        #region Add entry and existence-checking

        /// <summary>Removes any journal entries and ledger entries that match the given entry.</summary>
        /// <param name="accountType">The account to match.</param>
        /// <param name="taxCode">The tax type to match.</param>
        public void RemoveEntry(AccountType accountType, TaxCode taxCode)
        {
            // The key has a null cost centre, division and memo, so only entries posted without
            // any of these are matched and removed.
            EntryKey key = new EntryKey(GetAccount(accountType).AccountID, null, null, (int)taxCode, null);

            if (journalEntries.ContainsKey(key))
            {
                JournalEntry entry = journalEntries[key];
                this.RemoveEntry(entry);
                // RemoveEntry(entry) has already removed this key, so this second removal does
                // nothing.
                journalEntries.Remove(key);
            }
        }

        /// <summary>
        /// Removes the entry from this builder. When built for an existing transaction, it is also
        /// detached from that transaction's JournalEntries.
        /// </summary>
        public void RemoveEntry(JournalEntry journalEntry)
        {
            // Entries from another builder are rejected before the key lookup below.
            if (!journalEntries.Values.Contains(journalEntry))
                throw new InvalidOperationException("The given journal entry does not belong to this transaction");

            var kvp = journalEntries.Single(kv => kv.Value == journalEntry);
            journalEntries.Remove(kvp.Key);
            if (this.transaction != null)
            {
                this.transaction.JournalEntries.Remove(journalEntry);
            }
        }

        public void RemoveAllEntries()
        {
            // A snapshot is taken with ToArray because RemoveEntry changes the dictionary, and
            // changing a Dictionary while enumerating it throws.
            foreach (JournalEntry entry in journalEntries.Values.ToArray())
            {
                this.RemoveEntry(entry);
            }
        }

        /// <summary>Gets whether this transaction has an entry with the given details, in this journal.</summary>
        /// <param name="accountType">The account to check for in the journal.</param>
        /// <param name="taxCode">The tax type of the entry.</param>
        /// <returns>True if the journal has an entry as specified</returns>
        public bool HasEntry(AccountType accountType)
        {
            return this.GetJournalEntry(accountType) != null;
        }

        /// <summary>Gets whether this transaction has an entry with the given details, in this journal.</summary>
        /// <param name="accountType">The account to check for in the journal.</param>
        /// <param name="taxCode">The tax type of the entry.</param>
        /// <returns>True if the journal has an entry as specified</returns>
        public bool HasEntry(AccountType accountType, TaxCode taxCode)
        {
            return this.GetJournalEntry(accountType, taxCode) != null;
        }

        /// <summary>
        /// Gets the past or present JournalEntry corresponding to the given ledger entry. 
        /// If the builder is not inside a transaction scope, and the LedgerEntry is yet to be 
        /// posted, then null is returned.
        /// </summary>
        /// <param name="le"></param>
        /// <returns></returns>
        public JournalEntry GetJournalEntry(AccountType accountType)
        {
            // Uses TaxCode.GSTFree with a null cost centre, division and memo, so an entry posted
            // with any of these will not be found.
            return this.GetJournalEntry(accountType, TaxCode.GSTFree);
        }

        /// <summary>
        /// Gets the past or present JournalEntry corresponding to the given ledger entry. 
        /// If the builder is not inside a transaction scope, and the LedgerEntry is yet to be 
        /// posted, then null is returned.
        /// </summary>
        /// <param name="le"></param>
        /// <returns></returns>
        public JournalEntry GetJournalEntry(AccountType accountType, TaxCode taxCode)
        {
            // This is an exact key lookup: a null cost centre, division and memo are required.
            EntryKey key = new EntryKey(this.GetAccount(accountType).AccountID, null, null, (int)taxCode, null);
            if (!journalEntries.ContainsKey(key))
            {
                return null;
            }
            return journalEntries[key];
        }

        /// <summary>
        /// Gets the past or present JournalEntry corresponding to the given ledger entry. 
        /// If the builder is not inside a transaction scope, and the LedgerEntry is yet to be 
        /// posted, then null is returned.
        /// </summary>
        /// <param name="le"></param>
        /// <returns></returns>
        public JournalEntry GetJournalEntry(long accountId)
        {
            return this.GetJournalEntry(accountId, TaxCode.GSTFree);
        }

        /// <summary>
        /// Gets the past or present JournalEntry corresponding to the given ledger entry. 
        /// If the builder is not inside a transaction scope, and the LedgerEntry is yet to be 
        /// posted, then null is returned.
        /// </summary>
        /// <param name="le"></param>
        /// <returns></returns>
        public JournalEntry GetJournalEntry(long accountId, TaxCode taxCode)
        {
            // Unlike the AccountType overloads, this one ignores cost centre, division and memo.
            // SingleOrDefault throws InvalidOperationException when more than one entry matches.
            return
                journalEntries
                .Where(kvp => kvp.Value.AccountID == accountId && kvp.Key.TaxCode == (int)taxCode)
                .Select(kvp => kvp.Value)
                .SingleOrDefault();
        }

        #endregion

        #region GetTransaction Methods

        /// <summary>
        /// Gets a transaction from this builder
        /// </summary>
        /// <returns></returns>
        public Transaction GetTransaction()
        {
            // Only valid after a transaction exists, either passed to the constructor or created
            // by the longer GetTransaction overload.
            if (this.transaction == null)
            {
                throw FaultUtils.CreateFaultException<AccountingFault>(new AccountingFault(AccountingErrorCode.NotInstantiated,
                    "Cannot get transaction when the transaction builder is not constructed with a prototype transaction"));
            }

            TransactionType type = (TransactionType)transaction.TransactionType;
            // Every transaction needs at least two journal entries, unless ledger entries are
            // linked.
            if (journalEntries.Count < 2 && ledgerEntries.Count == 0)
            {
                throw FaultUtils.CreateFaultException<AccountingFault>(new AccountingFault(AccountingErrorCode.MissingJournalOrLedgerEntries));
            }
            
            if (type == TransactionType.LedgerTransfer)
            {
                // Journal-type transactions need at least two linked ledger entries whose signed
                // amounts net to zero. Example: a debit of 250 and credits of 200 and 50 give 250
                // - 200 - 50 = 0, which passes. A single ledger entry fails.
                if (ledgerEntries == null || ledgerEntries.Count < 2 ||
                    ledgerEntries.Sum(le => (le.IsDebit ? 1 : -1) * le.Amount) != 0)
                {
                    throw FaultUtils.CreateFaultException<AccountingFault>(new AccountingFault(AccountingErrorCode.InvalidLedgerEntries));
                }
            }
            
            if (ledgerEntries != null && ledgerEntries.Count > 0)
            {
                // Linked ledger entries are assigned to the transaction only when there are some,
                // so an empty list leaves the transaction's existing ledger entries in place.
                transaction.LedgerEntries.Assign(this.ledgerEntries);
            }

            return transaction;
        }

        public Transaction GetTransaction(
            long? divisionId,
            string referenceNumber,
            TransactionType type,
            DateTime date,
            string otherParty,
            string description,
            string memo)
        {
            // The same date is used as both the transaction date and the original date.
            return GetTransaction(divisionId, null, referenceNumber, type, date, date, otherParty, description, memo);
        }

        public Transaction GetTransaction(
            long? divisionId,
            long? accountId,
            string referenceNumber,
            TransactionType type,
            DateTime date,
            string otherParty,
            string description,
            string memo)
        {
            return GetTransaction(divisionId, accountId, referenceNumber, type, date, date, otherParty, description, memo);
        }

        /// <summary>
        /// Gets a transaction given the specified values. The transaction does not
        /// wrap the task within a transaction, so it should participate in any open transaction
        /// that it is currently within.
        /// </summary>
        /// <param name="divisionId">The division to use for Accounts Receivable and Accounts Payable</param>
        /// <param name="referenceNumber">The reference number</param>
        /// <param name="type">Type of the transaction</param>
        /// <param name="date">The date of the transaction</param>
        /// <param name="accountType">The account the transaction is occuring against</param>
        /// <param name="otherParty">The other party the transaction relates to</param>
        /// <param name="description">The description of the transaction</param>
        /// <param name="memo">Any memo for the transaction</param>
        /// <returns>The transaction</returns>
        public Transaction GetTransaction(
            long? divisionId,
            long? accountId,
            string referenceNumber,
            TransactionType type,
            DateTime date,
            DateTime originalDate,
            string otherParty,
            string description,
            string memo)
        {
            if (this.db == null)
            {
                throw new InvalidOperationException("To use this method, DataContext must be set when the TransactionBuilder is constructed.");
            }

            decimal total;
            // The total is the sum of debits. Journal-type transactions total their linked ledger
            // entries, and all other types total their journal entries. Example: journal-entry
            // debits of 80 and 20 give a total of 100, and credits are not counted.
            if (type == TransactionType.LedgerTransfer)
            {
                total = ledgerEntries
                    .Where(le => le.IsDebit)
                    .Sum(le => le.Amount);
            }
            else
            {
                total = journalEntries.Values
                    .Where(je => je.IsDebit)
                    .Sum(je => je.Amount);
            }

            // The new transaction replaces any transaction passed to the constructor.
            // GetTransaction then runs the line-count and balance checks on it.
            this.transaction = this.db.MakeTransaction(journal.JournalID, divisionId, accountId, referenceNumber, type, this.journalEntries.Values.ToArray(),
                date, originalDate, total, otherParty, description, memo, null);
            
            return this.GetTransaction();
        }

        #endregion

        #region Account-retrieval Methods

        /// <summary>
        /// Gets an account for this transaction, from the given type and specifications.
        /// </summary>
        /// <param name="accountType"></param>
        /// <param name="taxCodeDefinitionId">When the account type is Tax Collection, then a tax code must be passed in.</param>
        /// <param name="associatedJournalId">When the account type is ITT, then this must be passed in.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentException">The account type is not in the journal.</exception>
        /// <exception cref="ArgumentException">The account type is not in the journal.</exception>
        private Account OnGetAccount(AccountType accountType, long? taxCodeDefinitionId, long? associatedJournalId)
        {
            try
            {
                Account account = journalAccounts
                    .Where(jta => jta.AccountType == (short)accountType
                                    && (!taxCodeDefinitionId.HasValue || jta.TaxCodeDefinitionID == taxCodeDefinitionId)
                                    && (!associatedJournalId.HasValue || jta.OtherJournalID == associatedJournalId))
                    .Select(jta => jta.Account)
                    .FirstOrDefault();

                if (account == null)
                {
                    throw FaultUtils.CreateFaultException<AccountingFault>(new AccountingFault(AccountingErrorCode.NoValidAccount,
                        string.Format("Cannot find '{0}' account {1}in this journal",
                                       accountType, associatedJournalId.HasValue ? " for journal " + associatedJournalId.ToString() + " " : "")
                        ));
                }

                return account;
            }
            catch (InvalidOperationException)
            {
                throw FaultUtils.CreateFaultException<AccountingFault>(new AccountingFault("Cannot find a unique account of type " + accountType.GetDisplayName()));
            }
        }

        /// <summary>
        /// Returns true if this journal has an account of the specified type
        /// </summary>
        /// <param name="accountType"></param>
        /// <returns></returns>
        public bool HasAccount(AccountType accountType)
        {
            // This is true for any account of the type, whatever its employee, division, tax
            // definition or other journal.
            return journalAccounts.Any(ja => ja.AccountType == (short)accountType);
        }
        
        /// <summary>
        /// Gets an account in this transaction builder from the account type. See also <see cref="GetInterJournalTransferAccount"/>
        /// and <see cref="GetTaxPaymentAccount"/> if you are searching for those types of account, as this method does not
        /// check for what the JournalEntry reference
        /// </summary>
        /// <param name="accountType">The type of account to get</param>
        /// <returns>The Account with the given type</returns>
        /// <exception cref="ArgumentException">Thrown if the account type does not match an account on this builder's journal</exception>
        public Account GetAccount(AccountType accountType)
        {
            // Without tax-definition or journal filters, journals holding several accounts of this
            // type resolve to the first one.
            Account account = this.OnGetAccount(accountType, null, null);
            if (account == null)
            {
                throw new ArgumentException("Journal does not contain an account of type " + accountType.ToString(), "accountType");
            }
            return account;
        }

        /// <summary>
        /// Gets the ITT account on this journal for the given journal
        /// </summary>
        /// <param name="otherJournalId">The journal that the ITT account refers to</param>
        /// <returns>The account on this journal that corresponds to it</returns>
        /// <exception cref="ArgumentException">Thrown if there is no ITT account with the given journal</exception>
        public Account GetInterJournalTransferAccount(long otherJournalId)
        {
            return this.OnGetAccount(AccountType.InterJournalTransfer, null, otherJournalId);
        }

        /// <summary>
        /// Gets the tax payment account for the given tax code
        /// </summary>
        /// <param name="taxDefinitionId">The tax code represented by the tax payment account</param>
        /// <returns>The tax payment account</returns>
        /// <exception cref="ArgumentException">Thrown if there is no tax payment account for the given tax code</exception>
        public Account GetTaxPaymentAccount(long taxDefinitionId)
        {
            return this.OnGetAccount(AccountType.TaxPaid, taxDefinitionId, null);
        }

        /// <summary>
        /// Gets the tax collection account for the given tax code
        /// </summary>
        /// <param name="taxDefinitionId">The tax code represented by the tax collection account</param>
        /// <returns>The tax collection account</returns>
        /// <exception cref="ArgumentException">Thrown if there is no tax collection account for the given tax code</exception>
        public Account GetTaxCollectionAccount(long taxDefinitionId)
        {
            // The lookup uses the TaxCollected account type with the given tax definition.
            Account account = this.OnGetAccount(AccountType.TaxCollected, taxDefinitionId, null);
            if (account == null)
            {
                throw new ArgumentException("Journal does not contain an account for tax collected", "accountType");
            }
            return account;
        }

        /// <summary>
        /// Gets an account in this group of transactions, from the account ID.
        /// </summary>
        /// <param name="accountId">The ID of the account to get</param>
        /// <returns>The account corresponding to the account ID</returns>
        public Account GetAccount(long accountId)
        {
            // An account listed under several types is still found here; the first listing's
            // Account is returned.
            JournalAccount jta = journalAccounts.FirstOrDefault(ja => ja.AccountID == accountId);
            if (jta == null || jta.Account == null)
            {
                throw new ArgumentException(string.Format("Account {0} does not belong to this journal.", accountId));
            }
            return jta.Account;
        }

        /// <summary>
        /// Returns the ID of the journal account matching the type and, when given, the employee
        /// and division. A null employee or division matches any value. If nothing matches and an
        /// employee or division was given, a new account is created, saved and added to this
        /// journal. Throws InvalidOperationException when the builder has no data context.
        /// </summary>
        public long? GetOrCreateAccountID(AccountType accountType, long? employeeId = null, long? accountingDivisionId = null)
        {
            if (this.db == null)
            {
                throw new InvalidOperationException("To use this method, DataContext must be set when the TransactionBuilder is constructed.");
            }

            long? accountId =
                journalAccounts
                .Where(
                ja => ja.AccountType == (int)accountType &&
                        (employeeId == null || ja.EmployeeID == employeeId) &&
                        (accountingDivisionId == null || ja.AccountingDivisionID == accountingDivisionId))
                .Select(ja => (long?)ja.AccountID)
                .FirstOrDefault();

            // Accounts are created only for employee- or division-specific requests. A plain type
            // with no match returns null.
            if (accountId == null && (employeeId != null || accountingDivisionId != null))
            {
                // The new account copies its category, name and code from an existing account of
                // the same type. At least one account of that type must already be in the journal.
                // Sorting by EmployeeID and then division puts entries with null values first,
                // because LINQ to Objects orders null before any value.
                var basic = 
                    journalAccounts
                        .Where(ja => ja.AccountType == (int)accountType)
                        .OrderBy(ja => ja.EmployeeID)
                        .ThenBy(ja => ja.AccountingDivisionID)
                        .Select(ja => ja.Account)
                        .FirstOrDefault();
                
                string entityName = null;
                // When both are given, the employee's sort name is used for the new account's
                // name, and the division name is ignored.
                if (employeeId != null)
                {
                    entityName = 
                        db.Employees
                        .AsExpandable()
                        .Where(em => em.EmployeeID == employeeId)
                        .Select(em => em.Entity.SortName)
                        .FirstOrDefault();
                }
                else if (accountingDivisionId != null)
                {
                    entityName = 
                        db.AccountingDivisions
                        .AsExpandable()
                        .Where(dv => dv.AccountingDivisionID == accountingDivisionId)
                        .Select(dv => dv.Division.DivisionName)
                        .FirstOrDefault();
                }

                JournalAccount journalAccount = db.JournalAccounts.Create();

                journalAccount.JournalID = journal.JournalID;
                journalAccount.AccountType = (short)accountType;
                journalAccount.EmployeeID = employeeId;
                journalAccount.AccountingDivisionID = accountingDivisionId;

                Account account = db.Accounts.Create();

                account.AccountCategoryID = basic.AccountCategoryID;
                // Example: a basic account named "Payroll" with code "6100", for an entity named
                // "North", becomes "Payroll - North" with code "6100 - North". If the name lookup
                // finds nothing, the suffix is empty, giving "Payroll - ".
                account.AccountName = basic.AccountName + " - " + entityName;
                account.AccountCode = basic.AccountCode + " - " + entityName;
                journalAccount.Account = account;

                this.db.JournalAccounts.Add(journalAccount);

                // The journal is marked as updated by the current thread's user, so the journal's
                // timestamp records the new account.
                this.db.Journals.AsExpandable().Where(jn => jn.JournalID == this.journal.JournalID).Single().TimestampAsUpdated(System.Threading.Thread.CurrentPrincipal.Identity.Name);

                // The account ID is read only after saving, so the ID is taken from the saved
                // entity.
                this.db.SaveChanges();

                // Added to the local list so GetAccount(long) and later calls to this method find
                // the new account.
                this.journalAccounts.Add(journalAccount);

                accountId = journalAccount.AccountID;
            }

            return accountId;
        }

        public bool HasAccount(long accountId)
        {
            return journalAccounts.FirstOrDefault(ja => ja.AccountID == accountId) != null;
        }

        /// <summary>
        /// Returns every type under which this account is listed in the journal, because one
        /// account can hold several roles. Throws ArgumentException when the account is not in the
        /// journal.
        /// </summary>
        public IList<AccountType> GetAccountType(long accountId)
        {
            JournalAccount[] jta = journalAccounts
                .Where(ja => ja.AccountID == accountId)
                .ToArray();

            if (jta.Length == 0)
            {
                throw new ArgumentException("Account does not belong to this journal.");
            }

            return jta.Select(l => (AccountType)l.AccountType).ToArray();
        }

        #endregion

        /// <summary>Gets a read only collection of the journal entries that make up this group of transactions</summary>
        public ReadOnlyCollection<JournalEntry> JournalEntries
        {
            get
            {
                // This is a new snapshot list on each call. The entries themselves are the live
                // objects, so changing their fields changes this builder.
                return new ReadOnlyCollection<JournalEntry>(journalEntries.Values.ToList());
            }
        }

        public int JournalEntryCount
        {
            get { return this.journalEntries.Count; }
        }

        public decimal TotalDebits
        {
            get
            {
                // Returns 0 when there are no debit entries. Tax is not included.
                return journalEntries.Where(je => je.Value.IsDebit).Sum(je => (decimal?)je.Value.Amount) ?? 0;
            }
        }

        public decimal TotalCredits
        {
            get
            {
                // Returns 0 when there are no credit entries. Tax is not included.
                return journalEntries.Where(je => !je.Value.IsDebit).Sum(je => (decimal?)je.Value.Amount) ?? 0;
            }
        }

        /// <summary>
        /// Links the given LedgerEntry to the JournalEntries
        /// This ensures that if the ledger entry is deleted,
        /// the accounting entries are reversed.
        /// </summary>
        /// <param name="ledgerEntry">The ledger entry to link</param>
        public void Link(LedgerEntry ledgerEntry)
        {
            // Linked ledger entries count toward the checks in GetTransaction and are flipped by
            // Reverse.
            ledgerEntries.Add(ledgerEntry);
        }

        /// <summary>
        /// Reverses all the entries in this transaction.
        /// </summary>
        public void Reverse()
        {
            // Reversing swaps the side of every journal entry and linked ledger entry. Amounts and
            // tax stay as they are, so calling this twice restores the original sides.
            foreach (var kvp in journalEntries)
            {
                kvp.Value.IsDebit = !kvp.Value.IsDebit;
            }

            foreach (var le in ledgerEntries)
            {
                le.IsDebit = !le.IsDebit;
            }
        }

        /// <summary>
        /// Normalizes amounts in cases where naturally the calculation would leave a floating point 
        /// result. This order is of special significance when dividing levying and tax.
        /// E.g. 90.99999 / 5 * 0.075 would equal 1.3649999998625, wereas 5 * 0.075 * 90.99993 would equal 
        /// 13.65, which would offset balances. 
        /// </summary>
        public void Normalise()
        {
            // GST entries are collected before rounding. The last one in this order is the one
            // that takes up the balancing tax.
            var taxTotals = this.JournalEntries.Where(je => je.TaxCode == (long)TaxCode.GST).ToArray();

            decimal left = 0;

            // Normalize the amounts
            foreach (var je in this.JournalEntries)
            {
                // First round the amounts
                je.Amount = Math.Round(je.Amount, 2, MidpointRounding.AwayFromZero);
                je.Tax = Math.Round(je.Tax, 2, MidpointRounding.AwayFromZero);

                // Each account must belong to the journal, or GetAccountType throws. Tax payment
                // and collection accounts are left out of the net figure, which that tax balances
                // against.
                if (!this.GetAccountType(je.AccountID).Contains(AccountType.TaxPaid)
                    && !this.GetAccountType(je.AccountID).Contains(AccountType.TaxCollected))
                {
                    // The net is debits positive and credits negative. Example: a debit of 110.00
                    // and a credit of 100.00 on ordinary accounts give a net of 10.00.
                    left += (je.IsDebit ? 1 : -1) * je.Amount;
                }
            }

            // Then balance out the tax amounts, collections first, then claims
            foreach (var je in taxTotals)
            {
                if (je.TaxCode == (long)TaxCode.GST)
                {
                    // Only the last GST entry has its tax overwritten; earlier ones keep their
                    // rounded tax. Example: with a net of 10.00 and the last GST entry a credit,
                    // its tax becomes 10.00 and the net drops to 0.
                    if (je == taxTotals.Last())
                    {
                        je.Tax = (je.IsDebit ? -1 : 1) * left;
                    }

                    left -= (je.IsDebit ? -1 : 1) * je.Tax;
                }
            }

            // The balance check compares entry amounts only; tax is not part of it.
            decimal debits = this.JournalEntries.Where(je => je.IsDebit).Sum(je => je.Amount);
            decimal credits = this.JournalEntries.Where(je => !je.IsDebit).Sum(je => je.Amount);

            // Verify that debits and credits equal out
            if (Math.Abs(debits - credits) > 0.05M)
            {
                throw FaultUtils.CreateFaultException<AccountingFault>(new AccountingFault("Unbalanced transaction after normalisation."));
            }
        }

        public override string ToString()
        {
            // One line per entry shows the side, account ID and amount; credits are indented with
            // a tab.
            return "TxBuilder \n" + string.Join("\n", this.journalEntries.Select(jn => string.Format("{0} {1} {2}", jn.Value.IsDebit ? "DR " : "\tCR ", jn.Key.AccountID, jn.Value.Amount)).ToArray());
        }

        /// <summary>
        /// Used by the Post overload that takes a JournalType, where only Debit counts as a debit.
        /// </summary>
        public enum JournalType
        {
            Credit,
            Debit
        }
    }
}
