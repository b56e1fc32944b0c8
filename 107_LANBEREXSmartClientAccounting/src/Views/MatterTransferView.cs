/*
 * Builds the matter-to-matter transfer form in code and leaves the work to a presenter. The
 * presenter is injected through the Presenter setter, which links it back to this view.
 * SetJournalType asks it to load journals and LoadData asks it to load a transaction, and it
 * answers through UpdateLookUp and UpdateView to fill the controls. Choosing a journal refills the
 * account lookup from that journal. Transfer writes the header fields into the view data last
 * passed to UpdateView and then asks the presenter to commit, so UpdateView must run before
 * Transfer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The matter-to-matter transfer (office or trust, by journal type): the journal, its account,
    /// the date and description, the matters the money comes from and the matters it goes to with
    /// their amounts, and the two totals; Transfer saves it.
    /// </summary>
    [SmartPart]
    public class MatterTransferView : BaseView, IMatterTransferView
    {
        private MatterTransferViewPresenter _presenter;
        private MatterTransferViewData viewData;
        private readonly LookUpEdit journalLookUpEdit = new LookUpEdit { Dock = DockStyle.Top };
        private readonly LookUpEdit accountLookUpEdit = new LookUpEdit { Dock = DockStyle.Top };
        private readonly DateEdit entryDateEdit = new DateEdit { Dock = DockStyle.Top };
        private readonly TextEdit descriptionTextEdit = new TextEdit { Dock = DockStyle.Top };
        /// <summary>
        /// Both grids' matter columns share this one repository item, so the recent-matters list
        /// set in UpdateLookUp feeds both grids.
        /// </summary>
        private readonly RepositoryItemLookUpEdit matterRepositoryItem = new RepositoryItemLookUpEdit { DisplayMember = "MatterNumber" };
        private readonly GridControl sourceGridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridControl targetGridControl = new GridControl { Dock = DockStyle.Bottom, Height = 150 };
        private readonly LabelControl totalsLabel = new LabelControl { Dock = DockStyle.Bottom };

        public MatterTransferView()
        {
            journalLookUpEdit.Properties.DisplayMember = "JournalName";
            accountLookUpEdit.Properties.DisplayMember = "AccountName";
            accountLookUpEdit.Properties.ValueMember = "AccountID";
            // When the selected value is not a FormattedJournal, the account lookup's data source
            // becomes null and its list is emptied.
            journalLookUpEdit.EditValueChanged += (s, e) =>
                accountLookUpEdit.Properties.DataSource = (journalLookUpEdit.EditValue as FormattedJournal)?.GetAccounts(null);
            AddMatterGrid(sourceGridControl, "From matter");
            AddMatterGrid(targetGridControl, "To matter");
            var transferButton = new SimpleButton { Text = "Transfer", Dock = DockStyle.Bottom };
            transferButton.Click += (s, e) => Transfer();
            // WinForms docks controls from the end of the collection backwards, so the journal
            // lookup, added last, sits at the very top and the source grid, added first, fills
            // whatever space remains.
            Controls.AddRange(new Control[] { sourceGridControl, targetGridControl, totalsLabel, transferButton,
                descriptionTextEdit, entryDateEdit, accountLookUpEdit, journalLookUpEdit });
        }

        /// <summary>
        /// Both grids get the same two columns: a Matter column edited through the shared lookup,
        /// and an EditAmount column. Only the matter caption differs.
        /// </summary>
        private void AddMatterGrid(GridControl gridControl, string matterCaption)
        {
            var gridView = new GridView();
            gridControl.MainView = gridView;
            gridView.GridControl = gridControl;
            gridView.Columns.AddVisible("Matter", matterCaption).ColumnEdit = matterRepositoryItem;
            gridView.Columns.AddVisible("EditAmount", "Amount");
        }

        [CreateNew]
        public MatterTransferViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // The presenter needs this back-reference before OnLoad calls OnViewReady.
                _presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _presenter.OnViewReady();
        }

        public void LoadData(Transaction transaction)
        {
            _presenter.LoadData(transaction.TransactionID);
        }

        public void SetJournalType(JournalType journalType)
        {
            _presenter.LoadJournals(journalType);
        }

        public void UpdateLookUp(IList<FormattedJournal> journals, IList<FormattedMatter> recentMatters)
        {
            journalLookUpEdit.Properties.DataSource = journals;
            // Selecting the first journal raises EditValueChanged, which loads that journal's
            // accounts. An empty list gives null here, which clears the account list.
            journalLookUpEdit.EditValue = journals.FirstOrDefault();
            matterRepositoryItem.DataSource = recentMatters;
        }

        public void UpdateView(MatterTransferViewData viewData, IList<MatterAllocationTarget> sourceMatters, IList<MatterAllocationTarget> targetMatters)
        {
            this.viewData = viewData;
            entryDateEdit.DateTime = viewData.EntryDate;
            descriptionTextEdit.Text = viewData.Description;
            // The grids are rebound only when the presenter passes a different list instance, so
            // refreshing with the same lists leaves the bindings alone.
            if (sourceGridControl.DataSource != sourceMatters)
            {
                sourceGridControl.DataSource = sourceMatters;
            }
            if (targetGridControl.DataSource != targetMatters)
            {
                targetGridControl.DataSource = targetMatters;
            }
            // TotalDebit is shown as the "from" total and TotalCredit as the "to" total. N2 gives
            // two decimals with group separators, so 1234.5 appears as 1,234.50 in an English
            // culture.
            totalsLabel.Text = string.Format("Total from: {0:N2}   Total to: {1:N2}", viewData.TotalDebit, viewData.TotalCredit);
        }

        public string GetAttachmentData()
        {
            return null;
        }

        /// <summary>
        /// CloseEditor posts any value still being typed in a grid cell to its row, so the last
        /// edit is in place before the commit.
        /// </summary>
        private void Transfer()
        {
            ((GridView)sourceGridControl.MainView).CloseEditor();
            ((GridView)targetGridControl.MainView).CloseEditor();
            // A missing journal is stored as 0.
            viewData.JournalID = (journalLookUpEdit.EditValue as FormattedJournal)?.JournalID ?? 0;
            // The account lookup's value member is AccountID. A null selection, or any value that
            // is not a boxed long, is stored as 0.
            viewData.AccountID = accountLookUpEdit.EditValue as long? ?? 0;
            viewData.EntryDate = entryDateEdit.DateTime;
            viewData.Description = descriptionTextEdit.Text;
            // Commit runs only after all four header fields have been copied into viewData.
            _presenter.Commit();
        }
    }
}
