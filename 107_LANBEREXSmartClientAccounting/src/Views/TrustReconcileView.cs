/*
 * Lets the user pick a journal and one of its bank accounts, and hosts the reconciliation and
 * history pages in a ribbon-tabbed workspace. Both lookups report their changes to the presenter,
 * and the account change sends the journal along with it. The presenter fills the lookups through
 * UpdateLookUps and UpdateLookUp. LoadJournalEntries points both pages at a journal and account
 * and reloads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Label = System.Windows.Forms.Label;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Bank Reconciliation: the journal and its bank account to reconcile, and the reconciliation
    /// workspace and history pages, one ribbon tab each; choosing an account sets it on both pages.
    /// </summary>
    [SmartPart]
    public class TrustReconcileView : BaseView, ITrustReconcileView
    {
        private TrustReconcileViewPresenter _presenter;
        private RibbonTabbedWorkspace pagesWorkspace;
        private ReconcileActionView reconcileActionView;
        private ReconcileHistoryView reconcileHistoryView;
        private readonly RibbonPage reconcileRibbonPage = new RibbonPage { Text = "Bank Reconciliation" };
        private readonly PanelControl pagesPanelControl = new PanelControl { Dock = DockStyle.Fill };
        private readonly LookUpEdit journalLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill };
        private readonly LookUpEdit accountLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill };

        public TrustReconcileView()
        {
            journalLookUpEdit.Properties.DisplayMember = "JournalName";
            accountLookUpEdit.Properties.DisplayMember = "AccountName";
            journalLookUpEdit.EditValueChanged += (s, e) => _presenter.SelectJournal(journalLookUpEdit.EditValue as FormattedJournal);
            // The current journal goes along, so the presenter receives the pair in one call.
            accountLookUpEdit.EditValueChanged += (s, e) => _presenter.SelectAccount(journalLookUpEdit.EditValue as FormattedJournal, accountLookUpEdit.EditValue as Account);
            // Four columns hold both label and lookup pairs on one row.
            var fields = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 4, Height = 30 };
            fields.Controls.AddRange(new Control[]
            {
                new Label { Text = "Journal", AutoSize = true }, journalLookUpEdit,
                new Label { Text = "Bank account", AutoSize = true }, accountLookUpEdit
            });
            // The Fill panel is first in the collection, so it is docked after the top row and
            // takes the rest of the view.
            Controls.AddRange(new Control[] { pagesPanelControl, fields });
        }

        [CreateNew]
        public TrustReconcileViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                // The tabs go onto reconcileRibbonPage and the page contents into
                // pagesPanelControl; the work item knows the workspace by the name
                // TrustReconcileWorkspace.
                pagesWorkspace = new RibbonTabbedWorkspace(reconcileRibbonPage, pagesPanelControl);
                _presenter.WorkItem.Workspaces.Add(pagesWorkspace, "TrustReconcileWorkspace");
                reconcileActionView = _presenter.WorkItem.SmartParts.AddNew<ReconcileActionView>();
                reconcileHistoryView = _presenter.WorkItem.SmartParts.AddNew<ReconcileHistoryView>();
                // Both pages are shown here, so they exist before LoadJournalEntries calls into
                // them.
                pagesWorkspace.Show(reconcileActionView);
                pagesWorkspace.Show(reconcileHistoryView);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode)
                return;
            // The ribbon page joins the shell's ContextualMainMenu site only at run time, before
            // the presenter starts loading.
            WorkItem.UIExtensionSites["ContextualMainMenu"].Add(reconcileRibbonPage);
            _presenter.OnViewReady();
        }

        /// <summary>Which journals (office or trust; all when null) are offered.</summary>
        public void SetContextJournalType(JournalType? journalType)
        {
            _presenter.SetContextJournalType(journalType);
        }

        public void UpdateLookUps(List<FormattedJournal> list)
        {
            journalLookUpEdit.Properties.DataSource = list;
            // Selecting the first journal raises EditValueChanged, which reaches SelectJournal; an
            // empty list selects null.
            journalLookUpEdit.EditValue = list.FirstOrDefault();
        }

        public void UpdateLookUp(IList<Account> cashAccounts)
        {
            accountLookUpEdit.Properties.DataSource = cashAccounts;
            // Likewise the first account is selected and reported through SelectAccount with the
            // current journal; no accounts gives null.
            accountLookUpEdit.EditValue = cashAccounts.FirstOrDefault();
        }

        /// <summary>Sets the journal and bank account on the reconciliation and history pages and loads them.</summary>
        public void LoadJournalEntries(Journal journal, Account account)
        {
            // Each page gets its context before its LoadData, so it loads for the new journal and
            // account.
            reconcileActionView.SetContext(journal, account);
            reconcileActionView.LoadData();
            reconcileHistoryView.SetContext(journal, account);
            reconcileHistoryView.LoadData();
        }
    }
}
