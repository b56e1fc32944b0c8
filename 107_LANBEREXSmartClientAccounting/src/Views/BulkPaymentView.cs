/*
 * Collects the inputs for paying several purchases in one payment and shows the result. The
 * presenter setter adds the purchase list smart part and an account selector to the presenter's
 * work item. OnLoad then asks the presenter to get ready and makes its Transaction the source for
 * the date, reference, description and memo editors. UpdateLookUp fills the division and journal
 * look-ups, and SetJournalAccount presets them. Pay checks that a bank account and at least one
 * purchase are chosen, hands them to CompletePayment, and reports the returned transaction's
 * amount and reference.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Label = System.Windows.Forms.Label;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Pays several purchases at once: the purchases approved for payment (chosen in the list), the
    /// division, journal and bank account paid from, and the payment's date, reference, description
    /// and memo; Pay records one payment of their balances and lists the transaction made.
    /// </summary>
    [SmartPart]
    public class BulkPaymentView : BaseView
    {
        private BulkPaymentViewPresenter _presenter;
        private BulkPaymentListView purchaseListView;
        private AccountSelector accountSelector;
        /// <summary>
        /// Shared by every editor made through Bound. It holds nothing until OnLoad assigns the
        /// presenter's Transaction.
        /// </summary>
        private readonly BindingSource transactionBindingSource = new BindingSource();
        private readonly LookUpEdit divisionLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill };
        private readonly LookUpEdit journalLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill };
        private readonly ButtonEdit accountButtonEdit = new ButtonEdit { Dock = DockStyle.Fill };
        private readonly Panel listPanel = new Panel { Dock = DockStyle.Fill };
        private readonly Label resultLabel = new Label { Dock = DockStyle.Bottom, Height = 20 };

        public BulkPaymentView()
        {
            divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            journalLookUpEdit.Properties.DisplayMember = "JournalName";
            journalLookUpEdit.Properties.ValueMember = "JournalID";
            // Four columns give two label/editor pairs per row, so the seven pairs take four rows.
            var fields = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 4, Height = 100 };
            fields.Controls.AddRange(new Control[]
            {
                new Label { Text = "Division", AutoSize = true }, divisionLookUpEdit,
                new Label { Text = "Journal", AutoSize = true }, journalLookUpEdit,
                new Label { Text = "Bank account", AutoSize = true }, accountButtonEdit,
                new Label { Text = "Date", AutoSize = true }, Bound(new DateEdit(), "TransactionDate"),
                new Label { Text = "Reference", AutoSize = true }, Bound(new TextEdit(), "ReferenceNumber"),
                new Label { Text = "Description", AutoSize = true }, Bound(new TextEdit(), "Description"),
                new Label { Text = "Memo", AutoSize = true }, Bound(new TextEdit(), "Memo")
            });
            var payButton = new SimpleButton { Text = "Pay", Dock = DockStyle.Right };
            var closeButton = new SimpleButton { Text = "Close", Dock = DockStyle.Right };
            payButton.Click += (s, e) => Pay();
            closeButton.Click += (s, e) => _presenter.OnCloseView();
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.AddRange(new Control[] { closeButton, payButton });
            // WinForms docks the last control in the collection first. The buttons, fields and
            // result label therefore claim their edges before the list panel fills whatever space
            // is left.
            Controls.AddRange(new Control[] { listPanel, resultLabel, fields, buttons });
        }

        [CreateNew]
        public BulkPaymentViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                // The list is created here, before the view loads, because Pay reads the chosen
                // purchases from it.
                purchaseListView = _presenter.WorkItem.SmartParts.AddNew<BulkPaymentListView>();
                purchaseListView.Dock = DockStyle.Fill;
                listPanel.Controls.Add(purchaseListView);
                accountSelector = new AccountSelector(accountButtonEdit);
                _presenter.WorkItem.Items.Add(accountSelector);
                // Accounts are loaded each time the selector opens, from the journal chosen at
                // that moment. If no journal is chosen (EditValue is not a long), no accounts are
                // loaded for it.
                accountSelector.ShowingSelector += (s, e) =>
                {
                    if (journalLookUpEdit.EditValue is long)
                        accountSelector.LoadAccounts((long)journalLookUpEdit.EditValue);
                };
            }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // In the designer, nothing is loaded or bound.
            if (DesignMode)
                return;
            _presenter.OnViewReady();
            // Assigned after OnViewReady, so the editors bind to the Transaction as it stands once
            // the presenter has prepared.
            transactionBindingSource.DataSource = _presenter.Transaction;
        }

        public void UpdateLookUp(IList<FormattedAccountingDivision> divisions, IList<FormattedJournal> journals)
        {
            divisionLookUpEdit.Properties.DataSource = divisions;
            journalLookUpEdit.Properties.DataSource = journals;
        }

        public void SetJournalAccount(long? divisionId, long journalId, long? accountId)
        {
            divisionLookUpEdit.EditValue = divisionId;
            journalLookUpEdit.EditValue = journalId;
            // An account ID is turned into the selector's display object by fetching the account
            // from the service. A null ID clears the field.
            accountButtonEdit.EditValue = accountId.HasValue
                ? new FormattedAccount(_presenter.AccountingService.GetAccount(accountId.Value).Account)
                : null;
        }

        private Control Bound(BaseEdit editor, string member)
        {
            editor.Dock = DockStyle.Fill;
            // OnPropertyChanged writes each change straight into the transaction instead of
            // waiting for the editor to lose focus.
            editor.DataBindings.Add("EditValue", transactionBindingSource, member, true, DataSourceUpdateMode.OnPropertyChanged);
            return editor;
        }

        private void Pay()
        {
            var account = accountButtonEdit.EditValue as FormattedAccount;
            var purchases = purchaseListView.GetSelected().ToList();
            // Both checks come before any service call, so an incomplete choice only shows this
            // message.
            if (account == null || purchases.Count == 0)
            {
                resultLabel.Text = "Choose the purchases to pay and the bank account to pay them from.";
                return;
            }
            // Validate commits the focused editor's pending value into the transaction before the
            // presenter reads it.
            Validate();
            var transaction = _presenter.CompletePayment(purchases, account.Inner);
            // After the payment, a second click finds nothing selected and only shows the message
            // above.
            purchaseListView.ClearSelected();
            // For example, a transaction of 1234.5 with reference 7781 shows "Paid $1,234.50
            // (7781)." under a culture whose currency symbol is $.
            resultLabel.Text = string.Format("Paid {0:c2} ({1}).", transaction.Amount, transaction.ReferenceNumber);
        }
    }
}
