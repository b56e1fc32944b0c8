/*
 * Records a general ledger transaction with a header bound through one binding source and its
 * journal entries in a grid, both pointing at the transaction that the presenter supplies through
 * UpdateData. A new transaction comes from the presenter's CreateTransaction, and the overloads
 * then fill the journal, division, date, description, payment method, type and entries. LoadEvent
 * instead builds a GeneralJournalEvent and asks the presenter to load it, then copies its journal,
 * division and tax report type into the look-ups. Save needs both look-ups to hold an ID. It then
 * either stores the entry in a scheduled job or commits the transaction and reports the event to
 * the caller, and it closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Label = System.Windows.Forms.Label;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Record Transaction: a general ledger transaction (division, journal, tax report type, date,
    /// description, memo) and its journal entries (account, debit or credit, amount, tax code, tax,
    /// memo); Save records it. Opened from a scheduled general journal event it shows the event's
    /// entries, and Save tells the caller the event it saved.
    /// </summary>
    [SmartPart]
    public class TransactionEntryView : BaseView, ITransactionEntryView
    {
        private TransactionEntryViewPresenter _presenter;
        /// <summary>
        /// Set only by UpdateData, so every member that reads it requires the presenter to have
        /// supplied a transaction first.
        /// </summary>
        private FormattedTransaction _transaction;
        private AccountingEvent _event;
        /// <summary>
        /// Called by Save only on the unscheduled path, and only when a caller passed it through
        /// LoadEvent.
        /// </summary>
        private Action<AccountingEvent> _onSucceeded;
        private Guid? _scheduledJobId;
        private readonly BindingSource transactionBindingSource = new BindingSource();
        private readonly LookUpEdit divisionLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill };
        private readonly LookUpEdit journalLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill };
        /// <summary>
        /// Starts at NotReportable, so Save has a tax report type to cast even if the user never
        /// picks one.
        /// </summary>
        private readonly LookUpEdit taxReportTypeLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill, EditValue = TaxReportType.NotReportable };
        private readonly GridControl entryGridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView entryGridView = new GridView();
        private readonly RepositoryItemButtonEdit accountButtonEdit = new RepositoryItemButtonEdit();
        private readonly RepositoryItemLookUpEdit taxCodeLookUpEdit = new RepositoryItemLookUpEdit { DisplayMember = "DisplayName", ValueMember = "TaxCodeDefinitionID" };
        private readonly Label resultLabel = new Label { Dock = DockStyle.Bottom, Height = 20 };

        public TransactionEntryView()
        {
            // With these value members, each look-up's EditValue is the chosen item's ID, which
            // Save reads as a long.
            divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            journalLookUpEdit.Properties.DisplayMember = "JournalName";
            journalLookUpEdit.Properties.ValueMember = "JournalID";
            taxReportTypeLookUpEdit.Properties.DisplayMember = "DisplayName";
            taxReportTypeLookUpEdit.Properties.ValueMember = "InternalValue";
            entryGridControl.MainView = entryGridView;
            entryGridView.GridControl = entryGridControl;
            // The account column edits through this button editor, which the presenter setter
            // hands to an AccountSelector.
            entryGridView.Columns.AddVisible("Account", "Account").ColumnEdit = accountButtonEdit;
            entryGridView.Columns.AddVisible("IsDebit", "Debit");
            entryGridView.Columns.AddVisible("EditAmount", "Amount");
            entryGridView.Columns.AddVisible("TaxCode", "Tax Code").ColumnEdit = taxCodeLookUpEdit;
            entryGridView.Columns.AddVisible("Tax", "Tax");
            entryGridView.Columns.AddVisible("Memo", "Memo");
            // Four columns hold a caption and its editor twice per row, so the six fields fill
            // three rows.
            var fields = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 4, Height = 100 };
            fields.Controls.AddRange(new Control[]
            {
                new Label { Text = "Division", AutoSize = true }, divisionLookUpEdit,
                new Label { Text = "Journal", AutoSize = true }, journalLookUpEdit,
                new Label { Text = "Tax report type", AutoSize = true }, taxReportTypeLookUpEdit,
                new Label { Text = "Date", AutoSize = true }, Bound(new DateEdit(), "TransactionDate"),
                new Label { Text = "Description", AutoSize = true }, Bound(new TextEdit(), "Description"),
                new Label { Text = "Memo", AutoSize = true }, Bound(new TextEdit(), "Memo")
            });
            var saveButton = new SimpleButton { Text = "Save", Dock = DockStyle.Right };
            var closeButton = new SimpleButton { Text = "Close", Dock = DockStyle.Right };
            saveButton.Click += (s, e) => Save();
            closeButton.Click += (s, e) => _presenter.OnViewClose();
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.AddRange(new Control[] { closeButton, saveButton });
            // The grid comes first, so it docks last and fills what the header, the result label
            // and the buttons leave; the buttons are last, so they dock to the bottom first and
            // the label sits above them.
            Controls.AddRange(new Control[] { entryGridControl, fields, resultLabel, buttons });
        }

        [CreateNew]
        public TransactionEntryViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                // This needs the presenter's work item, so it is done here rather than in the
                // constructor.
                _presenter.WorkItem.Items.Add(new AccountSelector(accountButtonEdit));
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // At design time no presenter is set, so the ready call is skipped there.
            if (DesignMode)
                return;
            _presenter.OnViewReady();
        }

        /// <summary>
        /// Shows a stored general journal event's transaction. With the scheduled job's ID, Save
        /// stores the edited entry back in that job; without it, Save records the transaction and
        /// hands the caller the event.
        /// </summary>
        public void LoadEvent(AccountingEvent eventInfo, Guid? scheduledJobId, Action<AccountingEvent> onSucceeded)
        {
            _event = eventInfo;
            _scheduledJobId = scheduledJobId;
            _onSucceeded = onSucceeded;
            var generalJournalEvent = new GeneralJournalEvent(eventInfo);
            _presenter.LoadEventData(generalJournalEvent);
            // _transaction is set by UpdateData, so LoadEventData must have supplied the event's
            // transaction before these IDs are read.
            journalLookUpEdit.EditValue = _transaction.JournalID;
            divisionLookUpEdit.EditValue = _transaction.DivisionID;
            // The tax report type comes from the event itself, not from the loaded transaction.
            taxReportTypeLookUpEdit.EditValue = generalJournalEvent.EventInfo.TaxReportType;
        }

        public void CreateTransaction()
        {
            _presenter.CreateTransaction();
        }

        public void CreateTransaction(long journalId)
        {
            CreateTransaction();
            // The journal is set after the presenter creates the transaction, so the look-up shows
            // it for the new one.
            journalLookUpEdit.EditValue = journalId;
        }

        /// <summary>
        /// A new transaction in the journal, with what the caller already knows; each allocation
        /// becomes an entry on its account, a debit when its amount is positive.
        /// </summary>
        public void CreateTransaction(long journalId, long? divisionId, DateTime? entryDate, string description,
                                      PaymentMethodType? paymentMethodType, bool isInternal, TransactionType? transactionType,
                                      IList<FormattedAllocationTarget> allocations)
        {
            CreateTransaction(journalId);
            // A null division clears the look-up, and Save then refuses to run until a division is
            // chosen.
            divisionLookUpEdit.EditValue = divisionId;
            if (entryDate.HasValue)
                _transaction.TransactionDate = entryDate.Value;
            _transaction.Description = description;
            if (paymentMethodType.HasValue)
                _transaction.Payment.PaymentMethod = _presenter.AccountingService.FindPaymentMethods().FirstOrDefault(pm => pm.PaymentMethodType == (short)paymentMethodType.Value);
            if (transactionType.HasValue)
                _transaction.TransactionType = (short)transactionType.Value;
            // A null allocation list adds no entries.
            foreach (var allocation in allocations ?? new FormattedAllocationTarget[0])
            {
                var account = allocation.Target as FormattedAccount;
                _transaction.JournalEntries.Add(new FormattedJournalEntry
                {
                    Account = account,
                    AccountID = account != null ? account.AccountID : 0,
                    IsDebit = allocation.EditAmount > 0,
                    EditAmount = Math.Abs(allocation.EditAmount ?? 0m)
                });
            }
            // The transaction was changed directly, so the bound editors are told to reread its
            // values; false means its properties are unchanged.
            transactionBindingSource.ResetBindings(false);
        }

        public void UpdateLookUp(IList<FormattedJournal> journals, IList<FormattedAccountingDivision> divisions, IList<PaymentMethodTypeInfo> paymentTypes,
                                 IList<TaxReportTypeInfo> taxReportTypes, IList<TaxCodeDefinition> taxCodes, IList<UICostCentre> costCentres)
        {
            journalLookUpEdit.Properties.DataSource = journals;
            divisionLookUpEdit.Properties.DataSource = divisions;
            taxReportTypeLookUpEdit.Properties.DataSource = taxReportTypes;
            // The tax code column stores each entry's TaxCodeDefinitionID and shows the code's
            // display name.
            taxCodeLookUpEdit.DataSource = taxCodes;
        }

        public void UpdateData(FormattedTransaction transaction)
        {
            _transaction = transaction;
            // The header editors and the entry grid both point at this same transaction, so edits
            // in either go to the object that Save commits.
            transactionBindingSource.DataSource = transaction;
            entryGridControl.DataSource = transaction.JournalEntries;
        }

        private Control Bound(BaseEdit editor, string member)
        {
            editor.Dock = DockStyle.Fill;
            // Returning the editor lets the constructor place the bound editor directly in its
            // array of controls.
            editor.DataBindings.Add("EditValue", transactionBindingSource, member, true, DataSourceUpdateMode.OnPropertyChanged);
            return editor;
        }

        /// <summary>Records (or reschedules) the transaction in the chosen division and journal, which must be chosen.</summary>
        private void Save()
        {
            // EditValue must be a boxed long, so an empty look-up or any other value stops the
            // save and shows the message instead.
            if (!(divisionLookUpEdit.EditValue is long) || !(journalLookUpEdit.EditValue is long))
            {
                resultLabel.Text = "Choose the division and the journal.";
                return;
            }
            // Closing the grid's editor writes a cell still being edited into its entry before the
            // transaction is saved.
            entryGridView.CloseEditor();
            long divisionId = (long)divisionLookUpEdit.EditValue, journalId = (long)journalLookUpEdit.EditValue;
            var taxReportType = (TaxReportType)taxReportTypeLookUpEdit.EditValue;
            // With a job ID, the job is fetched and scheduled again with the chosen values, and
            // the success callback is not called.
            if (_scheduledJobId.HasValue)
            {
                _presenter.ScheduleJob(_presenter.GetScheduledJob(_scheduledJobId.Value), divisionId, journalId, taxReportType, _transaction.IsTaxInclusive);
            }
            else
            {
                _presenter.Commit(divisionId, journalId, taxReportType);
                // The callback gets the event passed to LoadEvent, which is null for a transaction
                // that was not loaded from an event.
                _onSucceeded?.Invoke(_event);
            }
            // Both paths close the view after saving, but the early return for missing IDs leaves
            // it open.
            _presenter.OnViewClose();
        }
    }
}
