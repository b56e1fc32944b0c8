/*
 * Wraps TrustLedgersReportData and adds the derived totals a trust ledger report needs. An
 * account's balance is its total debits minus its total credits. TrustAccountBalance adds these up
 * over the cash accounts, and StatutoryDepositBalance does the same for the single statutory
 * account. TotalTrustFunds combines the two. AccountLedgerVariance compares that total with the
 * sum of the per-matter ledger balances. Each value is recomputed from Inner on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    public class FormattedTrustLedgersReportData : Decorator<TrustLedgersReportData>
    {
        /// <summary>
        /// A public field that is not backed by Inner; whatever sets it owns its value, and it
        /// stays null until assigned.
        /// </summary>
        public int? StartPage;

        public FormattedTrustLedgersReportData(TrustLedgersReportData inner) : base(inner) { }

        public string JournalName
        {
            get
            {
                return Inner.JournalName;
            }
        }

        public string SelectedAccountName
        {
            get
            {
                return Inner.SelectedAccountName;
            }
        }

        public DateTime PeriodEnding
        {
            get
            {
                return Inner.PeriodEnding;
            }
        }

        public int? NoActivityDays
        {
            get
            {
                return Inner.NoActivityDays;
            }
        }

        public decimal StatutoryDepositBalance
        {
            get
            {
                // A missing statutory deposit account counts as 0; otherwise, for example, debits
                // 500 minus credits 200 gives 300.
                return Inner.StatutoryDepositAccount == null ? 0 : (Inner.StatutoryDepositAccount.TotalDebits - Inner.StatutoryDepositAccount.TotalCredits);
            }
        }

        public decimal TrustAccountBalance
        {
            get
            {
                // Each cash account adds its debits minus credits; an empty list gives 0.
                // Inner.CashAccounts itself must be non-null.
                return Inner.CashAccounts.Sum(cs => (decimal?)(cs.TotalDebits - cs.TotalCredits)) ?? 0;
            }
        }

        public IList<AccountSummary> CashAccounts
        {
            get
            {
                // Returns a new list on each read, so adding or removing items does not change
                // Inner.CashAccounts, though the items are shared.
                return Inner.CashAccounts.ToList();
            }
        }

        public AccountSummary StatutoryDepositAccount
        {
            get
            {
                return Inner.StatutoryDepositAccount;
            }
        }

        public MatterLedgerSummary[] MatterTrustSummaries
        {
            get
            {
                return Inner.MatterTrustSummaries;
            }
        }

        public decimal TotalTrustFunds
        {
            get
            {
                return TrustAccountBalance + StatutoryDepositBalance;
            }
        }

        public decimal AccountLedgerVariance
        {
            get
            {
                // Example: cash 1,000 plus statutory 300 gives 1,300 in trust; if the matter
                // balances sum to 1,250, the variance is 50. MatterTrustSummaries and each entry's
                // LedgerSummary must be non-null.
                return (TotalTrustFunds) - (MatterTrustSummaries.Sum(ts => ts.LedgerSummary.Balance));
            }
        }

        public string Grouping
        {
            get
            {
                return Inner.Grouping;
            }
        }

    }
}
