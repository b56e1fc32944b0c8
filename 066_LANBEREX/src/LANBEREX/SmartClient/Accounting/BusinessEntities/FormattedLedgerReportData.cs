/*
 * Holds the header fields and entries for printing one ledger and keeps each entry's
 * RunningBalance in step with them. Assigning LedgerEntries sorts the entries chronologically,
 * then recomputes running balances through CalculateRunningBalance. Assigning LedgerSummary also
 * recomputes them. LedgerName and OwnerDisplayName build read-only labels from Ledger. They return
 * null when Ledger, or the matter or supplier they need, is absent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using NGenerics.Sorting;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    /// <summary>
    /// Used to report/print a formatted ledger data
    /// </summary>
    public class FormattedLedgerReportData
    {
        public string ReportTitle { get; set; }
        
        public FormattedLedger Ledger { get; set; }

        public FormattedClient Client { get; set; }

        public FormattedSupplier Supplier { get; set; }

        public SummarisedFormattedMatter Matter { get; set; }

        public string PeriodDescription { get; set; }

        public string AccountNames { get; set; }

        public bool ShowReversal { get; set; }

        /// <summary>
        /// Never null once the LedgerEntries setter has run, since a null assignment is replaced by
        /// an empty list.
        /// </summary>
        private BindingList<FormattedLedgerEntry> _ledgerEntries;
        /// <summary>
        /// Its OpeningBalance seeds the running balance.
        /// </summary>
        private LedgerSummary _ledgerSummary;

        public LedgerSummary LedgerSummary
        {
            get
            {
                return _ledgerSummary;
            }
            set
            {
                // Assigning a value that does not differ by != skips recalculation.
                if (_ledgerSummary != value)
                {
                    _ledgerSummary = value;
                    // Refreshes balances from the new opening balance; this does nothing while no
                    // entries are set.
                    CalculateRunningBalance();                        
                }
                
            }
        }

        /// <summary>
        /// Running balances are recomputed only when this or LedgerSummary is assigned. Adding,
        /// removing or editing items in the list afterwards does not recompute them.
        /// </summary>
        public BindingList<FormattedLedgerEntry> LedgerEntries
        {
            get
            {
                return _ledgerEntries;
            }
            set
            {
                // Reassigning the same list instance skips both the sort and the recalculation.
                if (_ledgerEntries != value)
                {
                    _ledgerEntries = value;

                    if (value == null)
                    {
                        // A null assignment becomes an empty list, so readers never get null and
                        // recalculation runs over no entries.
                        _ledgerEntries = new BindingList<FormattedLedgerEntry>();
                    }
                    else
                    {
                        // Sorts the assigned list by the calendar day of EntryDate, ignoring time
                        // of day; entries on the same day fall back to CreatedOn. For example, two
                        // entries dated the same day at 16:00 and 09:00 are ordered by when each
                        // was created, not by those times.
                        QuickSorter<FormattedLedgerEntry> sorter = new QuickSorter<FormattedLedgerEntry>();
                        sorter.Sort(_ledgerEntries, delegate(FormattedLedgerEntry x, FormattedLedgerEntry y)
                        {
                            if (x.EntryDate.Date.Equals(y.EntryDate.Date))
                            {
                                return x.CreatedOn.CompareTo(y.CreatedOn);    
                            }
                            else
                            {
                                return x.EntryDate.Date.CompareTo(y.EntryDate.Date);    
                            }
                            
                        });
                    }

                    // Runs after sorting so balances accumulate in chronological order; it also
                    // runs for the empty-list case.
                    CalculateRunningBalance();
                }
            }
        }

        /// <summary>
        /// This is only used for printing an trust deposit
        /// </summary>
        public TrustDepositRequestData TrustDepositRequest { get; set; }

        /// <summary>
        /// Null when no Ledger is set, otherwise the ledger's DisplayName.
        /// </summary>
        public virtual string LedgerName
        { 
            get 
            {
                if (Ledger == null)
                {
                    return null;                
                }

                return Ledger.DisplayName;                
            }
        }

        public virtual string OwnerDisplayName
        {
            get
            {
                if (Ledger == null)
                {
                    return null;
                }

                // Office (matter) and Trust ledgers show the matter number, client name and details; other
                // kinds apart from Supplier have no owner name.
                if (Ledger.LedgerType == (short)LedgerType.Office || Ledger.LedgerType == (short)LedgerType.Trust)
                {
                    if (Ledger.Matter == null)
                    {
                        return null;
                    }

                    // Joins the matter number, the client name in parentheses and the details,
                    // separated by spaces.
                    return string.Format("{0} ({1}) {2}", Ledger.Matter.MatterNumber, Ledger.Matter.ClientName, 
                        Ledger.Matter.Details);
                }
                else if (Ledger.LedgerType == (short)LedgerType.Supplier)
                {
                    if (Ledger.Supplier == null)
                    {
                        return null;
                    }

                    return string.Format("{0}", Ledger.Supplier.FullName);
                }
                else
                {
                    return null;
                }
            }
        }
        
        /// <summary>
        /// Recomputes each entry's RunningBalance in list order, starting from the summary's
        /// opening balance or zero when there is no summary. For Trust, ControlledMoney and Supplier
        /// ledgers balances are subtracted, otherwise the opening balance is negated and balances
        /// added. Example: opening 100 and entries 30, -10 on a Trust ledger give 70 then 80.
        /// Ledger must be set before entries or summary, or this throws.
        /// </summary>
        private void CalculateRunningBalance()
        {
            // Entries are not yet assigned, which is the case when LedgerSummary is set first.
            if (_ledgerEntries == null)
            {
                return;
            }

            decimal runningBalance =  (LedgerSummary == null ? decimal.Zero : 
                LedgerSummary.OpeningBalance);

            if (!(Ledger.LedgerType == (short)LedgerType.Trust 
                || Ledger.LedgerType == (short)LedgerType.ControlledMoney
                || Ledger.LedgerType == (short)LedgerType.Supplier))
            {
                runningBalance = -runningBalance;
            }

            foreach (FormattedLedgerEntry entry in _ledgerEntries)
            {
                if (Ledger.LedgerType == (short)LedgerType.Trust 
                    || Ledger.LedgerType == (short)LedgerType.ControlledMoney
                    || Ledger.LedgerType == (short)LedgerType.Supplier)
                {
                    // A null Balance counts as zero, so that entry repeats the previous running
                    // balance.
                    runningBalance -= entry.Balance.GetValueOrDefault();
                }
                else
                {
                    runningBalance += entry.Balance.GetValueOrDefault();
                }

                // Overwrites any RunningBalance the entry already had.
                entry.RunningBalance = runningBalance;
            }            
        }        
    }
}
