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
    /// Prepare Cheques: the journal (of the type the controller loads) and its bank account whose
    /// payments are prepared, and the cheque and EFT preparation pages, one ribbon tab each; choosing
    /// an account sets it on both pages and searches its payments.
    /// </summary>
    [SmartPart]
    public class PreparePaymentView : BaseView, IPreparePaymentView
    {
        private PreparePaymentViewPresenter _presenter;
        private RibbonTabbedWorkspace pagesWorkspace;
        private PrepareChequeActionView chequeActionView;
        private PrepareEftActionView eftActionView;
        private bool pagesShown;
        private readonly RibbonPage preparePaymentRibbonPage = new RibbonPage { Text = "Prepare Payments" };
        private readonly PanelControl pagesPanelControl = new PanelControl { Dock = DockStyle.Fill };
        private readonly LookUpEdit journalLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill };
        private readonly LookUpEdit accountLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill };

        public PreparePaymentView()
        {
            journalLookUpEdit.Properties.DisplayMember = "JournalName";
            accountLookUpEdit.Properties.DisplayMember = "AccountName";
            journalLookUpEdit.EditValueChanged += (s, e) => ShowAccounts(journalLookUpEdit.EditValue as FormattedJournal);
            accountLookUpEdit.EditValueChanged += (s, e) => SetAccount(accountLookUpEdit.EditValue as Account);
            var fields = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 4, Height = 30 };
            fields.Controls.AddRange(new Control[]
            {
                new Label { Text = "Journal", AutoSize = true }, journalLookUpEdit,
                new Label { Text = "Bank account", AutoSize = true }, accountLookUpEdit
            });
            Controls.AddRange(new Control[] { pagesPanelControl, fields });
        }

        [CreateNew]
        public PreparePaymentViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                pagesWorkspace = new RibbonTabbedWorkspace(preparePaymentRibbonPage, pagesPanelControl);
                _presenter.WorkItem.Workspaces.Add(pagesWorkspace, "PreparePaymentWorkspace");
                chequeActionView = _presenter.WorkItem.SmartParts.AddNew<PrepareChequeActionView>();
                eftActionView = _presenter.WorkItem.SmartParts.AddNew<PrepareEftActionView>();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode)
                return;
            _presenter.OnViewReady();
            WorkItem.UIExtensionSites["ContextualMainMenu"].Add(preparePaymentRibbonPage);
        }

        /// <summary>Lists the journals of the given type (office or trust) whose payments are prepared.</summary>
        public void LoadData(JournalType journalType)
        {
            _presenter.LoadJournals(journalType);
        }

        /// <summary>The journals to choose from; the first is chosen when none is yet.</summary>
        public void OnUpdateLookUp(IList<FormattedJournal> journals)
        {
            journalLookUpEdit.Properties.DataSource = journals;
            if (!(journalLookUpEdit.EditValue is FormattedJournal) && journals.Count > 0)
                journalLookUpEdit.EditValue = journals[0];
        }

        private void ShowAccounts(FormattedJournal journal)
        {
            var accounts = journal == null ? new List<Account>() : journal.GetAccounts(AccountType.Cash);
            accountLookUpEdit.Properties.DataSource = accounts;
            accountLookUpEdit.EditValue = accounts.FirstOrDefault();
        }

        private void SetAccount(Account account)
        {
            if (account == null)
                return;
            chequeActionView.SetContext(account.AccountID);
            eftActionView.SetContext(account.AccountID);
            // The pages are shown once there is an account: showing activates the first, which
            // searches its payments; a page searches again each time it is activated.
            if (!pagesShown)
            {
                pagesShown = true;
                pagesWorkspace.Show(chequeActionView);
                pagesWorkspace.Show(eftActionView);
                return;
            }
            chequeActionView.LoadData();
            eftActionView.LoadData();
        }
    }
}
