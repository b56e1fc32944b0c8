/*
 * Handles the payment, payee, supplier, status and approver parts of the cheque requisition
 * editor, and its save path. Selector events copy the picked entity or supplier into the shared
 * _chequeRequisition and the address memo controls. Changing the requisition type shows or hides
 * panels and rebuilds the approver list. Changing the approver sets NotifySID from the matter's
 * responsible or acting person before LoadSecurityEntity refreshes NotifyEntity. Saving first
 * validates the child controls. It then commits the requisition with its attachment data in edit
 * mode, or else commits a status change, sending some CommitAndIssue types through the advanced
 * issue path instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class ChequeRequisitionEditView : BaseView, IChequeRequisitionEditView
    {
        /// <summary>
        /// Sets the payment method to the preferred one, or to 0 when none is given, and blanks
        /// every bank, EFT and foreign-transfer field, so no detail from earlier input stays on the
        /// payment.
        /// </summary>
        private void ResetPaymentDetails(FormattedPayment payment, long? preferredPaymentMethod)
        {
            payment.PaymentMethodID = preferredPaymentMethod ?? 0;
            payment.BSBCode = string.Empty;
            payment.AccountNumber = string.Empty;
            payment.AccountName = string.Empty;
            payment.Institution = string.Empty;
            payment.EFTReference = string.Empty;
            payment.EFTBankReference = string.Empty;
            payment.EFTNumber = string.Empty;
            payment.ForeignBank = string.Empty;
            payment.ForeignCurrency = string.Empty;
            payment.ForeignCountry = string.Empty;
            payment.SWIFTCode = string.Empty;
            payment.IFTReference = string.Empty;
        }

        /// <summary>
        /// Returns true as soon as any of BSB, account number, account name or institution is
        /// non-empty. With all four blank, the result depends only on whether a preferred payment
        /// method is set. Example: all four blank and PreferredPaymentMethod null gives false,
        /// while the same supplier with a preferred method gives true.
        /// </summary>
        private bool SupplierHasPaymentDetails(FormattedSupplier supplier)
        {
            if (string.IsNullOrEmpty(supplier.BSBCode)
                && string.IsNullOrEmpty(supplier.AccountNumber)
                && string.IsNullOrEmpty(supplier.AccountName)
                && string.IsNullOrEmpty(supplier.FinancialInstitution))
            {
                return supplier.PreferredPaymentMethod.HasValue;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the payment method is an IFT payment and every foreign-transfer
        /// field is blank, including a null ForeignAmount and ExchangeRate. Any other payment
        /// method returns false whatever its fields hold.
        /// </summary>
        private bool IsIFTEmptyPayment()
        {
            if (_paymentInfoView.Payment.PaymentMethod.PaymentMethodType == (int)PaymentMethodType.IFTPayment)
            {
                if (string.IsNullOrEmpty(_paymentInfoView.Payment.ForeignBank)
                    && string.IsNullOrEmpty(_paymentInfoView.Payment.ForeignCurrency)
                    && string.IsNullOrEmpty(_paymentInfoView.Payment.ForeignCountry)
                    && string.IsNullOrEmpty(_paymentInfoView.Payment.SWIFTCode)
                    && string.IsNullOrEmpty(_paymentInfoView.Payment.AccountNumber)
                    && string.IsNullOrEmpty(_paymentInfoView.Payment.IFTReference)
                    && _paymentInfoView.Payment.ForeignAmount == null
                    && _paymentInfoView.Payment.ExchangeRate == null)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns true only for a direct deposit whose BSB, account number, account name, EFT
        /// reference and EFT bank reference are all blank. Other payment methods always give false.
        /// </summary>
        private bool IsEFTEmptyPayment()
        {
            if (_paymentInfoView.Payment.PaymentMethod.PaymentMethodType == (int) PaymentMethodType.DirectDeposit)
            {
                if (string.IsNullOrEmpty(_paymentInfoView.Payment.BSBCode)
                    && string.IsNullOrEmpty(_paymentInfoView.Payment.AccountNumber)
                    && string.IsNullOrEmpty(_paymentInfoView.Payment.EFTReference)
                    && string.IsNullOrEmpty(_paymentInfoView.Payment.AccountName)
                    && string.IsNullOrEmpty(_paymentInfoView.Payment.EFTBankReference))
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        private void entitySelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            // A null SelectedItem casts to null, which SetSelectedEntity treats as clearing the
            // payee.
            FormattedEntity selected = (FormattedEntity) e.SelectedItem;
            SetSelectedEntity(selected);
        }

        private void SetSelectedEntity(FormattedEntity selected)
        {
            // A null selection clears the other-entity ID, the name and the payee address box. A
            // non-null selection copies the ID, the preferred name and the billing address.
            if (selected == null)
            {
                _chequeRequisition.OtherEntityID = null;
                _chequeRequisition.OtherEntityName = null;
                payeeAddressMemoEdit.EditValue = null;
            }
            else
            {
                _chequeRequisition.OtherEntityID = selected.EntityID;
                _chequeRequisition.OtherEntityName = selected.PreferredName;
                payeeAddressMemoEdit.EditValue = selected.BillingAddress;
            }
        }

        private void supplierSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            FormattedSupplier supplier = (FormattedSupplier)e.SelectedItem;
            SetSelectedSupplier(supplier);
        }

        private void SetSelectedSupplier(FormattedSupplier selectedSupplier)
        {
            // Clearing resets the supplier object, ID, name, address and both supplier editors
            // together, so the requisition and the UI stay in step.
            if (selectedSupplier == null)
            {
                _chequeRequisition.Supplier = null;
                _chequeRequisition.SupplierID = null;
                _chequeRequisition.SupplierName = null;
                _chequeRequisition.SupplierAddress = null;
                supplierAddressMemoEdit.EditValue = null;
                supplierButtonEdit.EditValue = null;
            }
            else
            {
                supplierButtonEdit.EditValue = selectedSupplier;


                // The requisition gets a new FormattedSupplier built from the selection's Inner
                // object, while the button edit keeps the selected instance itself.
                _chequeRequisition.Supplier = new FormattedSupplier(selectedSupplier.Inner);
                _chequeRequisition.SupplierID = selectedSupplier.SupplierID;
                // Entity may be null, so the name and address are both read with ?.
                _chequeRequisition.SupplierName = selectedSupplier.Entity?.PreferredName;
                _chequeRequisition.SupplierAddress = selectedSupplier.Entity?.BillingAddress;
                supplierAddressMemoEdit.EditValue = selectedSupplier.Entity?.BillingAddress;
            }
        }

        private void saveBarButton_ItemClick(object sender, EventArgs e)
        {
            // Nothing is committed when any child control fails validation.
            if (!ValidateChildren()) return;

            // In requisition edit mode, only the attachment view's committed data goes to the
            // presenter. No status or bank account handling runs.
            if (_requisitionEditMode)
            {
                _presenter.CommitRequisition(_attachmentDetailsView.CommitAttachmentData());
            }
            else
            {
                long? bankAccountId = null;
                // The status editor is expected to hold a boxed short, so it is unboxed as short
                // before the enum cast.
                ChequeRequisitionStatus status = (ChequeRequisitionStatus)(short)statusLookUpEdit.EditValue;
                if (status == ChequeRequisitionStatus.CommitAndIssue)
                {
                    // The bank account is read only for CommitAndIssue. For every other status,
                    // bankAccountId stays null when it reaches CommitStatus.
                    bankAccountId = (long)accountLookUpEdit.EditValue;
                    // The division comes from the attached matter when there is one, and otherwise
                    // from TargetDivisionID.
                    var divisionId = _chequeRequisition.Matter?.DivisionID ?? _chequeRequisition.TargetDivisionID;

                    // Office expense, existing advance disbursement and settlement types go
                    // through AdvancedIssueCheque with the current journal, bank account and date,
                    // then return early. CommitStatus is never called for them.
                    if (IsOfficeExpenseType(_chequeRequisition.RequisitionType)
                        || IsExistingADType(_chequeRequisition.RequisitionType)
                        || _chequeRequisition.RequisitionType == (short)ChequeRequisitionType.SettlementDA)
                    {
                        _presenter.AdvancedIssueCheque(divisionId, _journalId, bankAccountId, transactionDateEdit.DateTime);
                        return;
                    }
                }

                // A non-blank warning is passed to AdjustFundsWarningIfTrustAccount with
                // ClearWarningIfAccountNotOverdrawn as the callback. The status commit below runs
                // afterwards in either case.
                if (!string.IsNullOrWhiteSpace(_chequeRequisition.Warning))
                {
                    AdjustFundsWarningIfTrustAccount(ClearWarningIfAccountNotOverdrawn);
                }

                _presenter.CommitStatus(status, (string)statusReasonMemoEdit.EditValue, bankAccountId, (DateTime?)transactionDateEdit.EditValue, _chequeRequisition.Payment.Inner);
            }
        }

        /// <summary>
        /// Drops the funds warning and saves the requisition and its payment as a CreateOrUpdate
        /// aggregate. It then recommits using the requisition's stored Status rather than the
        /// editor's value.
        /// </summary>
        private void ClearChequeRequisitionFundsWarning()
        {
            _chequeRequisition.Warning = null;

            var status = (ChequeRequisitionStatus) _chequeRequisition.Status;
            _presenter.AccountingService.SaveChequeRequisition(new ChequeRequisitionUpdateAggregate
            {
                Action = ChequeRequisitionAction.CreateOrUpdate,
                ChequeRequisition = _chequeRequisition.Inner,
                Payment = _chequeRequisition.Payment.Inner,
            });
            // The bank account is passed only when the status editor currently reads
            // CommitAndIssue; otherwise null goes through.
            _presenter.CommitStatus(status, (string)statusReasonMemoEdit.EditValue, (short)statusLookUpEdit.EditValue == (short)ChequeRequisitionStatus.CommitAndIssue ? (long)accountLookUpEdit.EditValue : null, (DateTime?)transactionDateEdit.EditValue, _chequeRequisition.Payment.Inner);
        }

        private void statusLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            ProcessStatusLookUpEdit();
        }

        private void ProcessStatusLookUpEdit()
        {
            // An empty status editor leaves panels and journals untouched.
            if (statusLookUpEdit.EditValue == null)
            {
                return;
            }
            var status = (ChequeRequisitionStatus)(short)statusLookUpEdit.EditValue;
            var isPurchaseRequisition = IsPurchaseRequisitionType(_chequeRequisition?.RequisitionType);
            // The journal account group shows only for CommitAndIssue on a non-purchase
            // requisition. The payment info view is marked as a payment requisition whenever that
            // group is hidden. Example: CommitAndIssue on a purchase requisition hides the group
            // and sets IsPaymentRequisition to true.
            journalAccountGroupControl.Visible = status == ChequeRequisitionStatus.CommitAndIssue && !isPurchaseRequisition;
            _paymentInfoView.IsPaymentRequisition = !journalAccountGroupControl.Visible;

            // Choosing CommitAndIssue loads journals and resets the transaction date to now,
            // replacing any date already entered.
            if (status == ChequeRequisitionStatus.CommitAndIssue)
            {
                _presenter.LoadJournals();
                transactionDateEdit.DateTime = DateTime.Now;
            }
        }

        private void cancelBarButton_ItemClick(object sender, EventArgs e)
        {
            _presenter.OnCloseView();
        }

        private void advancedTxButton_Click(object sender, EventArgs e)
        {
            // The as-cast yields null when no bank account is selected, instead of throwing like
            // the direct cast in the save handler.
            long? bankAccountId = accountLookUpEdit.EditValue as long?;
            var divisionId = _chequeRequisition.Matter?.DivisionID ?? _chequeRequisition.TargetDivisionID;
            _presenter.AdvancedIssueCheque(divisionId, _journalId, bankAccountId, transactionDateEdit.DateTime);
        }

        private void UpdateRequisitionView(object sender, EventArgs e)
        {
            // Runs only when a short type is selected and a requisition is loaded. The type is
            // written back to the requisition before the panels are recomputed.
            short? requisitionType = requisitionTypeLookUpEdit.EditValue as short?;
            if (!requisitionType.HasValue || _chequeRequisition == null) return;
            _chequeRequisition.RequisitionType = requisitionType.Value;

            // Tax code and tax amount are disabled for office or trust ledger types and for
            // journal entries.
            bool hideMatterPanel =
                IsOfficeOrTrustLedgerType(requisitionType) || requisitionType == (int) ChequeRequisitionType.JournalEntry;

            bool notOfficeExpenses = IsOfficeExpenseType(requisitionType);
            bool isPurchaseRequisition = IsPurchaseRequisitionType(requisitionType);
            bool isExistingAdvanceDisbursements = IsExistingADType(requisitionType);

            taxCodeLookUpEdit.Enabled = !hideMatterPanel;
            taxAmountTextEdit.Enabled = !hideMatterPanel;
            

            // notOfficeExpenses is true for office expense types. Those show the account panel and
            // hide both matter panels. The matter panel also hides for existing advance
            // disbursements, which show the disbursement panel and lock the payee fields instead.
            // Purchase requisitions swap the payee controls for the supplier and invoice controls.
            accountPanelControl.Visible = notOfficeExpenses;
            matterPanelControl.Visible = !notOfficeExpenses && !isExistingAdvanceDisbursements;
            matterBalancePanelControl.Visible = !notOfficeExpenses;
            disbursementPanelControl.Visible = isExistingAdvanceDisbursements;
            payeeButtonEdit.Visible = payeeAddressMemoEdit.Visible = groupControl1.Visible = !isPurchaseRequisition;
            supplierButtonEdit.Visible = supplierAddressMemoEdit.Visible = invoiceDetailsGroupControl.Visible = isPurchaseRequisition;
            payeeButtonEdit.Enabled = payeeAddressMemoEdit.Enabled = !isExistingAdvanceDisbursements;


            if (notOfficeExpenses)
            {
                // Office expense types hide the balance controls. Their approver list leaves out
                // Matter and ActingPerson, the two options RefreshSecurityEntity resolves from the
                // accounting matter.
                accountBalanceLabelControl.Visible = false;
                accountBalanceTextEdit.Visible = false;
                IList<ChequeRequisitionApproverInfo> approvers = EnumUtils.ToBindingList<ChequeRequisitionApprover, ChequeRequisitionApproverInfo>();
                approverComboBoxEdit.Properties.Items.Clear();
                approverComboBoxEdit.Properties.Items.AddRange(approvers.Where(al =>
                    (ChequeRequisitionApprover)al.InternalValue != ChequeRequisitionApprover.Matter &&
                    (ChequeRequisitionApprover)al.InternalValue != ChequeRequisitionApprover.ActingPerson).ToArray());

                // The default is taken from the full approver list, not the filtered items. It is
                // the entry with enum value 2 when NotifySID has a value, and value 3 otherwise,
                // including when no requisition is loaded. FirstOrDefault gives null if no entry
                // matches.
                approverComboBoxEdit.EditValue = approvers.FirstOrDefault(ei =>
                {
                    ChequeRequisitionApprover chequeRequisitionApprover = (ChequeRequisitionApprover)ei.InternalValue;
                    UIChequeRequisition chequeRequisition = _chequeRequisition;
                    bool? hasNotifySid = ((chequeRequisition != null) ? new bool?(chequeRequisition.NotifySID.HasValue) : null);

                    return (int)chequeRequisitionApprover == ((hasNotifySid.GetValueOrDefault()) ? 2 : 3);
                });
            }
            else
            {
                // Other types show the matter summary and get the full approver list.
                ShowMatterSummary(_chequeRequisition.Matter);
                SetApproverToCustom();
            }

            // Runs for every type so the stage and category editors always match the current
            // requisition type.
            ToggleStageAndCategoryEdits();
        }

        private void ToggleStageAndCategoryEdits()
        {
            // Only purchase requisitions and settlement types keep stage and category editable.
            // For every other type, both values are cleared before the editors become read-only.
            bool isEditable = _chequeRequisition.RequisitionType == (int) ChequeRequisitionType.PurchaseRequisition ||
                              _chequeRequisition.RequisitionType == (int) ChequeRequisitionType.SettlementDA;
            if (!isEditable)
            {
                stageTreeLookUpEdit.EditValue = null;
                categoryLookUpEdit.EditValue = null;
            }

            stageTreeLookUpEdit.ReadOnly = !isEditable;
            categoryLookUpEdit.ReadOnly = !isEditable;
        }

        /// <summary>
        /// Lists every approver option and applies the same default rule as the office-expense
        /// branch: value 2 when NotifySID is set, otherwise 3.
        /// </summary>
        private void SetApproverToCustom()
        {
            IList<ChequeRequisitionApproverInfo> approvers = EnumUtils.ToBindingList<ChequeRequisitionApprover, ChequeRequisitionApproverInfo>();
            approverComboBoxEdit.Properties.Items.Clear();
            approverComboBoxEdit.Properties.Items.AddRange(approvers.ToArray());
            approverComboBoxEdit.EditValue = approvers.FirstOrDefault(ei =>
            {
                ChequeRequisitionApprover chequeRequisitionApprover = (ChequeRequisitionApprover)ei.InternalValue;
                UIChequeRequisition chequeRequisition = _chequeRequisition;
                bool? hasNotifySid = ((chequeRequisition != null) ? new bool?(chequeRequisition.NotifySID.HasValue) : null);
                return (int)chequeRequisitionApprover == ((hasNotifySid.GetValueOrDefault()) ? 2 : 3);
            });
        }

        private void approverComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            RefreshSecurityEntity();
        }

        /// <summary>
        /// Maps the chosen approver to NotifySID. Matter and ActingPerson take the security GUID of
        /// that person's user on the accounting matter, and clear NotifySID when any link in that
        /// chain is null. LoadSecurityEntity runs only when NotifySID is cleared or actually
        /// changes, so reselecting the same person does not reload the entity.
        /// </summary>
        private void RefreshSecurityEntity()
        {
            if (_chequeRequisition == null) return;
            // The combo's value is read as a ChequeRequisitionApproverInfo whose InternalValue
            // maps onto the approver enum.
            ChequeRequisitionApprover chequeRequisitionApprover = (ChequeRequisitionApprover)((ChequeRequisitionApproverInfo)approverComboBoxEdit.EditValue).InternalValue;
            if (chequeRequisitionApprover == ChequeRequisitionApprover.Matter)
            {
                if (_chequeRequisition.AccountingMatter == null ||
                    _chequeRequisition.AccountingMatter.Matter?.ResponsiblePerson?.Entity?.User?.SecurityGuid == null)
                {
                    _chequeRequisition.NotifySID = null;
                    LoadSecurityEntity();
                    return;
                }
                Entity responsiblePersonEntity = _chequeRequisition.AccountingMatter.Matter.ResponsiblePerson.Entity;

                if (_chequeRequisition.NotifySID != responsiblePersonEntity.User.SecurityGuid)
                {
                    _chequeRequisition.NotifySID = responsiblePersonEntity.User.SecurityGuid;
                    LoadSecurityEntity();
                }
                return;
            }
            if (chequeRequisitionApprover == ChequeRequisitionApprover.ActingPerson)
            {
                if (_chequeRequisition.AccountingMatter == null ||
                    _chequeRequisition.AccountingMatter.Matter?.ActingPerson?.Entity?.User?.SecurityGuid == null)
                {
                    _chequeRequisition.NotifySID = null;
                    LoadSecurityEntity();
                    return;
                }

                Entity actingPersonEntity = _chequeRequisition.AccountingMatter.Matter.ActingPerson.Entity;
                if (_chequeRequisition.NotifySID != actingPersonEntity.User.SecurityGuid)
                {
                    _chequeRequisition.NotifySID = actingPersonEntity.User.SecurityGuid;
                    LoadSecurityEntity();
                }
                return;
            }
            // Custom clears both NotifySID and NotifyEntity without calling LoadSecurityEntity.
            // Any other approver value changes nothing here.
            if (chequeRequisitionApprover == ChequeRequisitionApprover.Custom)
            {
                _chequeRequisition.NotifySID = null;
                _chequeRequisition.NotifyEntity = null;
            }
        }

        /// <summary>
        /// With no NotifySID, the notify entity is cleared. Otherwise LoadSecurityEntityByID
        /// resolves it from the GUID.
        /// </summary>
        private void LoadSecurityEntity()
        {
            if (_chequeRequisition?.NotifySID == null)
            {
                _chequeRequisition.NotifyEntity = null;
                return;
            }
            LoadSecurityEntityByID(_chequeRequisition.NotifySID.Value);
        }
    }
}
