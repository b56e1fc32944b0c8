/*
 * SetJournalType asks the accounting service for the journals of one type, translates each to a
 * Journal and wraps it for display, then fills the lookup and selects the first. Any change of
 * lookup value shows that journal in a transaction list created on load. ShowJournal does nothing
 * until that list exists or while no journal is chosen, so selections made before load wait for
 * the queued call in OnLoad.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The trust or office journal viewer: the journals of one type to choose from, and the chosen
    /// journal's transactions in the transaction list.
    /// </summary>
    [SmartPart]
    public class JournalView : BaseView, IJournalView
    {
        private readonly LookUpEdit journalLookUpEdit = new LookUpEdit { Dock = DockStyle.Top };
        private TransactionListView transactionListView;

        public JournalView()
        {
            journalLookUpEdit.Properties.DisplayMember = "JournalName";
            journalLookUpEdit.EditValueChanged += (s, e) => ShowJournal();
            Controls.Add(journalLookUpEdit);
        }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        public void SetJournalType(JournalType journalType)
        {
            UpdateLookupData(AccountingService.FindJournals(journalType)
                .Select(ja => new FormattedJournal(EntityTranslatorService.Translate<Journal>(ja))).ToList());
        }

        public void UpdateLookupData(IList<FormattedJournal> journals)
        {
            journalLookUpEdit.Properties.DataSource = journals;
            // With no journals EditValue becomes null, which ShowJournal ignores.
            journalLookUpEdit.EditValue = journals.FirstOrDefault();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The list is created through the WorkItem's smart parts, so its own dependencies are
            // filled in.
            transactionListView = WorkItem.SmartParts.AddNew<TransactionListView>();
            transactionListView.Dock = DockStyle.Fill;
            Controls.Add(transactionListView);
            // BringToFront makes the Fill-docked list lay out last, so it takes the space below
            // the Top-docked lookup instead of covering it.
            transactionListView.BringToFront();
            // the list takes its journal once it has loaded its own settings
            BeginInvoke(new MethodInvoker(ShowJournal));
        }

        private void ShowJournal()
        {
            // Both conditions are needed: the lookup can change before OnLoad has created the
            // list, and its value can be null.
            if (transactionListView != null && journalLookUpEdit.EditValue is FormattedJournal journal)
            {
                transactionListView.SetContext(journal);
            }
        }
    }
}
