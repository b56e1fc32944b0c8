/*
 * Holds the data for a matter accounting report over an optional period: the matter, its account
 * summary, and lists of time entries, cost recoveries, disbursements, office and trust ledger
 * entries, and controlled money ledgers. There is no logic here; callers fill the properties and
 * readers take them as set. Time entries use a subtype that adds invoice and write-up or
 * write-down figures to a formatted work item entry.
 */
using System;
using System.Collections.Generic;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    public class MatterAccountingReportData
    {
        public DateTime? PeriodStart {get;set;}
        public DateTime? PeriodEnd { get;set;}

        public FormattedMatter Matter { get;set; }
        public UIMatterAccountSummary AccountSummary { get;set; }

        public List<AccountingWorkItemEntry> TimedEntries { get; set; }
        public List<AccountingWorkItemEntry> FeeEarnerSummaryTimeEntries { get; set; }

        public List<FormattedWorkItemEntry> CostRecoveries { get; set; }

        public List<FormattedDisbursement> Disbursements { get; set; }

        public List<FormattedDisbursement> AnticipatedDisbursements { get; set; }

        public List<FormattedLedgerEntry> OfficeLedgerEntries { get; set; }

        public List<FormattedLedgerEntry> TrustLedgerEntries { get; set; }

        public List<ControlledMoneyLedgerReportData> ControlledMoneyLedgers { get; set; }
    }

    public class AccountingWorkItemEntry : FormattedWorkItemEntry
    {
        /// <summary>
        /// Passes the wrapped entry's Inner, not the wrapper itself, to the base constructor; the
        /// invoice properties stay null until assigned.
        /// </summary>
        public AccountingWorkItemEntry(FormattedWorkItemEntry inner, WorkItem workItem)
            : base(inner.Inner, workItem)
        {
        }

        public string InvoiceNumber { get; set; }
        public DateTime? InvoiceDate { get; set; }
        /// <summary>
        /// Nullable decimals keep an unset amount apart from a real zero.
        /// </summary>
        public decimal? InvoiceItemTotal { get; set; }
        public decimal? InvoiceItemTax { get; set; }
        public decimal? WrittenUp { get; set; }
        public decimal? WrittenDown { get; set; }
    }
}
