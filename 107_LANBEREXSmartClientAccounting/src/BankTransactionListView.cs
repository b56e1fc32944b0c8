/*
 * Shows an embedded transaction list and drives it from a journal picker and a cash-account picker
 * on the left panel. OnLoad fetches journals from AccountingService, wraps each one as a
 * FormattedJournal and binds them to the journal lookup. It then posts a step that applies any
 * journal and account set through SetContext. Choosing a journal fills the account lookup with
 * that journal's cash accounts, selects the default one and passes the journal and account to the
 * list through SetContextForMatchedJournalEntries. The Presenter setter must run before OnLoad,
 * because OnLoad uses both the presenter and the embedded list it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.BusinessCore.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using System.Reflection;
using LANBEREX.Infrastructure.Domain;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Services;
using System.ServiceModel;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Repository;

namespace LANBEREX.SmartClient.Accounting
{
    [SmartPart]
    public partial class BankTransactionListView : BaseView, IBankTransactionListView
    {
        #region Constructors
        public BankTransactionListView()
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region Privates

        BankTransactionListViewPresenter _presenter;
        /// <summary>
        /// Created and docked by the Presenter setter, so it is null until the presenter has been
        /// injected.
        /// </summary>
        Views.TransactionListView _transactionListView;

        #endregion Privates

        #region Properties
        public JournalType? ContextJournalType { get; set; }
        /// <summary>
        /// Holds the selected account and journal ids. SetContext seeds them, and the picker
        /// handlers overwrite them as the user changes selection.
        /// </summary>
        public long? AccountId { get; set; }
        public long? JournalId { get; set; }
        #endregion Properties

        #region Presenter
        /// <summary>
        /// The setter links the presenter back to this view and adds a new TransactionListView to
        /// the presenter's WorkItem SmartParts. It then docks that list to fill mainPanelControl.
        /// </summary>
        [CreateNew]
        public BankTransactionListViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                _transactionListView = _presenter.WorkItem.SmartParts.AddNew<Views.TransactionListView>();
                _transactionListView.Dock = DockStyle.Fill;
                _transactionListView.AutoScroll = true;

                this.mainPanelControl.Controls.Add(_transactionListView);
            }
        }
        #endregion Presenter

        #region Services
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService{ get; set; }        
        [ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IAccountingService AccountingService { get; set; }
        #endregion Services

        #region Event handlers

        /// <summary>
        /// Has an effect on preselection only when called before OnLoad's posted step runs, since
        /// that step reads JournalId and AccountId.
        /// </summary>
        public void SetContext(MatchedTransactionListTarget context)
        {
            ContextJournalType = context.JournalType;
            JournalId = context.JournalID;
            AccountId = context.AccountID;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _presenter.OnViewReady();

            // Each service journal is translated to a domain Journal and wrapped in a
            // FormattedJournal. The list is kept locally so the posted step below can search it by
            // id.
            var accountPackages = AccountingService.FindJournals(null);
            var journalList = accountPackages.Select(ja => new FormattedJournal(EntityTranslatorService.Translate<Journal>(ja))).ToList();
            historyJournalBindingSource.DataSource = journalList;

            // BeginInvoke queues the delegate on the UI thread, so it runs only after OnLoad and
            // the binding above have finished.
            BeginInvoke(new MethodInvoker(delegate ()
            {
                if (JournalId != null)
                {
                    _transactionListView.SetMultiSelect(false);

                    // If no journal has the context id, selectedJournal is null and the list is
                    // given a null journal with the context AccountId.
                    var selectedJournal = journalList.Where(j => j.JournalID == JournalId)
                                                     .ToList().FirstOrDefault();

                    _transactionListView.SetContextForMatchedJournalEntries(selectedJournal, AccountId);
                    // Assigning EditValue can raise EditValueChanged, and the explicit call below
                    // runs the same refresh. Afterwards AccountId is the journal's default cash
                    // account, not the context value.
                    historyJournalComboBox.EditValue = selectedJournal;
                    //Cash Account selected based on default, user may change to another account to proceed historic transaction history
                    journalComboBoxSelectionChanged();
                }
                else
                    _transactionListView.SetContextForMatchedJournalEntries(null,null);
            }));
        }
        #endregion Event handlers

        #region IBankTransactionListView
        /// <summary>
        /// Replaces the journal list bound in OnLoad with the one supplied.
        /// </summary>
        void IBankTransactionListView.OnUpdateLookUp(IList<FormattedJournal> journals)
        {
            historyJournalBindingSource.DataSource = journals;
        }

        public void SetContextJournalType(JournalType? journalType)
        {
            ContextJournalType = journalType;
        }
        #endregion IBankTransactionListView

        #region For Data Validation

        public override bool ValidateChildren()
        {
            return base.ValidateChildren();
        }

        #endregion For Data Validation

        #region ViewEventHandlers
        private void journalComboBox_EditValueChanged(object sender, EventArgs e)
        {
            journalComboBoxSelectionChanged();
        }

        /// <summary>
        /// Example: a journal with cash accounts A (not default) and B (default) gives the list [B,
        /// A]. B is selected, and the list receives the journal and B's id. Clearing the journal
        /// clears the list's context.
        /// </summary>
        private void journalComboBoxSelectionChanged()
        {
            FormattedJournal selectedJournal = historyJournalComboBox.EditValue as FormattedJournal;
            if (selectedJournal != null)
            {
                //Set Cash Account.
                historyCashAccountBindingSource.DataSource = selectedJournal.GetAccounts(AccountType.Cash).Select(a => new FormattedAccount(a)).OrderByDescending(ac => ac.IsDefault).ToList();
                FormattedAccount defaultAccount = (from bs in historyCashAccountBindingSource.Cast<FormattedAccount>().OrderByDescending(ac => ac.IsDefault) select bs).FirstOrDefault();
                // This assignment can raise bankAccountLookUpEdit_EditValueChanged before
                // JournalId and AccountId below are updated.
                historyBankAccountLookUpEdit.EditValue = defaultAccount;

                JournalId = selectedJournal.JournalID;
                // A journal with no cash accounts leaves defaultAccount null, and AccountId is
                // then cleared.
                AccountId = defaultAccount != null ? defaultAccount.AccountID : null;
                _transactionListView.SetContextForMatchedJournalEntries(selectedJournal, AccountId);
            }
            else
            {
                _transactionListView.SetContextForMatchedJournalEntries(null, null);
            }
        }

       

        /// <summary>
        /// Returns early when the value is not an Account, for example null after the account list
        /// is emptied. Otherwise it stores the account id and refreshes the list with the current
        /// journal.
        /// </summary>
        private void bankAccountLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (historyBankAccountLookUpEdit.EditValue is Account == false)
            {
                return;
            }
            FormattedAccount selectedAccount = (FormattedAccount)historyBankAccountLookUpEdit.EditValue;
            AccountId = selectedAccount.AccountID;

            FormattedJournal selectedJournal = historyJournalComboBox.EditValue as FormattedJournal;
            _transactionListView.SetContextForMatchedJournalEntries(selectedJournal, AccountId);
        }
        #endregion ViewEventHandlers
    }
}
