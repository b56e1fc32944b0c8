/*
 * Wraps an AccountSummary for a ledger view. It exposes the summary's totals and IDs, wraps the
 * account in a FormattedAccount, and holds a bindable list of journal entries. Assigning that list
 * sorts it by entry date and fills in each entry's running balance from the opening balance, so
 * balances are only present once the list has been assigned through the property. Cost centre and
 * division names are stored on this object rather than read from the wrapped summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    public class FormattedAccountSummary : Decorator<AccountSummary>
    {

        private BindingList<FormattedJournalEntry> _journalEntries;
        public FormattedAccountSummary(AccountSummary inner)    : base(inner)
        {
            // Inner must not be null, because its Account is read here.
            Account = new FormattedAccount(inner.Account);
        }

        [DataMember]
        public FormattedAccount Account { get; private set; }

        ///// <summary>
        ///// Account category of this account summary.
        ///// </summary>
        public virtual String CategoryName
        {
            get { return this.Inner.AccountCategory; }
        }

        public virtual string AccountName
        {
            get { return this.Account == null ?  null :this.Account.AccountName; }
        }

        public virtual string AccountCode
        {
            get { return this.Account == null ?   null :this.Account.AccountCode; }
        }

        public virtual decimal OpeningBalance
        {
            get { return this.Inner.OpeningBalance; }
        }

        ///// <summary>
        ///// Collection of journal entry that are sorted in debit, credit order and running balance is calculated starting with the opening balance.
        ///// </summary>
        public BindingList<FormattedJournalEntry>  JournalEntries
        {
            get { return _journalEntries; }
            set
            {
                // Assigning the same list again is skipped, so balances are not recalculated. A
                // null assignment is replaced by an empty list, so the calculation and later
                // readers never see null.
                if (_journalEntries != value)
                {
                    _journalEntries = value;
                    if (value == null)
                        _journalEntries = new BindingList<FormattedJournalEntry>();
                    CalculateRunningBalance();
                }
            }
        }

        [DataMember]
        public decimal TotalDebits
        {
            get { return Inner.TotalDebits; }
        }

        [DataMember]
        public decimal TotalCredits
        {
            get { return Inner.TotalCredits; }
        }

        [DataMember]
        public Nullable<long> CostCentreID
        {
            get { return this.Inner.CostCentreID; }
        }

        private string _costCentreName;
        public string CostCentreName
        {
            get { return _costCentreName; }
            set 
            {
                if (_costCentreName != value)
                {
                    _costCentreName = value;
                }
            }
        }

        [DataMember]
        public Nullable<long> DivisionID
        {
            get { return this.Inner.DivisionID; }
        }

        private string _divisionName;
        public string DivisionName
        {
            get { return _divisionName; }
            set
            {
                if (_divisionName != value)
                {
                    _divisionName = value;
                }
            }
        }

        public decimal Balance
        {
            // Computed here rather than read from the summary: an opening balance of 100 plus
            // debits of 50 minus credits of 20 gives 130.
            get { return this.OpeningBalance + TotalDebits - TotalCredits; }
        }

        public decimal ClearedBalance
        {
            get
            {
                return this.Inner.ClearedBalance;
            }
        }

        /// <summary>
        /// Fills RunningBalance property of the SortedJournalEnties based on the account type and opening balance.
        /// </summary>
        private void CalculateRunningBalance()
        {
            // Sorts the list in place by entry date. When either entry has no date, the comparer
            // reports the two as equal, so where undated entries end up depends on the sorter.
            NGenerics.Sorting.ComparisonSorter<FormattedJournalEntry> sorter = new NGenerics.Sorting.QuickSorter<FormattedJournalEntry>();
            sorter.Sort(_journalEntries, delegate(FormattedJournalEntry x, FormattedJournalEntry y)
            {
                if (x.EntryDate.HasValue && y.EntryDate.HasValue)
                {
                    return x.EntryDate.Value.CompareTo(y.EntryDate.Value);
                }

                return 0;
            });

            decimal? accountBalance = OpeningBalance;
            // The entry that carries the opening-balance key gets the opening balance itself and
            // is left out of the accumulation, so the opening amount is not counted twice.
            FormattedJournalEntry openingJe = _journalEntries.FirstOrDefault(k => k.UniqueID == WebService.ServiceContracts.DataTypes.JournalEntrySimpleAggregate.OpeningBalanceKey);
            if(openingJe != null)
                openingJe.RunningBalance = accountBalance;
            IEnumerable<FormattedJournalEntry> restJournalEntries = _journalEntries.Where(k => k != openingJe);
            foreach (FormattedJournalEntry je in restJournalEntries)
            {
                // Missing debits or credits count as zero. For example, an opening balance of 100
                // followed by a 30 debit gives 130, then a 10 credit gives 120; balances follow
                // the sorted order.
                accountBalance += ((je.Debit ?? 0) - (je.Credit ?? 0));
                je.RunningBalance = accountBalance;
            }
        }
    }
}
