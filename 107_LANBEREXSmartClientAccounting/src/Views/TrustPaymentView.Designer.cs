using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.Accounting.Resources;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public class TrustPaymentView : RecordPaymentView, ITrustPaymentView, IRecordPaymentView
    {
        #region Fields

        private FormattedJournalEntry journalEntry;
        private LANBEREX.SmartClient.BusinessCore.Views.MatterSelector matterSelector;
        private LANBEREX.SmartClient.BusinessCore.Views.EntitySelector entitySelector;
        private LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEntity selectedEntity;
        private FormattedSupplier supplier;
        private FormattedPayment entityPayment;
        private System.Collections.Generic.IList<SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIAutoText> reasons = new System.Collections.Generic.List<SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIAutoText>();


        private System.Collections.Generic.IList<FormattedAllocationTarget> allocations;
        private PaymentDetailsView paymentInfoView;
        private System.Collections.Generic.IList<FormattedJournal> _journals;
        private FormattedDisbursement formattedDisbursement;
        private AutoTextCorrector reasonAutoCorrector;
        private TrustPaymentViewConfig config;
        private AttachmentDetailsView attachmentInfoView;
        private TrustPaymentViewPresenter _presenter;

        #endregion

        #region Constructors

        public TrustPaymentView()
        {
            InitializeComponent();

            ribbonPage1.Text = UIResources.TrustPaymentTitle;
            supplierRibbonPageGroup.Text = UIResources.RecordTrustPayment;
            groupControl4.Text = UIResources.RecordTrustPayment;
            colTargetBalance.Caption = UIResources.TrustBalance;
        }

        #endregion

        #region Properties

        [CreateNew]
        public TrustPaymentViewPresenter Presenter
        {
            set
            {
                _presenter = value;

                paymentInfoView = _presenter.WorkItem.SmartParts.AddNew<PaymentDetailsView>();
                paymentInfoView.TransactionTypes = new TransactionType[] { TransactionType.Payment };
                paymentInfoView.Dock = DockStyle.Fill;
                groupControl5.Controls.Add(paymentInfoView);

                _presenter.View = this;

                matterSelector = new LANBEREX.SmartClient.BusinessCore.Views.MatterSelector(matterItemButtonEdit);
                _presenter.WorkItem.Items.Add(matterSelector);
                matterSelector.ItemSelectionCommitted += matterSelector_ItemSelectionCommitted;

                entitySelector = new LANBEREX.SmartClient.BusinessCore.Views.EntitySelector(entityTextBox);
                entitySelector.ItemSelectionCommitted += entitySelector_ItemSelectionCommitted;
                _presenter.WorkItem.Items.Add(entitySelector);

            }
        }

        [ServiceDependency]
        public LANBEREX.Infrastructure.Interface.Services.IEntityTranslatorService EntityTranslatorService
        {
            get;
            set;
        }


        [ServiceDependency]
        public IAccountingService AccountingService
        {
            get;
            set;
        }

        #endregion

        #region Methods
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!this.DesignMode)
            {
                WorkItem.UIExtensionSites["ContextualMainMenu"].Add(this.ribbonPage1);
                _presenter.OnViewReady();

                if (!_presenter.AccountingConfig.EnableChequeClearanceBehaviour)
                {
                    allocationGridView.Columns.Remove(colTargetClearedBalance);
                }

                entityTextBox.Focus();

                #region Reasons

                reasonAutoCorrector = new LANBEREX.SmartClient.Accounting.AutoTextCorrector(reasonPopupContainerEdit);
                reasons = OnGetReason();
                reasonAutoCorrector.AutoTexts = reasons;
                reasonAutoCorrector.MatchChanged += new LANBEREX.SmartClient.Accounting.TextMatchEventHandler(autoTextCorrector_MatchChanged);

                paymentReasonBindingSource.DataSource = reasons;

                #endregion

                #region Restore Layout

                if (config.AllocationGridLayout != null)
                {
                    try
                    {
                        allocationGridView.RestoreLayoutFromStream(new System.IO.MemoryStream(config.AllocationGridLayout));
                        allocationGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;

                    }
                    catch (Exception)
                    {
                    }
                }
                #endregion

                #region Attachments

                attachmentInfoView = _presenter.WorkItem.SmartParts.AddNew<AttachmentDetailsView>();
                attachmentInfoView.SetStorageLocation("Payment");
                attachmentInfoView.Dock = DockStyle.Fill;
                attachmentsGroupControl.Controls.Add(attachmentInfoView);

                #endregion
            }
        }

        private void autoTextCorrector_MatchChanged(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIAutoText> e)
        {

        }

        protected System.Collections.Generic.IList<SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIAutoText> OnGetReason()
        {
            return _presenter.GetAutoTexts(6);
        }


        protected virtual void OnEntitySelected(SelectEventArgs e)
        {
            selectedEntity = (LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEntity)e.SelectedItem;
            if (selectedEntity == null)
            {
                journalEntry.Transaction.OtherEntityID = null;
                return;
            }
            journalEntry.Transaction.OtherEntityID = selectedEntity.EntityID;
            journalEntry.Transaction.OtherEntityName = selectedEntity.FullName;
            journalEntry.Transaction.OtherEntityAddress = selectedEntity.BillingAddress;

            FormattedJournal journal = journalComboBox.EditValue as FormattedJournal;
            if (journal != null)
            {
                _presenter.LoadSupplierLineItems(selectedEntity, journal.JournalID);
            }
            System.Collections.Generic.Dictionary<long, PaymentMethod> paymentMethods = _presenter.AccountingService.FindPaymentMethods().ToDictionary(pm => pm.PaymentMethodID);

            supplier = TryGetSupplierByEntityID(selectedEntity.EntityID);

            FormattedPayment entityPayment = null;

            if (selectedEntity.PreferredPaymentMethod != null)
            {
                entityPayment = new FormattedPayment();
                entityPayment.SetEntityPaymentDetails(selectedEntity.Inner);
            }

            if (supplier == null && entityPayment != null)
            {
                paymentInfoView.LoadPayment(entityPayment);
                journalEntry.Transaction.Payment = entityPayment;
            }
            else if (entityPayment != null && (selectedEntity.BSBCode != null
                    || selectedEntity.AccountNumber != null || selectedEntity.AccountName != null || selectedEntity.FinancialInstitution != null))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Do you want to override the current payment details with the Bank Details saved to the entity?");
                sb.AppendLine();
                if (entityPayment.PaymentMethodID != 0)
                {
                    sb.AppendLine("Payment Method: " + paymentMethods.Values.FirstOrDefault(pm => pm.PaymentMethodID == entityPayment.PaymentMethodID).PaymentMethodName);
                }
                sb.AppendLine(entityPayment.BankDetailsSummary);

                if (MessageBox.Show(sb.ToString(), "Bank Details", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    paymentInfoView.LoadPayment(entityPayment);
                }
            }
            else if (journalEntry.Transaction.Payment != null)
            {
                paymentInfoView.LoadPayment(journalEntry.Transaction.Payment);
            }
        }

        private void validateBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (ValidateChildren())
            {
                _presenter.ShowMessageDialog("The data entered appears to constitute a valid transaction.", UIResources.TrustPayment, MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
            }
        }

        private bool ValidateJournal()
        {
            FormattedJournal journal = journalComboBox.EditValue as FormattedJournal;
            if (journal == null)
                return false;

            foreach (FormattedAllocationTarget al in allocationBindingSource)
            {
                if (al.Target is LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter)
                {
                    if (_presenter.AccountingClientServices.GetDivisionByID(((LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter)al.Target).DivisionID).TrustJournalID != journal.JournalID)
                    {
                        ErrorProvider.SetError(journalComboBox, "Matter does not belong to the selected accounting division.",
                            DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning);
                    }
                    else
                    {
                        ErrorProvider.SetError(journalComboBox, null, DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
                    }
                }
            }

            return !ErrorProvider.HasErrors;
        }

        public override FormattedJournalEntry CreateTransaction(Payment payment = null)
        {
            journalEntry = _presenter.CreatePayment(payment);
            return journalEntry;
        }

        public override FormattedJournalEntry CreateTransaction(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter matter, Payment payment = null)
        {
            return CreateTransaction(matter, payment, null);
        }

        public override FormattedJournalEntry CreateTransaction(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter matter, FormattedDisbursement disbursement)
        {
            return CreateTransaction(matter, null, disbursement);
        }
        public override FormattedJournalEntry CreateTransaction(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter matter, FormattedDisbursement disbursement, Payment payment)
        {
            return CreateTransaction(matter, payment, disbursement);
        }

        private FormattedJournalEntry CreateTransaction(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter matter, Payment payment = null, FormattedDisbursement disbursement = null)
        {
            FormattedJournalEntry result = CreateTransaction(payment);
            FormattedAllocationTarget allocationTarget = (FormattedAllocationTarget)allocationBindingSource.AddNew();

            allocationTarget.Target = matter != null ? _presenter.GetMatterSummary(matter) : null;

            if (disbursement != null)
            {
                formattedDisbursement = disbursement;
                System.Collections.Generic.IList<TaxCodeDefinition> taxCodes = _presenter.AccountingClientServices.FindTaxCodeDefinitions();
                formattedDisbursement.TaxExpression = LANBEREX.Accounting.Library.Expressions.AccountingExpressions.Tax(taxCodes);
                formattedDisbursement.TaxComponentExpression = LANBEREX.Accounting.Library.Expressions.AccountingExpressions.TaxComponent(taxCodes);

                decimal disbTotal;
                decimal disbTax;
                formattedDisbursement.GetSupplierBalance(out disbTotal, out disbTax);

                decimal totalAmount = journalEntry.Transaction.Amount = (decimal)(result.EditAmount = disbTotal + disbTax);
                allocationTarget.EditAmount = totalAmount;
                allocationTarget.Description = "Payment of disbursement " + disbursement.ReferenceNumber + ": " + disbursement.Description;
                allocationGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
                allocationGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
                allocationGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;

                long? supplierId = disbursement.SupplierID ?? disbursement?.DisbursementSet.SupplierID;
                if (supplierId != null)
                {
                    FormattedSupplier supplierCache = _presenter.AccountingClientServices.GetSupplierByID(supplierId.Value);
                    journalEntry.Transaction.OtherEntityID = supplierCache.EntityID;
                    journalEntry.Transaction.OtherEntityName = supplierCache.FullName;
                    journalEntry.Transaction.OtherEntityAddress = supplierCache.BillingAddress;
                }
            }

            if (matter != null)
                divisionLookUpEdit.EditValue = divisionBindingSource.Cast<FormattedAccountingDivision>()
                    .SingleOrDefault(dv => dv.DivisionID == matter.DivisionID);

            // A newly created matter, disbursement etc. needs an attachment context so user can add files right away.
            if (matter != null)
            {
                attachmentInfoView.SetContext(new AttachmentViewContext(AttachmentContextType.Matter, matter.MatterID));
            }


            return result;
        }

        public override FormattedJournalEntry CreateTransaction(UnallocatedEntry unallocatedEntry)
        {
            journalEntry = _presenter.CreatePayment(unallocatedEntry);
            return journalEntry;
        }

        public void ModifyEvent(AccountingEvent eventData)
        {
            TrustPaymentEvent evt = new TrustPaymentEvent(eventData);
            _presenter.LoadEventData(evt);
            saveBarButtonItem.Enabled = false;
            saveNewBarButtonItem.Enabled = false;
            saveNewBarButtonItem.Visibility = saveBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            acceptBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
        }

        public override FormattedJournalEntry ViewPayment(long journalEntryId)
        {
            journalEntry = _presenter.LoadPayment(journalEntry);

            return journalEntry;
        }

        void IRecordPaymentView.UpdateView(FormattedJournalEntry journalEntry, ItemTrackingList<FormattedAllocationTarget> allocations)
        {
            journalEntryBindingSource.DataSource = journalEntry;

            if (journalEntry.Transaction.JournalID == 0)
                journalEntry.Transaction.JournalID = journalBindingSource.OfType<FormattedJournal>().ToList()[0].JournalID;
            if (journalEntry.Transaction.DivisionID == null)
                journalEntry.Transaction.DivisionID = divisionBindingSource.Cast<FormattedAccountingDivision>().ToList()[0].DivisionID;
            transactionBindingSource.DataSource = journalEntry.Transaction;
            allocationBindingSource.DataSource = this.allocations = allocations;

            paymentInfoView.LoadPayment(journalEntry.Transaction.Payment);
        }

        void ITrustPaymentView.UpdateLookUps(
            System.Collections.Generic.IList<FormattedAccountingDivision> divisions, System.Collections.Generic.IList<FormattedJournal> journals,
            System.Collections.Generic.IList<PaymentMethodType> supportedPaymentMethods)
        {
            divisionBindingSource.DataSource = divisions;
            FormattedAccountingDivision selectedDivision = null;
            journalBindingSource.DataSource = _journals = journals.OrderByDescending(jn => jn.IsDefault).ToList();
            if (journals.Count > 0)
            {
                FormattedJournal selectedJournal = null;
                journalComboBox.EditValue = selectedJournal = _journals.FirstOrDefault();
                selectedDivision = divisions
                    .Where(div => div.TrustJournalID == selectedJournal.JournalID)
                    .FirstOrDefault();
            }
            divisionLookUpEdit.EditValue = selectedDivision ?? divisions.FirstOrDefault();

            paymentInfoView.SetValidPaymentMethods(supportedPaymentMethods);
        }

        #endregion
        public void SetJournal(FormattedJournal journal)
        {
            journalComboBox.EditValue = journal;
        }

        protected override void OnApplySettings()
        {
            config = GetViewConfig<TrustPaymentViewConfig>();

            if (config == null)
            {
                config = new TrustPaymentViewConfig();
            }
        }

        protected override void OnSaveSettings()
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            allocationGridView.SaveLayoutToStream(stream);
            config.AllocationGridLayout = stream.ToArray();
            SaveViewConfig(config);
        }

        public override System.Collections.Generic.IList<FormattedAllocationTarget> AllocationTargets
        {
            get { return allocations; }
        }

        public override void SetJournalAccount(long? divisionId, long? journalId, long? accountId)
        {
            FormattedJournal journal = journalBindingSource.Cast<FormattedJournal>()
              .SingleOrDefault(jn => jn.JournalID == journalId);
            if (journal != null)
            {
                journalComboBox.EditValue = journal;
            }

            if (journal != null && accountId.HasValue)
            {
                Account account = journal.JournalAccounts
                    .Where(ja => ja.AccountID == accountId)
                    .Select(ja => ja.Account)
                    .SingleOrDefault();

                bankAccountLookUpEdit.EditValue = account;
            }

            if (divisionId.HasValue && !(divisionId == 0))
            {
                divisionLookUpEdit.EditValue = divisionBindingSource.Cast<FormattedAccountingDivision>()
                    .SingleOrDefault(dv => dv.DivisionID == divisionId);
            }
        }

        public override FormattedAllocationTarget NewAllocation()
        {
            FormattedAllocationTarget allocation = _presenter.CreateAllocation();
            allocations.Add(allocation);
            return allocation;
        }

        private void journalComboBox_EditValueChanged(object sender, EventArgs e)
        {
            var journal = journalComboBox.EditValue as FormattedJournal;
            if (journal == null)
            {
                return;
            }

            cashAccountBindingSource.DataSource = journal.GetAccounts(AccountType.Cash);
            bankAccountLookUpEdit.EditValue = cashAccountBindingSource.Cast<Account>()
                .OrderByDescending(ac => ac.IsDefault).FirstOrDefault();
        }

        private void bankAccountLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            Account bankAccount = bankAccountLookUpEdit.EditValue as Account;
            if (bankAccount == null)
                return;
            var cashAccountId = bankAccount.AccountID;
            _presenter.BankAccountChanged(cashAccountId);
        }


        private void saveBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (this.ValidateChildren())
            {
                FormattedAccountingDivision divisionCache = this.divisionLookUpEdit.EditValue as FormattedAccountingDivision;
                FormattedJournal journalCache = this.journalComboBox.EditValue as FormattedJournal;
                Account accountCache = this.bankAccountLookUpEdit.EditValue as Account;
                _presenter.AssertCanCommit(divisionCache, journalCache, accountCache);

                string attachmentXml = attachmentInfoView.CommitAttachmentData();
                var journalEntry = _presenter.Commit(divisionCache, journalCache, accountCache, formattedDisbursement, attachmentXml);
                OnTransactionCommitted(new SelbeRa.SmartClient.Accounting.Interface.Events.UITransactionCommittedEventArgs(journalEntry));

                if (DialogResult.Yes == _presenter.MessageBoxService.Show("Would you like to print a payment advice?", UIResources.RecordTrustPayment, MessageBoxButtons.YesNo, MessageBoxIcon.Information))
                {
                    _presenter.PrintPaymentNote(journalEntry);
                }

                _presenter.OnCloseView();

            }
        }

        private void saveNewBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (this.ValidateChildren())
            {
                FormattedAccountingDivision divisionCache = this.divisionLookUpEdit.EditValue as FormattedAccountingDivision;
                FormattedJournal journalCache = this.journalComboBox.EditValue as FormattedJournal;
                Account bankCache = this.bankAccountLookUpEdit.EditValue as Account;
                _presenter.AssertCanCommit(divisionCache, journalCache, bankCache);

                string attachmentXml = attachmentInfoView.CommitAttachmentData();
                var journalEntry = _presenter.Commit(divisionCache, journalCache, bankCache, formattedDisbursement, attachmentXml);
                OnTransactionCommitted(new SelbeRa.SmartClient.Accounting.Interface.Events.UITransactionCommittedEventArgs(journalEntry));

                if (DialogResult.Yes == _presenter.MessageBoxService.Show("Would you like to print a payment advice?", UIResources.RecordTrustPayment, MessageBoxButtons.YesNo, MessageBoxIcon.Information))
                {
                    _presenter.PrintPaymentNote(journalEntry);
                }

                _presenter.OnCloseView();

                _presenter.ActionCatalog.Execute("O:Accounting.RecordTrustPayment", WorkItem.Parent, this, new LANBEREX.SmartClient.Accounting.RecordPaymentActionTarget()
                {
                    Division = divisionLookUpEdit.EditValue as FormattedAccountingDivision,
                    Journal = journalComboBox.EditValue as FormattedJournal,
                    CashAccount = new FormattedAccount(bankAccountLookUpEdit.EditValue as Account),
                });
            }
        }

        private void acceptBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            allocationBindingSource.EndEdit();

            if (this.ValidateChildren())
            {
                OnTransactionAccepted(_presenter.GetAccountingEvent
                    (((FormattedAccountingDivision)divisionLookUpEdit.EditValue).DivisionID, ((FormattedJournal)journalComboBox.EditValue).JournalID, this.bankAccountLookUpEdit.EditValue as Account));

                _presenter.OnCloseView();
            }
        }

        private void amountAppliedTextEdit_Enter(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.BaseEdit editor = (DevExpress.XtraEditors.BaseEdit)sender;
            if (editor.EditValue != null && !string.IsNullOrEmpty(editor.EditValue.ToString()) && (decimal)editor.EditValue != 0)
            {
                return;
            }
            FormattedAllocationTarget allocation = (FormattedAllocationTarget)allocationGridView.GetRow(allocationGridView.FocusedRowHandle);

            if (allocation == null)
                return;

            decimal remainingAmount = journalEntry.Transaction.Amount - allocations.Sum(at => at.AmountApplied);
            editor.EditValue = remainingAmount;
        }

        private void amountTextBox_EditValueChanged(object sender, EventArgs e)
        {
            decimal oob = CalculateTaxAndBalance();

            if (_presenter.TryUpdateZeroAmount(oob))
                CalculateTaxAndBalance();
        }

        private void ReasonPopupContainerEdit_Validated(object sender, EventArgs e)
        {
            _presenter.TryUpdateEmptyDescription((sender as DevExpress.XtraEditors.PopupContainerEdit).Text);
        }

        private void entitySelector_ItemSelectionCommitted(object sender, Infrastructure.Interface.SelectEventArgs e)
        {
            OnEntitySelected(e);
        }

        private void matterSelector_ItemSelectionCommitted(object sender, Infrastructure.Interface.SelectEventArgs e)
        {
            if ((FormattedAllocationTarget)allocationGridView.GetRow(allocationGridView.FocusedRowHandle) == null)
            {
                allocationGridView.AddNewRow();
            }

            var selectedMatter = e.SelectedItem as LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter;
            if (selectedMatter != null)
            {
                // Users will need to manage attachments for each matter so we need to set the context each time they select a new matter.
                attachmentInfoView.SetContext(new AttachmentViewContext(AttachmentContextType.Matter, selectedMatter.MatterID));
                try
                {
                    AccountingService.FireTransactionPostingRestrictionCheck(selectedMatter.Inner);
                }
                catch (Exception)
                {
                    MessageBox.Show("A restriction is in place which prevented the creation of new transactions.", "Transaction Posting Restriction", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            allocationGridView.SetFocusedRowCellValue(colMatter, e.SelectedItem);
        }

        private decimal CalculateTaxAndBalance()
        {
            decimal result = default(decimal);
            decimal allocationTotalAmount = allocations.Sum(ds => ds.AmountApplied);
            decimal allocationTotalTax = allocations.Sum(ds => ds.Tax ?? 0);
            decimal txtTotalAmount;
            if (decimal.TryParse(amountTextEdit.Text, System.Globalization.NumberStyles.Currency, null, out txtTotalAmount))
            {
                result = decimal.Round(txtTotalAmount, 2) - decimal.Round((allocationTotalAmount + allocationTotalTax), 2);
            }
            txtOutOfBalance.Text = result.ToString("c2");
            return result;
        }

        private void closeBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _presenter.OnCloseView();
        }

        /// <summary>
        /// Occurs when an allocation is being added.
        /// </summary>
        /// <param name="sender">Source event sender</param>
        /// <param name="e">A <see cref="System.ComponentModel.AddingNewEventArgs"/> that contains event data.</param>
        /// <remarks>Allows the contorller to supply a <see cref="FormattedAllocationTarget"/> object.</remarks>
        private void allocationBindingSource_AddingNew(object sender, System.ComponentModel.AddingNewEventArgs e)
        {
            FormattedAllocationTarget allocation = _presenter.CreateAllocation();
            decimal remainingAmount = this.CalculateTaxAndBalance();
            allocation.EditAmount = remainingAmount > 0 ? remainingAmount : 0;
            allocation.Description = this.reasonPopupContainerEdit.Text;

            e.NewObject = allocation;
        }

        private void allocationGridView_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Delete)
            {
                int[] selectedRows = allocationGridView.GetSelectedRows();
                foreach (int i in selectedRows)
                {
                    FormattedAllocationTarget oldAllocation = (FormattedAllocationTarget)allocationGridView.GetRow(i);
                    allocationGridView.DeleteRow(i);
                }
            }
        }

        private void openMatterBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            FormattedAllocationTarget allocation = (FormattedAllocationTarget)allocationGridView.GetRow(allocationGridView.FocusedRowHandle);
            if (allocation == null || allocation.Target == null || !(allocation.Target is LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter))
                return;

            _presenter.ActionCatalog.Execute(
                "O:BusinessCore.EditMatter",
                WorkItem.Parent, this, ((LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter)allocation.Target).MatterID);

        }

        private void allocationBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            this.targetInfoRibbonPageGroup.Visible = false;

            FormattedAllocationTarget allocation = (FormattedAllocationTarget)allocationGridView.GetRow(allocationGridView.FocusedRowHandle);
            if (allocation != null)
            {
                this.targetInfoRibbonPageGroup.Visible = allocation.Target != null && allocation.Target is LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter;
            }

            CalculateTaxAndBalance();
        }

        private void divisionLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            FormattedAccountingDivision selected = (FormattedAccountingDivision)divisionLookUpEdit.EditValue;

            if (_journals == null || selected == null)
                return;

            FormattedJournal journal = _journals
                .Where(jn => jn.JournalID == selected.TrustJournalID).FirstOrDefault();

            journalComboBox.EditValue = journal ?? _journals.OrderByDescending(jn => jn.IsDefault).FirstOrDefault();

        }

        private void entityTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (journalEntry != null && journalEntry.Transaction != null)
                journalEntry.Transaction.OtherEntityID = null;
        }

        private void reasonPopupContainerEdit_Popup(object sender, EventArgs e)
        {
            var item = reasons.FirstOrDefault(at => reasonPopupContainerEdit.Text.StartsWith(at.Description, StringComparison.CurrentCultureIgnoreCase));
            reasonListBox.SelectedValue = item;
        }

        private void reasonListBox_Click(object sender, EventArgs e)
        {
            var item = (SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIAutoText)reasonListBox.SelectedValue;
            if (item == null)
                return;
            reasonPopupContainerEdit.Text = item.Description;
            reasonPopupContainerEdit.ClosePopup();

        }

        private void reasonListBox_MouseMove(object sender, MouseEventArgs e)
        {
            var item = (SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIAutoText)((DevExpress.XtraEditors.ListBoxControl)sender).SelectedItem;
            reasonLabel.Text = item?.LongDescription ?? string.Empty;
        }

        private void allocationGridView_CustomRowCellEditForEditing(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            if (formattedDisbursement != null)
            {
                if (e.Column != colProtectedTrust && e.Column != colDescription)
                {
                    if (e.Column != colAmountApplied || (formattedDisbursement.DisbursementType == (short)DisbursementType.Disbursement && e.Column == colAmountApplied))
                    {
                        e.RepositoryItem.ReadOnly = true;

                    }
                }
            }
        }

        private void AllocationGridView_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (e.Column == colProtectedTrust)
            {
                FormattedAllocationTarget allocation = (FormattedAllocationTarget)allocationGridView.GetRow(allocationGridView.FocusedRowHandle);

                if (allocation == null)
                    return;

                allocation.ProtectedTrust = (bool)e.Value;

                _presenter.ForceRefresh(allocation);
            }
        }

        public FormattedSupplier TryGetSupplierByEntityID(long entityId)
        {
            supplier = AccountingService.FindSuppliersByCriteria(
                new SupplierSearchCriteria()
                {
                    EntityID = entityId
                }, new PageInfo(0, 1))
            .Select(sa => new FormattedSupplier(EntityTranslatorService.Translate<Supplier>(sa)))
            .SingleOrDefault();

            return supplier;
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.DXErrorProvider.ConditionValidationRule conditionValidationRule3 = new DevExpress.XtraEditors.DXErrorProvider.ConditionValidationRule();
            this.journalEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.allocationGridControl = new DevExpress.XtraGrid.GridControl();
            this.allocationGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colMatter = new DevExpress.XtraGrid.Columns.GridColumn();
            this.matterItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProtectedTrust = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProtectedFundAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTargetClearedBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTargetBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmountApplied = new DevExpress.XtraGrid.Columns.GridColumn();
            this.amountAppliedTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.bankAccountLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.cashAccountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.journalComboBox = new DevExpress.XtraEditors.LookUpEdit();
            this.journalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.paymentNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.transactionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.supplierRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.saveBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.saveNewBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.validateBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.acceptBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.closeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.targetInfoRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.openMatterBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.paymentTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl6 = new DevExpress.XtraEditors.GroupControl();
            this.reasonPopupContainerEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.reasonPopupContainer = new DevExpress.XtraEditors.PopupContainerControl();
            this.reasonListBox = new DevExpress.XtraEditors.ListBoxControl();
            this.paymentReasonBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.reasonPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.reasonLabel = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.addressMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.entityTextBox = new DevExpress.XtraEditors.ButtonEdit();
            this.dateEdit3 = new DevExpress.XtraEditors.DateEdit();
            this.amountTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.memoTextEdit = new DevExpress.XtraEditors.MemoEdit();
            this.paymentBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.chequeTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.allocationPanel = new DevExpress.XtraEditors.PanelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.txtOutOfBalance = new DevExpress.XtraEditors.TextEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.attachmentsGroupControl = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.leftPanelControl)).BeginInit();
            this.leftPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalEntryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterItemButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountAppliedTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankAccountLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cashAccountBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentNumberTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentTypeBindingSource)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl6)).BeginInit();
            this.groupControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reasonPopupContainerEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reasonPopupContainer)).BeginInit();
            this.reasonPopupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reasonListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentReasonBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reasonPanelControl)).BeginInit();
            this.reasonPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.addressMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entityTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationPanel)).BeginInit();
            this.allocationPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutOfBalance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentsGroupControl)).BeginInit();
            this.SuspendLayout();
            // 
            // leftPanelControl
            // 
            this.leftPanelControl.Appearance.BackColor = System.Drawing.Color.DimGray;
            this.leftPanelControl.Appearance.BackColor2 = System.Drawing.Color.Gainsboro;
            this.leftPanelControl.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.leftPanelControl.Appearance.Options.UseBackColor = true;
            this.leftPanelControl.Controls.Add(this.attachmentsGroupControl);
            this.leftPanelControl.Controls.Add(this.groupControl4);
            this.leftPanelControl.Location = new System.Drawing.Point(0, 150);
            this.leftPanelControl.Padding = new System.Windows.Forms.Padding(9);
            this.leftPanelControl.Size = new System.Drawing.Size(175, 550);
            this.leftPanelControl.TabIndex = 0;
            // 
            // ribbonControl
            // 
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.saveBarButtonItem,
            this.saveNewBarButtonItem,
            this.closeBarButtonItem,
            this.validateBarButtonItem,
            this.openMatterBarButton,
            this.acceptBarButtonItem});
            this.ribbonControl.Margin = new System.Windows.Forms.Padding(6);
            this.ribbonControl.MaxItemId = 8;
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl.SearchEditItem.AccessibleName = "Search Item";
            this.ribbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.ribbonControl.SearchEditItem.EditWidth = 150;
            this.ribbonControl.SearchEditItem.Id = -5000;
            this.ribbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.ribbonControl.Size = new System.Drawing.Size(887, 150);
            // 
            // allocationBindingSource
            // 
            this.allocationBindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.allocationBindingSource_AddingNew);
            this.allocationBindingSource.CurrentItemChanged += new System.EventHandler(this.allocationBindingSource_CurrentItemChanged);
            // 
            // journalEntryBindingSource
            // 
            this.journalEntryBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournalEntry);
            // 
            // allocationGridControl
            // 
            this.allocationGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.allocationGridControl.DataSource = this.allocationBindingSource;
            this.allocationGridControl.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this.allocationGridControl.Location = new System.Drawing.Point(8, 32);
            this.allocationGridControl.MainView = this.allocationGridView;
            this.allocationGridControl.Margin = new System.Windows.Forms.Padding(4);
            this.allocationGridControl.Name = "allocationGridControl";
            this.allocationGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.matterItemButtonEdit,
            this.amountAppliedTextEdit,
            this.repositoryItemTextEdit1});
            this.allocationGridControl.Size = new System.Drawing.Size(696, 180);
            this.allocationGridControl.TabIndex = 1;
            this.allocationGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.allocationGridView});
            // 
            // allocationGridView
            // 
            this.allocationGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colMatter,
            this.colDescription,
            this.colProtectedTrust,
            this.colProtectedFundAmount,
            this.colBalance,
            this.colTargetClearedBalance,
            this.colTargetBalance,
            this.colAmountApplied});
            this.allocationGridView.GridControl = this.allocationGridControl;
            this.allocationGridView.Name = "allocationGridView";
            this.allocationGridView.NewItemRowText = "Click here to make a new allocation";
            this.allocationGridView.OptionsDetail.EnableMasterViewMode = false;
            this.allocationGridView.OptionsMenu.EnableFooterMenu = false;
            this.allocationGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            this.allocationGridView.OptionsView.ShowFooter = true;
            this.allocationGridView.OptionsView.ShowGroupPanel = false;
            this.allocationGridView.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.allocationGridView_CustomRowCellEditForEditing);
            this.allocationGridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.AllocationGridView_CellValueChanging);
            this.allocationGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.allocationGridView_KeyDown);
            // 
            // colMatter
            // 
            this.colMatter.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colMatter.AppearanceCell.Options.UseFont = true;
            this.colMatter.Caption = "Matter";
            this.colMatter.ColumnEdit = this.matterItemButtonEdit;
            this.colMatter.FieldName = "Target";
            this.colMatter.Name = "colMatter";
            this.colMatter.OptionsColumn.FixedWidth = true;
            this.colMatter.Visible = true;
            this.colMatter.VisibleIndex = 0;
            this.colMatter.Width = 156;
            // 
            // matterItemButtonEdit
            // 
            this.matterItemButtonEdit.AutoHeight = false;
            this.matterItemButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterItemButtonEdit.Name = "matterItemButtonEdit";
            this.matterItemButtonEdit.ValidateOnEnterKey = true;
            // 
            // colDescription
            // 
            this.colDescription.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colDescription.AppearanceCell.Options.UseFont = true;
            this.colDescription.Caption = "Description";
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 1;
            this.colDescription.Width = 58;
            // 
            // colProtectedTrust
            // 
            this.colProtectedTrust.Caption = "Include Protected";
            this.colProtectedTrust.FieldName = "ProtectedTrust";
            this.colProtectedTrust.Name = "colProtectedTrust";
            this.colProtectedTrust.OptionsColumn.FixedWidth = true;
            this.colProtectedTrust.ToolTip = "Pay from protected funds. Ensure authorisation has been obtained.";
            this.colProtectedTrust.Visible = true;
            this.colProtectedTrust.VisibleIndex = 3;
            this.colProtectedTrust.Width = 88;
            // 
            // colProtectedFundAmount
            // 
            this.colProtectedFundAmount.Caption = "Protected Funds";
            this.colProtectedFundAmount.DisplayFormat.FormatString = "c2";
            this.colProtectedFundAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colProtectedFundAmount.FieldName = "ProtectedTrustAmount";
            this.colProtectedFundAmount.Name = "colProtectedFundAmount";
            this.colProtectedFundAmount.OptionsColumn.AllowEdit = false;
            this.colProtectedFundAmount.OptionsColumn.FixedWidth = true;
            this.colProtectedFundAmount.Visible = true;
            this.colProtectedFundAmount.VisibleIndex = 2;
            this.colProtectedFundAmount.Width = 108;
            // 
            // colBalance
            // 
            this.colBalance.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colBalance.AppearanceCell.Options.UseFont = true;
            this.colBalance.AppearanceCell.Options.UseTextOptions = true;
            this.colBalance.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBalance.AppearanceHeader.Options.UseTextOptions = true;
            this.colBalance.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBalance.Caption = "Available Account Balance";
            this.colBalance.DisplayFormat.FormatString = "c2";
            this.colBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBalance.FieldName = "TargetAccountBalance";
            this.colBalance.Name = "colBalance";
            this.colBalance.OptionsColumn.AllowEdit = false;
            this.colBalance.OptionsColumn.FixedWidth = true;
            this.colBalance.Width = 108;
            // 
            // colTargetClearedBalance
            // 
            this.colTargetClearedBalance.AppearanceHeader.Options.UseTextOptions = true;
            this.colTargetClearedBalance.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colTargetClearedBalance.Caption = "Cleared Account Balance";
            this.colTargetClearedBalance.DisplayFormat.FormatString = "c2";
            this.colTargetClearedBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTargetClearedBalance.FieldName = "TargetClearedBalance";
            this.colTargetClearedBalance.Name = "colTargetClearedBalance";
            this.colTargetClearedBalance.OptionsColumn.AllowEdit = false;
            this.colTargetClearedBalance.OptionsColumn.FixedWidth = true;
            this.colTargetClearedBalance.Visible = true;
            this.colTargetClearedBalance.VisibleIndex = 4;
            this.colTargetClearedBalance.Width = 108;
            // 
            // colTargetBalance
            // 
            this.colTargetBalance.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colTargetBalance.AppearanceCell.Options.UseFont = true;
            this.colTargetBalance.AppearanceCell.Options.UseTextOptions = true;
            this.colTargetBalance.AppearanceHeader.Options.UseTextOptions = true;
            this.colTargetBalance.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colTargetBalance.Caption = "Total Balance";
            this.colTargetBalance.DisplayFormat.FormatString = "c2";
            this.colTargetBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTargetBalance.FieldName = "TargetBalance";
            this.colTargetBalance.Name = "colTargetBalance";
            this.colTargetBalance.OptionsColumn.AllowEdit = false;
            this.colTargetBalance.OptionsColumn.FixedWidth = true;
            this.colTargetBalance.Visible = true;
            this.colTargetBalance.VisibleIndex = 5;
            // 
            // colAmountApplied
            // 
            this.colAmountApplied.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.colAmountApplied.AppearanceCell.Options.UseFont = true;
            this.colAmountApplied.AppearanceCell.Options.UseTextOptions = true;
            this.colAmountApplied.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmountApplied.AppearanceHeader.Options.UseTextOptions = true;
            this.colAmountApplied.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colAmountApplied.Caption = "Apply amount";
            this.colAmountApplied.ColumnEdit = this.amountAppliedTextEdit;
            this.colAmountApplied.DisplayFormat.FormatString = "c2";
            this.colAmountApplied.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmountApplied.FieldName = "EditAmount";
            this.colAmountApplied.Name = "colAmountApplied";
            this.colAmountApplied.OptionsColumn.FixedWidth = true;
            this.colAmountApplied.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "EditAmount", "{0:c2}")});
            this.colAmountApplied.Visible = true;
            this.colAmountApplied.VisibleIndex = 6;
            this.colAmountApplied.Width = 110;
            // 
            // amountAppliedTextEdit
            // 
            this.amountAppliedTextEdit.AutoHeight = false;
            this.amountAppliedTextEdit.DisplayFormat.FormatString = "c2";
            this.amountAppliedTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.amountAppliedTextEdit.EditFormat.FormatString = "d2";
            this.amountAppliedTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.amountAppliedTextEdit.Mask.EditMask = "n2";
            this.amountAppliedTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.amountAppliedTextEdit.Name = "amountAppliedTextEdit";
            this.amountAppliedTextEdit.ValidateOnEnterKey = true;
            this.amountAppliedTextEdit.Enter += new System.EventHandler(this.amountAppliedTextEdit_Enter);
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // groupControl4
            // 
            this.groupControl4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl4.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl4.AppearanceCaption.Options.UseFont = true;
            this.groupControl4.ContentImage = global::LANBEREX.SmartClient.Accounting.IconResources.TrustPayment_32;
            this.groupControl4.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.groupControl4.Controls.Add(this.labelControl6);
            this.groupControl4.Controls.Add(this.divisionLookUpEdit);
            this.groupControl4.Controls.Add(this.labelControl3);
            this.groupControl4.Controls.Add(this.labelControl1);
            this.groupControl4.Controls.Add(this.bankAccountLookUpEdit);
            this.groupControl4.Controls.Add(this.journalComboBox);
            this.groupControl4.Controls.Add(this.paymentNumberTextEdit);
            this.groupControl4.Controls.Add(this.labelControl2);
            this.groupControl4.Location = new System.Drawing.Point(9, 9);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(158, 260);
            this.groupControl4.TabIndex = 0;
            this.groupControl4.Text = "Record Trust Payment";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(9, 65);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(40, 13);
            this.labelControl6.TabIndex = 0;
            this.labelControl6.Text = "Division:";
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(9, 84);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(141, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            this.divisionLookUpEdit.EditValueChanged += new System.EventHandler(this.divisionLookUpEdit_EditValueChanged);
            // 
            // divisionBindingSource
            // 
            this.divisionBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccountingDivision);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(9, 155);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(43, 13);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "Account:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(9, 110);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(39, 13);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "Journal:";
            // 
            // bankAccountLookUpEdit
            // 
            this.bankAccountLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.bankAccountLookUpEdit.Location = new System.Drawing.Point(9, 174);
            this.bankAccountLookUpEdit.Name = "bankAccountLookUpEdit";
            this.bankAccountLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.bankAccountLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AccountName", "Account Name", 72, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.bankAccountLookUpEdit.Properties.DataSource = this.cashAccountBindingSource;
            this.bankAccountLookUpEdit.Properties.DisplayMember = "AccountName";
            this.bankAccountLookUpEdit.Properties.NullText = "";
            this.bankAccountLookUpEdit.Properties.ShowFooter = false;
            this.bankAccountLookUpEdit.Properties.ShowHeader = false;
            this.bankAccountLookUpEdit.Size = new System.Drawing.Size(141, 20);
            this.bankAccountLookUpEdit.TabIndex = 5;
            this.bankAccountLookUpEdit.EditValueChanged += new System.EventHandler(this.bankAccountLookUpEdit_EditValueChanged);
            // 
            // cashAccountBindingSource
            // 
            this.cashAccountBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Account);
            // 
            // journalComboBox
            // 
            this.journalComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.journalComboBox.Location = new System.Drawing.Point(9, 129);
            this.journalComboBox.Name = "journalComboBox";
            this.journalComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.journalComboBox.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "JournalName", 150, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalTypeName", "JournalTypeName", 50, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.journalComboBox.Properties.DataSource = this.journalBindingSource;
            this.journalComboBox.Properties.DisplayMember = "JournalName";
            this.journalComboBox.Properties.NullText = "";
            this.journalComboBox.Properties.ShowFooter = false;
            this.journalComboBox.Properties.ShowHeader = false;
            this.journalComboBox.Size = new System.Drawing.Size(141, 20);
            this.journalComboBox.TabIndex = 3;
            this.journalComboBox.EditValueChanged += new System.EventHandler(this.journalComboBox_EditValueChanged);
            // 
            // journalBindingSource
            // 
            this.journalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // 
            // paymentNumberTextEdit
            // 
            this.paymentNumberTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.paymentNumberTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transactionBindingSource, "ReferenceNumber", true));
            this.paymentNumberTextEdit.Location = new System.Drawing.Point(9, 220);
            this.paymentNumberTextEdit.Name = "paymentNumberTextEdit";
            this.paymentNumberTextEdit.Properties.NullValuePrompt = "<Auto Generate>";
            this.paymentNumberTextEdit.Size = new System.Drawing.Size(141, 20);
            this.paymentNumberTextEdit.TabIndex = 7;
            // 
            // transactionBindingSource
            // 
            this.transactionBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedTransaction);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(9, 200);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(86, 13);
            this.labelControl2.TabIndex = 6;
            this.labelControl2.Text = "Payment Number:";
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.supplierRibbonPageGroup,
            this.targetInfoRibbonPageGroup});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "Trust Payment";
            // 
            // supplierRibbonPageGroup
            // 
            this.supplierRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.supplierRibbonPageGroup.ItemLinks.Add(this.saveBarButtonItem);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.saveNewBarButtonItem);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.validateBarButtonItem);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.acceptBarButtonItem);
            this.supplierRibbonPageGroup.ItemLinks.Add(this.closeBarButtonItem);
            this.supplierRibbonPageGroup.Name = "supplierRibbonPageGroup";
            this.supplierRibbonPageGroup.Text = "Record Trust Payment";
            // 
            // saveBarButtonItem
            // 
            this.saveBarButtonItem.Caption = "Save";
            this.saveBarButtonItem.Id = 2;
            this.saveBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Save_32;
            this.saveBarButtonItem.Name = "saveBarButtonItem";
            this.saveBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.saveBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveBarButtonItem_ItemClick);
            // 
            // saveNewBarButtonItem
            // 
            this.saveNewBarButtonItem.Caption = "Save && New";
            this.saveNewBarButtonItem.Id = 3;
            this.saveNewBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.SaveNew_32;
            this.saveNewBarButtonItem.Name = "saveNewBarButtonItem";
            this.saveNewBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
            this.saveNewBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveNewBarButtonItem_ItemClick);
            // 
            // validateBarButtonItem
            // 
            this.validateBarButtonItem.Caption = "Validate";
            this.validateBarButtonItem.Id = 5;
            this.validateBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Validate_16;
            this.validateBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Validate_32;
            this.validateBarButtonItem.Name = "validateBarButtonItem";
            this.validateBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.validateBarButtonItem_ItemClick);
            // 
            // acceptBarButtonItem
            // 
            this.acceptBarButtonItem.Caption = "Accept";
            this.acceptBarButtonItem.Id = 6;
            this.acceptBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.SaveAccept_32;
            this.acceptBarButtonItem.Name = "acceptBarButtonItem";
            this.acceptBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.acceptBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.acceptBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.acceptBarButtonItem_ItemClick);
            // 
            // closeBarButtonItem
            // 
            this.closeBarButtonItem.Caption = "Close";
            this.closeBarButtonItem.Id = 4;
            this.closeBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Close_32;
            this.closeBarButtonItem.Name = "closeBarButtonItem";
            this.closeBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.closeBarButtonItem_ItemClick);
            // 
            // targetInfoRibbonPageGroup
            // 
            this.targetInfoRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.targetInfoRibbonPageGroup.ItemLinks.Add(this.openMatterBarButton);
            this.targetInfoRibbonPageGroup.Name = "targetInfoRibbonPageGroup";
            this.targetInfoRibbonPageGroup.Text = "Target Info";
            this.targetInfoRibbonPageGroup.Visible = false;
            // 
            // openMatterBarButton
            // 
            this.openMatterBarButton.Caption = "Open Matter";
            this.openMatterBarButton.Id = 6;
            this.openMatterBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Matter_Edit_16;
            this.openMatterBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Matter_Edit_32;
            this.openMatterBarButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M);
            this.openMatterBarButton.Name = "openMatterBarButton";
            this.openMatterBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.openMatterBarButton_ItemClick);
            // 
            // paymentTypeBindingSource
            // 
            this.paymentTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.PaymentMethodTypeInfo);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.groupControl5, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.groupControl6, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(175, 150);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(712, 293);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // groupControl5
            // 
            this.groupControl5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl5.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl5.AppearanceCaption.Options.UseFont = true;
            this.groupControl5.Location = new System.Drawing.Point(362, 6);
            this.groupControl5.Margin = new System.Windows.Forms.Padding(6);
            this.groupControl5.Name = "groupControl5";
            this.groupControl5.Size = new System.Drawing.Size(344, 281);
            this.groupControl5.TabIndex = 1;
            this.groupControl5.Text = "Payment Details";
            // 
            // groupControl6
            // 
            this.groupControl6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl6.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl6.AppearanceCaption.Options.UseFont = true;
            this.groupControl6.Controls.Add(this.reasonPopupContainerEdit);
            this.groupControl6.Controls.Add(this.labelControl11);
            this.groupControl6.Controls.Add(this.labelControl10);
            this.groupControl6.Controls.Add(this.labelControl9);
            this.groupControl6.Controls.Add(this.labelControl8);
            this.groupControl6.Controls.Add(this.labelControl7);
            this.groupControl6.Controls.Add(this.labelControl5);
            this.groupControl6.Controls.Add(this.addressMemoEdit);
            this.groupControl6.Controls.Add(this.entityTextBox);
            this.groupControl6.Controls.Add(this.dateEdit3);
            this.groupControl6.Controls.Add(this.amountTextEdit);
            this.groupControl6.Controls.Add(this.memoTextEdit);
            this.groupControl6.Location = new System.Drawing.Point(6, 6);
            this.groupControl6.Margin = new System.Windows.Forms.Padding(6);
            this.groupControl6.Name = "groupControl6";
            this.groupControl6.Size = new System.Drawing.Size(344, 281);
            this.groupControl6.TabIndex = 0;
            this.groupControl6.Text = "Transaction Details";
            // 
            // reasonPopupContainerEdit
            // 
            this.reasonPopupContainerEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.reasonPopupContainerEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transactionBindingSource, "Description", true));
            this.reasonPopupContainerEdit.Location = new System.Drawing.Point(82, 177);
            this.reasonPopupContainerEdit.MenuManager = this.ribbonControl;
            this.reasonPopupContainerEdit.Name = "reasonPopupContainerEdit";
            this.reasonPopupContainerEdit.Properties.AutoHeight = false;
            this.reasonPopupContainerEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.reasonPopupContainerEdit.Properties.PopupControl = this.reasonPopupContainer;
            this.reasonPopupContainerEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.reasonPopupContainerEdit.Properties.ValidateOnEnterKey = true;
            this.reasonPopupContainerEdit.Size = new System.Drawing.Size(256, 20);
            this.reasonPopupContainerEdit.TabIndex = 9;
            this.reasonPopupContainerEdit.Popup += new System.EventHandler(this.reasonPopupContainerEdit_Popup);
            this.reasonPopupContainerEdit.Validated += new System.EventHandler(this.ReasonPopupContainerEdit_Validated);
            // 
            // reasonPopupContainer
            // 
            this.reasonPopupContainer.Controls.Add(this.reasonListBox);
            this.reasonPopupContainer.Controls.Add(this.reasonPanelControl);
            this.reasonPopupContainer.Location = new System.Drawing.Point(2, 2);
            this.reasonPopupContainer.Name = "reasonPopupContainer";
            this.reasonPopupContainer.Size = new System.Drawing.Size(258, 178);
            this.reasonPopupContainer.TabIndex = 3;
            // 
            // reasonListBox
            // 
            this.reasonListBox.DataSource = this.paymentReasonBindingSource;
            this.reasonListBox.DisplayMember = "Name";
            this.reasonListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reasonListBox.HotTrackItems = true;
            this.reasonListBox.Location = new System.Drawing.Point(0, 0);
            this.reasonListBox.Name = "reasonListBox";
            this.reasonListBox.Size = new System.Drawing.Size(258, 134);
            this.reasonListBox.TabIndex = 0;
            this.reasonListBox.Click += new System.EventHandler(this.reasonListBox_Click);
            this.reasonListBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.reasonListBox_MouseMove);
            // 
            // paymentReasonBindingSource
            // 
            this.paymentReasonBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIAutoText);
            // 
            // reasonPanelControl
            // 
            this.reasonPanelControl.Controls.Add(this.reasonLabel);
            this.reasonPanelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.reasonPanelControl.Location = new System.Drawing.Point(0, 134);
            this.reasonPanelControl.Name = "reasonPanelControl";
            this.reasonPanelControl.Size = new System.Drawing.Size(258, 44);
            this.reasonPanelControl.TabIndex = 2;
            // 
            // reasonLabel
            // 
            this.reasonLabel.Appearance.Options.UseTextOptions = true;
            this.reasonLabel.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.reasonLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.reasonLabel.AutoEllipsis = true;
            this.reasonLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.reasonLabel.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.paymentReasonBindingSource, "LongDescription", true));
            this.reasonLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reasonLabel.Location = new System.Drawing.Point(2, 2);
            this.reasonLabel.Name = "reasonLabel";
            this.reasonLabel.Size = new System.Drawing.Size(254, 40);
            this.reasonLabel.TabIndex = 1;
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(11, 206);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(32, 13);
            this.labelControl11.TabIndex = 10;
            this.labelControl11.Text = "Memo:";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(11, 180);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(40, 13);
            this.labelControl10.TabIndex = 8;
            this.labelControl10.Text = "Reason:";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(11, 154);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(27, 13);
            this.labelControl9.TabIndex = 6;
            this.labelControl9.Text = "Date:";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(11, 128);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(41, 13);
            this.labelControl8.TabIndex = 4;
            this.labelControl8.Text = "Amount:";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(9, 58);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(43, 13);
            this.labelControl7.TabIndex = 2;
            this.labelControl7.Text = "Address:";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(9, 32);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(61, 13);
            this.labelControl5.TabIndex = 0;
            this.labelControl5.Text = "Payment To:";
            // 
            // addressMemoEdit
            // 
            this.addressMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.addressMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transactionBindingSource, "OtherEntityAddress", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.addressMemoEdit.EditValue = "";
            this.addressMemoEdit.Location = new System.Drawing.Point(82, 55);
            this.addressMemoEdit.Name = "addressMemoEdit";
            this.addressMemoEdit.Size = new System.Drawing.Size(256, 64);
            this.addressMemoEdit.TabIndex = 3;
            // 
            // entityTextBox
            // 
            this.entityTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.entityTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transactionBindingSource, "OtherEntityName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entityTextBox.Location = new System.Drawing.Point(82, 29);
            this.entityTextBox.Name = "entityTextBox";
            this.entityTextBox.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.entityTextBox.Properties.Appearance.Options.UseForeColor = true;
            this.entityTextBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.entityTextBox.Size = new System.Drawing.Size(256, 20);
            this.entityTextBox.TabIndex = 1;
            this.entityTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.entityTextBox_KeyDown);
            // 
            // dateEdit3
            // 
            this.dateEdit3.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transactionBindingSource, "TransactionDate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.dateEdit3.EditValue = new System.DateTime(2008, 1, 20, 11, 49, 9, 109);
            this.dateEdit3.Location = new System.Drawing.Point(82, 151);
            this.dateEdit3.Name = "dateEdit3";
            this.dateEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit3.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit3.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
            this.dateEdit3.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.dateEdit3.Size = new System.Drawing.Size(180, 20);
            this.dateEdit3.TabIndex = 7;
            // 
            // amountTextEdit
            // 
            this.amountTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transactionBindingSource, "Amount", true));
            this.amountTextEdit.Location = new System.Drawing.Point(82, 125);
            this.amountTextEdit.Name = "amountTextEdit";
            this.amountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.amountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.amountTextEdit.Properties.EditFormat.FormatString = "c2";
            this.amountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.amountTextEdit.Properties.Mask.EditMask = "c";
            this.amountTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.amountTextEdit.Size = new System.Drawing.Size(180, 20);
            this.amountTextEdit.TabIndex = 5;
            conditionValidationRule3.ConditionOperator = DevExpress.XtraEditors.DXErrorProvider.ConditionOperator.Greater;
            conditionValidationRule3.ErrorText = "Amount must be greater than zero.";
            conditionValidationRule3.Value1 = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ValidationProvider.SetValidationRule(this.amountTextEdit, conditionValidationRule3);
            this.amountTextEdit.Validated += new System.EventHandler(this.amountTextBox_EditValueChanged);
            // 
            // memoTextEdit
            // 
            this.memoTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.memoTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transactionBindingSource, "Memo", true));
            this.memoTextEdit.Location = new System.Drawing.Point(82, 203);
            this.memoTextEdit.Name = "memoTextEdit";
            this.memoTextEdit.Size = new System.Drawing.Size(256, 64);
            this.memoTextEdit.TabIndex = 11;
            // 
            // paymentBindingSource
            // 
            this.paymentBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Payment);
            // 
            // chequeTypeBindingSource
            // 
            this.chequeTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.ChequeTypeInfo);
            // 
            // allocationPanel
            // 
            this.allocationPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.allocationPanel.Controls.Add(this.labelControl4);
            this.allocationPanel.Controls.Add(this.allocationGridControl);
            this.allocationPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.allocationPanel.Location = new System.Drawing.Point(175, 443);
            this.allocationPanel.Margin = new System.Windows.Forms.Padding(4);
            this.allocationPanel.Name = "allocationPanel";
            this.allocationPanel.Padding = new System.Windows.Forms.Padding(9, 0, 9, 9);
            this.allocationPanel.Size = new System.Drawing.Size(712, 219);
            this.allocationPanel.TabIndex = 2;
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl4.Appearance.Options.UseFont = true;
            this.labelControl4.Location = new System.Drawing.Point(20, 11);
            this.labelControl4.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(110, 13);
            this.labelControl4.TabIndex = 2;
            this.labelControl4.Text = "Payment Allocation";
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.txtOutOfBalance);
            this.panelControl2.Controls.Add(this.label1);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl2.Location = new System.Drawing.Point(175, 662);
            this.panelControl2.Margin = new System.Windows.Forms.Padding(4);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(712, 38);
            this.panelControl2.TabIndex = 3;
            // 
            // txtOutOfBalance
            // 
            this.txtOutOfBalance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOutOfBalance.Location = new System.Drawing.Point(552, 1);
            this.txtOutOfBalance.Margin = new System.Windows.Forms.Padding(4);
            this.txtOutOfBalance.Name = "txtOutOfBalance";
            this.txtOutOfBalance.Properties.ReadOnly = true;
            this.txtOutOfBalance.Size = new System.Drawing.Size(150, 20);
            this.txtOutOfBalance.TabIndex = 63;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(420, 5);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 78;
            this.label1.Text = "Out of Balance:";
            // 
            // attachmentsGroupControl
            // 
            this.attachmentsGroupControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.attachmentsGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.attachmentsGroupControl.AppearanceCaption.Options.UseFont = true;
            this.attachmentsGroupControl.ContentImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.clipboard1;
            this.attachmentsGroupControl.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.attachmentsGroupControl.Location = new System.Drawing.Point(9, 275);
            this.attachmentsGroupControl.Name = "attachmentsGroupControl";
            this.attachmentsGroupControl.Size = new System.Drawing.Size(158, 177);
            this.attachmentsGroupControl.TabIndex = 4;
            this.attachmentsGroupControl.Text = "Attachments";
            // 
            // TrustPaymentView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.allocationPanel);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Margin = new System.Windows.Forms.Padding(9);
            this.Name = "TrustPaymentView";
            this.Size = new System.Drawing.Size(887, 700);
            this.Controls.SetChildIndex(this.ribbonControl, 0);
            this.Controls.SetChildIndex(this.leftPanelControl, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel2, 0);
            this.Controls.SetChildIndex(this.panelControl2, 0);
            this.Controls.SetChildIndex(this.allocationPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.leftPanelControl)).EndInit();
            this.leftPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalEntryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterItemButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountAppliedTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            this.groupControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankAccountLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cashAccountBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentNumberTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentTypeBindingSource)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl6)).EndInit();
            this.groupControl6.ResumeLayout(false);
            this.groupControl6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reasonPopupContainerEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reasonPopupContainer)).EndInit();
            this.reasonPopupContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.reasonListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentReasonBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reasonPanelControl)).EndInit();
            this.reasonPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.addressMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entityTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amountTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationPanel)).EndInit();
            this.allocationPanel.ResumeLayout(false);
            this.allocationPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutOfBalance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentsGroupControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.BindingSource journalEntryBindingSource;
        private DevExpress.XtraGrid.GridControl allocationGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView allocationGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colMatter;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit matterItemButtonEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colBalance;
        private DevExpress.XtraGrid.Columns.GridColumn colAmountApplied;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit amountAppliedTextEdit;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.TextEdit paymentNumberTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraBars.BarButtonItem saveBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem saveNewBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private System.Windows.Forms.BindingSource transactionBindingSource;
        private System.Windows.Forms.BindingSource paymentTypeBindingSource;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevExpress.XtraEditors.GroupControl groupControl5;
        private DevExpress.XtraEditors.GroupControl groupControl6;
        private DevExpress.XtraEditors.ButtonEdit entityTextBox;
        private DevExpress.XtraEditors.DateEdit dateEdit3;
        private DevExpress.XtraEditors.TextEdit amountTextEdit;
        private DevExpress.XtraEditors.PanelControl allocationPanel;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.TextEdit txtOutOfBalance;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraBars.BarButtonItem closeBarButtonItem;
        private System.Windows.Forms.BindingSource paymentBindingSource;
        protected DevExpress.XtraEditors.MemoEdit addressMemoEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LookUpEdit bankAccountLookUpEdit;
        private System.Windows.Forms.BindingSource cashAccountBindingSource;
        private DevExpress.XtraEditors.LookUpEdit journalComboBox;
        private System.Windows.Forms.BindingSource journalBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private System.Windows.Forms.BindingSource chequeTypeBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetClearedBalance;
        private DevExpress.XtraBars.BarButtonItem validateBarButtonItem;
        private DevExpress.XtraEditors.MemoEdit memoTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colProtectedTrust;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup targetInfoRibbonPageGroup;
        private DevExpress.XtraBars.BarButtonItem openMatterBarButton;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup supplierRibbonPageGroup;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.PopupContainerControl reasonPopupContainer;
        private DevExpress.XtraEditors.PopupContainerEdit reasonPopupContainerEdit;
        private System.Windows.Forms.BindingSource paymentReasonBindingSource;
        private DevExpress.XtraEditors.LabelControl reasonLabel;
        private DevExpress.XtraEditors.PanelControl reasonPanelControl;
        private DevExpress.XtraEditors.ListBoxControl reasonListBox;
        private DevExpress.XtraGrid.Columns.GridColumn colProtectedFundAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetBalance;
        private DevExpress.XtraBars.BarButtonItem acceptBarButtonItem;
        private DevExpress.XtraEditors.GroupControl attachmentsGroupControl;

        #endregion
    }
}
