/*
 * Wraps cashbook analysis report data for display, passing its header fields, row lists and totals
 * straight through from the wrapped object. It also builds flat lists of allocations and journal
 * entries from the payment and receipt rows. Each derived list is rebuilt from the rows on every
 * read, so callers see the current row contents but get a new list each time.
 */
using System.Collections.Generic;
using System.Linq;

using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    using System;

    public class UICashbookAnalysisReportData : Decorator<CashbookAnalysisReportData>
    {
        public UICashbookAnalysisReportData(CashbookAnalysisReportData inner) : base(inner)
        {
        }

        public string JournalName => this.Inner.JournalName;

        public string AccountCode => this.Inner.AccountCode ;

        public string AccountName => this.Inner.AccountName;

        public DateTime PeriodStart => this.Inner.PeriodStart;

        public DateTime PeriodEnd => this.Inner.PeriodEnd;

        public IList<CashbookAnalysisReportRow> Receipts => this.Inner.Receipts;

        public IList<CashbookAnalysisReportRow> BankedReceipts => this.Inner.BankedReceipts;

        public IList<CashbookAnalysisReportRow> Payments => this.Inner.Payments;

        public decimal TotalReceipts => this.Inner.TotalReceipts;

        public decimal TotalPayments => this.Inner.TotalPayments;

        /// <summary>
        /// For each payment row, allocations and journal entries are merged with Union, which drops
        /// items repeated within that row, while repeats across different rows stay in the list.
        /// </summary>
        public IList<CashbookTransactionAllocation> PaymentAllocations =>
            this.Inner.Payments.SelectMany(r => r.Allocations.Union(r.JournalEntries)).ToList();

        public IList<CashbookTransactionAllocation> PaymentJournalEntries =>
            this.Inner.Payments.SelectMany(r => r.JournalEntries).ToList();

        public IList<CashbookTransactionAllocation> ReceiptAllocations =>
            this.Inner.Receipts.SelectMany(r => r.Allocations.Union(r.JournalEntries)).ToList();

        public IList<CashbookTransactionAllocation> ReceiptJournalEntries =>
            this.Inner.Receipts.SelectMany(r => r.JournalEntries).ToList();
    }
}
