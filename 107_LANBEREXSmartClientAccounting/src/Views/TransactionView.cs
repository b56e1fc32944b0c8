/*
 * Shows one transaction and its ledger entries and, in reversal mode, records its reversal. The
 * presenter fills the view through the two UpdateData overloads. The header overload keeps the
 * transaction in _transaction, which Print, History, the reversal defaults and Reverse all read.
 * ViewTransaction and ReverseTransaction both go through LoadTransaction and differ only in the
 * reversal panel and the stored callback.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Label = System.Windows.Forms.Label;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// View Transaction: a recorded transaction (date, reference, description, amount) and its
    /// ledger entries; it can mark a receipt cleared, print the transaction's document and open its
    /// history. Opened to reverse, it also takes the reversal's date and description and, once the
    /// reversal passes its checks, records it.
    /// </summary>
    [SmartPart]
    public class TransactionView : BaseView, ITransactionView
    {
        private TransactionViewPresenter _presenter;
        private FormattedTransaction _transaction;
        /// <summary>
        /// Set by ReverseTransaction and called by Reverse with the transaction's ID after a
        /// commit; it stays null when only viewing, so that call is skipped.
        /// </summary>
        private Action<long> _onReversed;
        private readonly Label transactionLabel = new Label { Dock = DockStyle.Top, Height = 40 };
        private readonly GridControl ledgerGridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView ledgerGridView = new GridView();
        /// <summary>
        /// ViewTransaction hides it again, so one view instance can switch between viewing and
        /// reversing.
        /// </summary>
        private readonly Panel reversalPanel = new Panel { Dock = DockStyle.Bottom, Height = 30, Visible = false };
        private readonly DateEdit reversalDateEdit = new DateEdit { Dock = DockStyle.Left, Width = 120 };
        private readonly TextEdit reversalDescriptionTextEdit = new TextEdit { Dock = DockStyle.Fill };
        private readonly Label resultLabel = new Label { Dock = DockStyle.Bottom, Height = 40 };

        public TransactionView()
        {
            ledgerGridControl.MainView = ledgerGridView;
            ledgerGridView.GridControl = ledgerGridControl;
            var reverseButton = new SimpleButton { Text = "Reverse", Dock = DockStyle.Right };
            reverseButton.Click += (s, e) => Reverse();
            // The Fill description box is first in the z-order, so the date box is docked left and
            // the button right before it, and it takes the width between them.
            reversalPanel.Controls.AddRange(new Control[] { reversalDescriptionTextEdit, reversalDateEdit, reverseButton });
            var clearedButton = new SimpleButton { Text = "Mark as Cleared", Dock = DockStyle.Left, Width = 110 };
            var printButton = new SimpleButton { Text = "Print", Dock = DockStyle.Left };
            var historyButton = new SimpleButton { Text = "History", Dock = DockStyle.Left };
            var closeButton = new SimpleButton { Text = "Close", Dock = DockStyle.Right };
            clearedButton.Click += (s, e) => _presenter.MarkReceiptAsCleared();
            printButton.Click += (s, e) => _presenter.PrintDocument(_transaction);
            historyButton.Click += (s, e) => _presenter.OpenTransactionHistory(_transaction?.TransactionID);
            closeButton.Click += (s, e) => _presenter.OnViewClose();
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 28 };
            // Left docking works from the back of the collection, so the buttons read from the
            // left as Mark as Cleared, Print, History, with Close at the right.
            buttons.Controls.AddRange(new Control[] { closeButton, historyButton, printButton, clearedButton });
            // The Fill grid comes first, so it is docked last and gets what the top label and
            // bottom controls leave; from the bottom up they stack as button bar, result label,
            // reversal panel.
            Controls.AddRange(new Control[] { ledgerGridControl, transactionLabel, reversalPanel, resultLabel, buttons });
        }

        [CreateNew]
        public TransactionViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In the designer no presenter is injected, so the call is skipped.
            if (DesignMode)
                return;
            _presenter.OnViewReady();
        }

        public void ViewTransaction(long transactionId)
        {
            reversalPanel.Visible = false;
            _presenter.LoadTransaction(transactionId);
        }

        /// <summary>
        /// Loads the transaction to reverse, dated today and described as its reversal; the caller
        /// is told the transaction's ID once the reversal is recorded.
        /// </summary>
        public void ReverseTransaction(long transactionId, Action<long> onSucceeded)
        {
            _onReversed = onSucceeded;
            _presenter.LoadTransaction(transactionId);
            // These lines read _transaction, so they rely on LoadTransaction having delivered it
            // through UpdateData before returning; a description "Rent" gives "Reversal of Rent".
            reversalDateEdit.DateTime = DateTime.Today;
            reversalDescriptionTextEdit.Text = "Reversal of " + _transaction.Description;
            reversalPanel.Visible = true;
        }

        public void UpdateData(FormattedTransaction originalTransaction)
        {
            _transaction = originalTransaction;
            // {0:d} is the short date and {3:c2} the amount as currency with two decimals, both in
            // the current culture.
            transactionLabel.Text = string.Format("{0:d}  {1}  {2}  {3:c2}", originalTransaction.TransactionDate,
                originalTransaction.ReferenceNumber, originalTransaction.Description, originalTransaction.Amount);
        }

        public void UpdateData(IList<FormattedLedgerEntry> ledgerEntries)
        {
            ledgerGridControl.DataSource = ledgerEntries;
        }

        public void UpdateLookUp(IList<TaxCodeDefinition> taxCodes, IList<FormattedJournal> journals,
                                 IList<BillingStatusTypeInfo> billingStatusTypes, IList<PaymentMethodTypeInfo> paymentTypes)
        {
        }

        /// <summary>Records the reversal unless its checks name a matter it would put wrong; those are shown instead.</summary>
        private void Reverse()
        {
            // The checks run on the loaded original, not on the typed date and description.
            string[] problems = _presenter.ValidateReversal(_transaction);
            if (problems.Length > 0)
            {
                resultLabel.Text = string.Join(Environment.NewLine, problems);
                return;
            }
            // Only the panel's date and description are set on the new Transaction.
            _presenter.CommitReversal(new FormattedTransaction(new Transaction
            {
                TransactionDate = reversalDateEdit.DateTime,
                Description = reversalDescriptionTextEdit.Text
            }));
            // Hiding the panel removes the Reverse button, so the same reversal can't be sent
            // twice from here.
            reversalPanel.Visible = false;
            resultLabel.Text = "The transaction is reversed.";
            _onReversed?.Invoke(_transaction.TransactionID);
        }
    }
}
