/*
 * Adapts a GST acquisition list report for data binding: transactions sit in one BindingList built
 * from the wrapped report, header values pass straight through, and ledger entries are flattened
 * from the transactions on demand.
 */
using System;
using System.ComponentModel;
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    public class UIGSTAcquisitionListData : Decorator<GSTAcquisitionListData>
    {
        private BindingList<GSTAcquisitionListDataRow> _transactionList;

        public UIGSTAcquisitionListData(GSTAcquisitionListData inner) : base(inner)
        {
            // Built once, so Transactions returns the same instance on every read.
            _transactionList = new BindingList<GSTAcquisitionListDataRow>(inner.Transactions);
        }

        public string ReportingBasis => Inner.ReportingBasis;
        public DateTime? PeriodStart => Inner.PeriodStart;
        public DateTime? PeriodEnd => Inner.PeriodEnd;
        /// <summary>
        /// Rebuilt on every read; e.g. transactions with 2 and 3 entries give 5 rows, in
        /// transaction order.
        /// </summary>
        public BindingList<GSTAcquisitionListLedgerEntryRow> AllLedgerEntries
        {
            get
            {
                return new BindingList<GSTAcquisitionListLedgerEntryRow>(_transactionList.SelectMany(tx =>
                        tx.LedgerEntries)
                    .ToList());
            }
        }
        public BindingList<GSTAcquisitionListDataRow> Transactions => _transactionList;
    }
}
