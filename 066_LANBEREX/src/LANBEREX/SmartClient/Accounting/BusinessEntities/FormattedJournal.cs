/*
 * Wraps a domain Journal so client code can show its journal type as a display name, pick accounts
 * out of its journal accounts by type, code or name, and compare journals by identity. Equality
 * and hashing follow JournalID once it is non-zero. A journal whose JournalID is 0 falls back to
 * the base class's Equals and GetHashCode, so two different new journals do not count as equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    public class FormattedJournal : JournalDecorator
    {
        public FormattedJournal(Journal inner) : base(inner)
        {
        }

        public string JournalTypeName
        {
            // Casts Inner.JournalType to the JournalType enum before EnumUtils looks up its
            // display name.
            get { return EnumUtils.GetDisplayName((JournalType)Inner.JournalType); }
        }
        
        public List<FormattedTransaction> FormattedTransactions { get; set; }

        public virtual IList<Account> GetAccounts(AccountType? accountType = null)
        {
            // A null accountType keeps every journal account. Otherwise the enum is cast to short
            // and compared with each journal account's AccountType. A new list is built on each
            // call.
            return JournalAccounts.Where(ja => !accountType.HasValue || ja.AccountType == (short) accountType.Value).Select(ja => ja.Account).ToList();
        }

        public virtual FormattedAccount GetAccount(string accountCode)
        {
            // Uses an exact, case-sensitive code comparison, and the first match wins. Returns
            // null when no account has the code. Each call creates a new FormattedAccount wrapper.
            return JournalAccounts.Where(ja => ja.Account.AccountCode == accountCode).Select(ja => new FormattedAccount(ja.Account)).FirstOrDefault();
        }

        public virtual IList<Account> GetAccountsByNames(List<string> accountNames)
        {
            // Each journal account is tested once against the name list, so repeated names in
            // accountNames do not repeat accounts in the result.
            return JournalAccounts.Where(ja => accountNames.Contains(ja.Account.AccountName)).Select(ja => ja.Account).ToList();
        }

        public override bool Equals(object obj)
        {
            FormattedJournal other = obj as FormattedJournal;
            if (other == null)
            {
                return false;
            }
            // Comparing IDs would make all journals with ID 0 equal, so the base comparison is
            // used for them instead.
            if (JournalID == 0)
            {
                return base.Equals(obj);
            }
            return JournalID == other.JournalID;
        }
        
        public override int GetHashCode()
        {
            // Mirrors the ID-0 rule in Equals, so equal saved journals produce equal hashes.
            if (JournalID == 0)
            {
                return base.GetHashCode();
            }
            return JournalID.GetHashCode();
        }
    }
}
