/*
 * Part of the office payment view, covering lookup binding, journal, bank account and division
 * selection, saving, scheduling and the grid selector handlers for allocation rows. The presenter
 * fills the lookups through UpdateLookUps, and changing the journal then rebinds its cash accounts
 * and picks a default. Save, save-and-new, schedule and accept all run ValidateChildren first.
 * They read the division, journal and bank account editors and hand them to the presenter.
 * Selector handlers write the chosen supplier, account, matter or purchase into the focused
 * allocation row, and picking a matter also fills its division, cost centre, balance and billing
 * stages.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using LANBEREX.Accounting.Interface.Constants;
    using LANBEREX.Accounting.Interface.DataTypes;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Interface.DataTypes;
    using LANBEREX.SmartClient.Accounting.BusinessEntities;
    using LANBEREX.SmartClient.BusinessCore;
    using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Interface;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Library.UI;
    using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
    using SelbeRa.SmartClient.Accounting.Interface.Events;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Repository;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using Microsoft.Practices.CompositeUI.SmartParts;

    public partial class OfficePaymentView : RecordPaymentView, IOfficePaymentView
    {
        #region Void UpdateLookUps(...)
        void IOfficePaymentView.UpdateLookUps(IList<FormattedAccountingDivision> divisions, IList<FormattedJournal> journals, IList<AllocationTargetTypeInfo> targetTypes, IList<PaymentMethodType> paymentTypes, IList<TaxCodeDefinition> taxCodes, IList<UICostCentre> costCentres, IList<FormattedDisbursementCategory> categories)
        {
            // Stays null unless a journal is chosen here, so when the journal combo already has a
            // value the division always falls back to the first division below.
            FormattedAccountingDivision savedDiv = null;
            this.divisionBindingSource.DataSource = divisions;
            this.journalBindingSource.DataSource = _journals = journals;
            // The journal combo is empty only before any journal is chosen, so the default journal
            // and its matching division are picked only then.
            if (this.journalComboBox.EditValue == null)
            {
                FormattedJournal defaultJournal = journals.FirstOrDefault();
                this.journalComboBox.EditValue = defaultJournal;
                // Picks the division whose office journal is the default journal; if none matches,
                // savedDiv stays null and the fallback below uses the first division.
                this.divisionLookUpEdit.EditValue = savedDiv = divisions.Where(div => div.OfficeJournalID == defaultJournal.JournalID).FirstOrDefault();
            }
            if (savedDiv == null)
            {
                this.divisionLookUpEdit.EditValue = savedDiv = divisions.FirstOrDefault();
            }

            this.targetTypeBindingSource.DataSource = _targetTypes = targetTypes;
            this.taxCodeBindingSource.DataSource = taxCodes;
            this.paymentInfoView.SetValidPaymentMethods(paymentTypes);
            this.costCentreBindingSource.DataSource = costCentres;
            // The cost centre column shows only when there is at least one cost centre; with an
            // empty list it stays hidden.
            this.colTargetCostCentre.Visible = costCentres.Count > 0;
            // A leading null entry gives the category lookup an empty choice ahead of the real
            // categories.
            this.disbursementCategoryBindingSource.DataSource = new FormattedDisbursementCategory[] { null }.Concat(categories).ToList();
        }
        #endregion

        #region void SetJournalAccount(...)
        /// <summary>
        /// Selects the journal, bank account and division from saved ids, looking each up in the
        /// bound lists. Ids with no match leave the journal and division editors unchanged. An
        /// account id that finds no account sets the bank account editor to null. SingleOrDefault
        /// throws if an id matches more than one item.
        /// </summary>
        public override void SetJournalAccount(long? divisionId, long? journalId, long? accountId)
        {
            var savedJournal = journalBindingSource.Cast<FormattedJournal>().SingleOrDefault(jn => jn.JournalID == journalId);
            if (savedJournal != null)
            {
                this.journalComboBox.EditValue = savedJournal;
            }
            // The bank account is looked up only within the selected journal's accounts, so it
            // needs both a matched journal and an account id.
            if (savedJournal != null && accountId.HasValue)
            {
                var bankAccount = savedJournal.JournalAccounts.Where(ja => ja.AccountID == accountId)
                                                  .Select(ja => ja.Account).SingleOrDefault();
                this.bankAccountLookUpEdit.EditValue = bankAccount;
            }
            // A division id of 0 is treated like no id here, so the current division is kept.
            if (divisionId.HasValue && divisionId != 0)
            {
                this.divisionLookUpEdit.EditValue = this.divisionBindingSource.Cast<FormattedAccountingDivision>().SingleOrDefault(dv => dv.DivisionID == divisionId);
            }
        }
        #endregion

        #region void SetJournalAccount(...)
        /// <summary>
        /// Same as the overload above, but it picks the journal's account by account type instead
        /// of id. Here a division id of 0 is still looked up, and finding no match sets the
        /// division editor to null.
        /// </summary>
        public override void SetJournalAccount(long? divisionId, long? journalId, AccountType? accountType)
        {
            var savedJournal = journalBindingSource.Cast<FormattedJournal>().SingleOrDefault(jn => jn.JournalID == journalId);
            if (savedJournal != null)
            {
                this.journalComboBox.EditValue = savedJournal;
            }
            if (savedJournal != null && accountType.HasValue)
            {
                // The nullable enum is cast to short to compare with the stored account type; more
                // than one account of that type in the journal makes SingleOrDefault throw.
                var bankAccount = savedJournal.JournalAccounts.Where(ja => ja.AccountType == (short)accountType)
                                                  .Select(ja => ja.Account).SingleOrDefault();
                this.bankAccountLookUpEdit.EditValue = bankAccount;
            }
            if (divisionId.HasValue)
            {
                this.divisionLookUpEdit.EditValue = this.divisionBindingSource.Cast<FormattedAccountingDivision>().SingleOrDefault(division => division.DivisionID == divisionId);
            }
        }
        #endregion

        /// <summary>
        /// The presenter builds the allocation, and it is also added to the view's allocations list
        /// so the grid and the prepayment check below see it.
        /// </summary>
        public override FormattedAllocationTarget NewAllocation()
        {
            FormattedAllocationTarget alc = _presenter.CreateAllocation();
            this.allocations.Add(alc);
            return alc;
        }

        #region void OnApplySettings()
        protected override void OnApplySettings()
        {
            // Loads the saved view configuration; a null result means nothing has been saved yet,
            // so defaults are used.
            config = GetViewConfig<OfficePaymentViewConfig>();
            if (config == null)
            {
                // first time in; create a new one
                config = new OfficePaymentViewConfig();
            }
        }
        #endregion

        #region void OnSaveSettings()
        protected override void OnSaveSettings()
        {
            // take the various control-specific column layouts, and apply them to the config
            MemoryStream ms = new MemoryStream();
            // Only the allocation grid's column layout is kept, as a byte array in the config,
            // before the config is saved.
            this.allocationGridView.SaveLayoutToStream(ms);
            config.OfficePaymentViewLayout = ms.ToArray();
            SaveViewConfig(config);
        }
        #endregion

        #region Event: void journalComboBox_EditValueChanged(...)
        private void journalComboBox_EditValueChanged(object sender, EventArgs e)
        {
            // Clearing the journal leaves the cash account list and bank account as they were.
            FormattedJournal journal = this.journalComboBox.EditValue as FormattedJournal;
            if (journal == null)
                return;
            var cashAccounts = journal.GetAccounts(AccountType.Cash).Union(journal.GetAccounts(AccountType.Cash));

            // Default accounts sort first, so the lookup lists the default account at the top.
            this.cashAccountBindingSource.DataSource = cashAccounts.
                OrderByDescending(ac => ac.IsDefault).ToList();
            // Picks the default cash account, or the first one if none is marked default; a
            // journal with no cash accounts sets the bank account to null.
            this.bankAccountLookUpEdit.EditValue = (this.cashAccountBindingSource.Cast<Account>()).OrderByDescending(ac => ac.IsDefault).FirstOrDefault();
            // Keeps the account selector pointed at the chosen journal for both its source and
            // context journal ids.
            if (accountSelector != null)
                accountSelector.SourceJournalId = accountSelector.ContextJournalID = journal.JournalID;
        }
        #endregion
        #region Event: void saveBarButtonItem_ItemClick(...)
        private void saveBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Nothing is committed unless every child control validates.
            if (this.ValidateChildren())
            {
                // Runs before Commit so the schedule list passed in matches the current
                // allocations.
                UpdatePrepaymentLines();

                string attachmentData = this.attachmentDetailsView.CommitAttachmentData();
                FormattedTransaction transaction = _presenter.Commit(this.divisionLookUpEdit.EditValue as FormattedAccountingDivision,
                    ((this.journalComboBox.EditValue as FormattedJournal)),
                    this.bankAccountLookUpEdit.EditValue as Account,
                    attachmentData, scheduleList);
                // Listeners are told about the transaction before the print prompt, so the commit
                // stands whatever the user answers.
                OnTransactionCommitted(new UITransactionCommittedEventArgs(transaction));
                if (DialogResult.Yes == _presenter.MessageBoxService.Show("Would you like to print a payment advice?", "Record Office Payment", MessageBoxButtons.YesNo, MessageBoxIcon.Information))
                {
                    _presenter.Print(transaction);
                }
            }
        }

        /// <summary>
        /// Commits like the save button, then reopens the record office payment action with the
        /// same division, journal and cash account, so the next entry starts from those choices.
        /// </summary>
        private void saveNewBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.ValidateChildren())
            {
                UpdatePrepaymentLines();
                var transaction = _presenter.Commit(this.divisionLookUpEdit.EditValue as FormattedAccountingDivision,
                    ((this.journalComboBox.EditValue as FormattedJournal)),
                    this.bankAccountLookUpEdit.EditValue as Account,
                    this.attachmentDetailsView.CommitAttachmentData(), scheduleList);

                OnTransactionCommitted(new UITransactionCommittedEventArgs(transaction));
                if (DialogResult.Yes == _presenter.MessageBoxService.Show("Would you like to print a payment advice?", "Record Office Payment", MessageBoxButtons.YesNo, MessageBoxIcon.Information))
                {
                    _presenter.Print(transaction);
                }

                // re-open this view (which will reset auto number, etc)
                _presenter.ActionCatalog.Execute("O:Accounting.RecordOfficePayment", WorkItem.Parent, this, new RecordPaymentActionTarget
                {
                    Division = divisionLookUpEdit.EditValue as FormattedAccountingDivision,
                    Journal = journalComboBox.EditValue as FormattedJournal,
                    CashAccount = new FormattedAccount(bankAccountLookUpEdit.EditValue as Account)
                });
            }
        }

        /// <summary>
        /// Prepayment schedules are kept only for a single allocation to an account. For example,
        /// with two allocation rows, or one row aimed at a matter, scheduleList is cleared and
        /// Commit receives null. An empty or null list is left as it is.
        /// </summary>
        private void UpdatePrepaymentLines()
        {
            if (scheduleList == null || !scheduleList.Any())
                return;
            if (allocations.Count > 1 || allocations.Any(a => a.AllocationTargetType != AllocationTargetTypes.Account))
            {
                scheduleList = null;
                return;
            }
            CalculatePrepayment();
        }

        private void scheduleBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Pushes any pending edit in the allocation grid into its row before validating and
            // reading values.
            this.allocationBindingSource.EndEdit();
            var pt = Point.Empty;
            if (ParentForm != null)
            {
                pt = this.ParentForm.Location;
                // Centres the dialog over the parent form. For example, a form 1000 wide at x 100
                // and a view 600 wide gives x 100 + (1000 - 600) / 2 = 300.
                pt.Offset((this.ParentForm.Size.Width - this.Size.Width) / 2,
                    (this.ParentForm.Size.Height - this.Size.Height) / 2);
            }
            if (this.ValidateChildren())
            {
                // The scheduled job is created once and reused, so reopening the dialog edits the
                // same recurrence.
                if (_scheduledJob == null)
                {
                    // create a default recurrence object
                    _scheduledJob = new UIScheduledJob { JobName = "OfficePayment", Title = EnumUtils.GetDisplayName(AccountingEventType.OfficePayment), Description = this.reasonPopupContainerEdit.Text };
                }
                RecurrenceEditView recurrenceEditView = new RecurrenceEditView(_scheduledJob);
                WorkItem.SmartParts.Add(recurrenceEditView);
                IWorkspace modalWindows = WorkItem.Workspaces["ModalWindows"];
                modalWindows.Show(recurrenceEditView, new WindowSmartPartInfo { Title = "Schedule Office Payment", Modal = true, Location = pt });
                // Only an OK result schedules the job and closes the view; cancelling leaves the
                // payment open.
                if (recurrenceEditView.DialogResult == DialogResult.OK)
                {
                    _presenter.ScheduleJob(_scheduledJob,
                        (this.divisionLookUpEdit.EditValue as FormattedAccountingDivision).DivisionID,
                        (this.journalComboBox.EditValue as FormattedJournal).JournalID,
                        this.bankAccountLookUpEdit.EditValue as Account,
                        this.taxInclusiveCheckEdit.Checked);
                    _presenter.OnCloseView();
                }
            }
        }

        private void acceptBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Ends the pending grid edit first so validation and the accounting event use the
            // latest row values.
            this.allocationBindingSource.EndEdit();
            if (this.ValidateChildren())
            {
                // Builds an accounting event from the current division, journal, bank account and
                // tax-inclusive setting without committing it, raises it as accepted, and then
                // closes the view.
                OnTransactionAccepted(_presenter.GetAccountingEvent((divisionLookUpEdit.EditValue as FormattedAccountingDivision).DivisionID,
                            ((this.journalComboBox.EditValue as FormattedJournal)).JournalID,
                            this.bankAccountLookUpEdit.EditValue as Account,
                            this.taxInclusiveCheckEdit.Checked));

                _presenter.OnCloseView();
            }
        }

        private void allocationBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            this.CalculateTaxAndBalance();
        }

        private void closeBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.OnCloseView();
        }
        #endregion
        #region Event: void amountTextEdit_Validated(...)
        private void amountTextEdit_Validated(object sender, EventArgs e)
        {
            // Recalculates tax and balance. If the presenter then fills in a zero amount from the
            // tax total, a second pass brings the totals up to date.
            decimal totTax = CalculateTaxAndBalance();
            if (_presenter.TryUpdateZeroAmount(totTax))
                CalculateTaxAndBalance();
        }
        #endregion

        private void supplierSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            this.allocationGridView.SetFocusedRowCellValue(colTarget, e.SelectedItem);
        }

        private void matterSelector_ConvertSelectedItem(object sender, ConvertItemEventArgs e)
        {
            // Values that are not matters pass through unchanged and unhandled.
            if (!(e.Value is FormattedMatter))
                return;
            // translate the matter to a summary
            e.Value = _presenter.GetMatterSummary((FormattedMatter)e.Value);
            e.Handled = true;
        }

        private void accountSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            this.allocationGridView.SetFocusedRowCellValue(colTarget, e.SelectedItem);
        }

        #region void matterSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        /// <summary>
        /// Runs the posting restriction check before anything is written to the row, so a
        /// restricted matter leaves the focused allocation untouched.
        /// </summary>
        private void matterSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            FormattedMatter matter = (FormattedMatter)e.SelectedItem;
            try
            {
                // fires restriction event checking for this matter:
                if (matter != null)
                    _presenter.AccountingService.FireTransactionPostingRestrictionCheck(matter.Inner);
            }
            catch (Exception)
            {
                MessageBox.Show("A restriction is in place which prevented the creation of new transactions.", "Transaction Posting Restriction", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A null selection clears the row's target but skips the matter-specific fields below.
            allocationGridView.SetFocusedRowCellValue(colTarget, e.SelectedItem);
            if (matter != null)
            {
                allocationGridView.SetFocusedRowCellValue(colTargetDivisionID, matter.DivisionID);
                allocationGridView.SetFocusedRowCellValue(colTargetCostCentre, _presenter.GetCostCentreFromId(matter.Client.CostCentreID, matter.MatterID));

                if (matter is SummarisedFormattedMatter)
                {
                    var alloc = (FormattedAllocationTarget)allocationGridView.GetRow(allocationGridView.FocusedRowHandle);
                    // The row balance is the negated cleared credit funds; for example, 500 of
                    // cleared credit funds shows as -500.
                    alloc.TargetAccountBalance = -((SummarisedFormattedMatter)matter).MatterAccountSummary.ClearedCreditFunds;
                }
                ShowValidBillingStages(matter.MatterID);

                // Points the attachment panel at the chosen matter.
                attachmentDetailsView.SetContext(new AttachmentViewContext(AttachmentContextType.Matter, matter.MatterID));
            }
        }
        #endregion

        /// <summary>
        /// Fills the billing stage lookup for the focused row. A stage already saved on the row is
        /// passed on only when the row targets a matter client, job or litigation.
        /// </summary>
        void ShowValidBillingStages(long? matterID)
        {
            var validTypes = new List<AllocationTargetTypes> { AllocationTargetTypes.MatterClient, AllocationTargetTypes.MatterJob, AllocationTargetTypes.MatterLitigation };
            var row = this.allocationGridView.GetRow(this.allocationGridView.FocusedRowHandle) as FormattedAllocationTarget;
            if (matterID.HasValue)
            {
                long? savedBillingStageID = null;
                if (row != null && validTypes.Contains(row.AllocationTargetType))
                    savedBillingStageID = row.Inner.BillingStageID;
                var stages = _presenter.FindBillingStages(matterID, savedBillingStageID);
                this.stageTreeLookUpEdit.DataSource = stages;
            }
            else
            {
                // With no matter, the lookup gets the stage type instead of a list, so it offers
                // no stages.
                this.stageTreeLookUpEdit.DataSource = typeof(UIMatterBillingStage);
            }
        }

        private void purchaseSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            var allocEntry = (FormattedAllocationTarget)allocationGridView.GetRow(allocationGridView.FocusedRowHandle);
            allocationGridView.SetFocusedRowCellValue(colTarget, e.SelectedItem);
            // The description follows the chosen purchase, as "Payment for" and its display name,
            // and is cleared when the selection is empty.
            allocationGridView.SetFocusedRowCellValue(colDescription, e.SelectedItem == null ? "" : "Payment for " + ((FormattedDisbursementSet)e.SelectedItem).DisplayName);
        }
    }
}
