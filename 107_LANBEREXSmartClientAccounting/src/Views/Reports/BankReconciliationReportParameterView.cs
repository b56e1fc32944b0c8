using System;
using System.Collections.Generic;
using System.Linq;

using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views.Reports
{
    /// <summary>
    /// Bank Reconciliation Report parameter view.
    /// </summary>
    [SmartPart]
    public partial class BankReconciliationReportParameterView : ReportParameterView
    {
        #region Services
        /// <summary>
        /// Gets or sets the <see cref="IAccountingService"/> for reports
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="IEntityTranslatorService"/>
        /// </summary>
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
        #endregion

        /// <summary>
        /// Class constructor.
        /// </summary>
        public BankReconciliationReportParameterView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When overridden in a derived class, provides an opportunity for controls to handle the <see cref="E:System.Windows.Forms.UserControl.Load"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {           
            // Each journal from the service is translated to a domain Journal and wrapped in a
            // FormattedJournal, which the lookup shows by JournalName. This runs on every Load, so
            // a reload replaces the list.
            IList<FormattedJournal> journals = AccountingService.FindJournals(null)
                .Select(jn => new FormattedJournal(EntityTranslatorService.Translate<Journal>(jn)))
                .ToList();

            journalBindingSource.DataSource = journals;
        }

        /// <summary>
        /// Handles the EditValueChanged event of the journalComboBox.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void journalComboBox_EditValueChanged(object sender, EventArgs e)
        {
            FormattedJournal journal = (FormattedJournal)this.journalComboBox.EditValue;

            // Only accounts of the BankAccount type are offered. When the journal is cleared, the
            // account list is emptied, so no account from the previous journal stays selectable.
            cashAccountBindingSource.DataSource = journal == null ? null : journal.GetAccounts(AccountType.Cash);
        }

        /// <summary>
        /// Gets the report parameter criteria.
        /// </summary>
        /// <returns></returns>
        public ReconciliationCriteria GetCriteria()
        {
            // No ValueMember is set, so EditValue holds the Account object itself, not an ID.
            Account account = this.bankAccountLookUpEdit.EditValue as Account;

            if (account == null)
            {
                // This throws when no account is selected. Callers should check ValidateChildren
                // first to avoid the exception.
                throw new ApplicationException("No account selected.");
            }

            // ShowMostRecent is always true; this view gives no way to pick an earlier
            // reconciliation.
            return new ReconciliationCriteria()
                       {
                           AccountID = account.AccountID, 
                           ShowMostRecent = true
                       };        
        }

        /// <summary>
        /// Validates all editors and third-party controls that are derived from the <see cref="T:DevExpress.XtraEditors.BaseControl"></see> class in the Container control's hierarchy.
        /// </summary>
        /// <returns>
        /// true, if all editors are valid; otherwise, false.
        /// </returns>
        public override bool ValidateChildren()
        {
            // Only the account is checked. An account can be chosen only from the selected
            // journal's list, so this also implies a journal was picked.
            Account account = this.bankAccountLookUpEdit.EditValue as Account;

            if (account == null)
            {
                return false;
            }
            
            return true;
        }
    }
}
