using System;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Transaction History: the audit entries the accounting server holds for a transaction (when,
    /// what, by whom, before and after), shown for the transaction it is opened on.
    /// </summary>
    [SmartPart]
    public class TransactionHistoryView : BaseView, ITransactionHistoryView
    {
        /// <summary>The transaction whose history is shown when the view loads.</summary>
        public long _transactionId;
        private readonly GridControl historyGridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView historyGridView = new GridView();

        public TransactionHistoryView()
        {
            historyGridControl.MainView = historyGridView;
            historyGridView.GridControl = historyGridControl;
            Controls.Add(historyGridControl);
        }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode)
                return;
            ViewTransaction(_transactionId);
        }

        public void ViewTransaction(long transactionId)
        {
            _transactionId = transactionId;
            historyGridControl.DataSource = AccountingService.GetAuditEntriesForTransactionHistory(transactionId);
        }
    }
}
