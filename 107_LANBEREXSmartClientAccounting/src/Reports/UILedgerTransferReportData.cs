/*
 * Wraps a cash transaction report for UI binding, pairing the report with a BindingList holding
 * one FormattedTransactionData per transaction, in source order.
 */
using System.ComponentModel;
using System.Linq;
using LANBEREX.SmartClient.Accounting.BusinessEntities.Reports;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    public class UILedgerTransferReportData
    {
        private BindingList<FormattedTransactionData> transactions;

        public UILedgerTransferReportData(CashTransactionReportData data)
        {
            this.Report = data;
            // Built once from a separate list, so later changes to data.Transactions never reach
            // this BindingList, nor do edits flow back.
            transactions = new BindingList<FormattedTransactionData>(
                data.Transactions.Select( 
                    tx => new FormattedTransactionData( tx )
                ).ToList());
        }
        public CashTransactionReportData Report { get; private set; }
        public BindingList<FormattedTransactionData> Transactions { get { return transactions; } }
    }
}
