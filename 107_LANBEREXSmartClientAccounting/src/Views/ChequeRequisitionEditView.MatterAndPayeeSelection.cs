/*
 * Wires the cheque requisition edit form to its lookups and to what the user picks as matter,
 * disbursement or payee. Lookup data comes in through the IChequeRequisitionEditView callbacks and
 * is bound to the form's editors. Picking a matter or disbursement writes into the shared
 * _chequeRequisition, reloads the billing stages and the approver, and shows the matter's balances
 * and attachments. Picking an entity fills the requisition's Payment from supplier or entity bank
 * details and pushes it to _paymentInfoView. RequisitionEditMode switches the whole form between
 * editable and read-only.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.SmartParts;
using Spring.Util;
using SelbeRa.Accounting.Resources;
using Humanizer;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class ChequeRequisitionEditView : BaseView, IChequeRequisitionEditView
    {
        #region Event Handlers

        /// <summary>
        /// Selects the child stage whose ID matches the requisition's BillingStageID; when that ID
        /// is null or no child matches, the stage editor keeps its current value.
        /// </summary>
        private void PopulateBillingStageLookup(UIMatterBillingStage activeStages)
        {
            var billingStageID = _chequeRequisition.BillingStageID ?? null;

            if (billingStageID != null)
            {
                var selectedBillingStage = activeStages.ChildStages.FirstOrDefault(s => s.MatterBillingStageID == billingStageID);

                if (selectedBillingStage != null)
                    stageTreeLookUpEdit.EditValue = selectedBillingStage;
            }
        }

        void IChequeRequisitionEditView.OnUpdateLookUp(IList<ChequeRequisitionStatusInfo> requisitionStatuses)
        {
            requisitionStatusBindingSource.DataSource = requisitionStatuses;

            // An empty status list leaves the status editor's value as it was; otherwise the first
            // status listed becomes the initial choice.
            if (requisitionStatuses.Count > 0)
            {
                statusLookUpEdit.EditValue = requisitionStatuses[0].Value;
            }
        }

        void IChequeRequisitionEditView.OnUpdateLookUp(Journal journal)
        {
            journalTextEdit.EditValue = journal.JournalName;

            // Only cash accounts that are not control accounts from this journal are offered.
            accountBindingSource.DataSource = (from ja in journal.JournalAccounts
                                               where ja.AccountType == (short)AccountType.Cash && !ja.IsControl
                                               select ja.Account).ToArray();

            // Sorting by IsDefault descending puts default accounts first, so the first default
            // account is chosen, or else the first listed account. With no accounts,
            // FirstOrDefault yields the default value of the ID type.
            accountLookUpEdit.EditValue = (from ac in accountBindingSource.Cast<Account>().OrderByDescending(ac => ac.IsDefault)
                                           select ac.AccountID).FirstOrDefault();
            // Kept in _journalId so later steps know which journal the accounts came from.
            _journalId = journal.JournalID;
        }

        void IChequeRequisitionEditView.OnUpdateLookUps(IList<Division> divisions, IList<ChequeRequisitionTypeInfo> types,
            IList<TaxCodeDefinition> taxCodes, IList<FormattedDisbursementCategory> categories)
        {
            divisionsBindingSource.DataSource = divisions;
            requisitionTypeBindingSource.DataSource = types.OrderBy(ty => ty.DisplayName);
            taxCodeBindingSource.DataSource = taxCodes;
            // The one-element array holds a null, so the list starts with an empty entry ahead of
            // the categories; three categories give four items, the first being null.
            disbursementCategoryBindingSource.DataSource = new FormattedDisbursementCategory[1].Concat(categories).ToList();
        }

        /// <summary>
        /// These type tests return false for a null type, because a null short? never equals a
        /// constant. PurchaseInvoice counts as both an office expense type and a purchase type.
        /// </summary>
        private bool IsOfficeExpenseType(short? requisitionType)
        {
            return requisitionType == (short)ChequeRequisitionType.OfficeExpense ||
                   requisitionType == (short)ChequeRequisitionType.PurchaseInvoice;
        }

        private bool IsOfficeOrTrustLedgerType(short? requisitionType)
        {
            return requisitionType == (short)ChequeRequisitionType.OfficeLedger ||
                   requisitionType == (short)ChequeRequisitionType.TrustLedger;
        }

        private bool IsPurchaseRequisitionType(short? requisitionType)
        {
            return requisitionType == (short)ChequeRequisitionType.PurchaseCashPayment ||
                   requisitionType == (short)ChequeRequisitionType.PurchaseInvoice;
        }

        private bool IsExistingADType(short? requisitionType)
        {
            return requisitionType == (short)ChequeRequisitionType.ADPayment ||
                   requisitionType == (short)ChequeRequisitionType.ADInvoice;
        }

        private bool RequisitionEditMode
        {
            get
            {
                return _requisitionEditMode;
            }
            // Only the BaseEdit controls placed directly in requisitionInfoGroupControl are
            // toggled, since Controls.OfType does not reach nested children. In edit mode the
            // send-for-approval group is shown and the status and journal account groups are
            // hidden; outside edit mode this is reversed.
            set
            {
                foreach (var edit in requisitionInfoGroupControl.Controls.OfType<DevExpress.XtraEditors.BaseEdit>())
                {
                    edit.Properties.ReadOnly = !value;
                }

                statusGroupControl.Visible = !value;
                sendForApprovalGroupControl.Visible = value;
                journalAccountGroupControl.Visible = !value;

                _paymentInfoView.IsPaymentRequisition = value;
                // Attachments become read-only whenever the form leaves edit mode.
                _attachmentDetailsView.SetReadOnly(!value);

                _requisitionEditMode = value;
            }
        }

        private void matterSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            var selected = (FormattedMatter)e.SelectedItem;

            if (selected != null)
            {
                // The permission check only applies while no status has been chosen (null or
                // zero). A refused matter is still accepted when the requisition is already
                // Authorised, Created or Rejected.
                if ((statusLookUpEdit.EditValue == null || ((short?)(statusLookUpEdit.EditValue) ?? 0) == 0) &&
                    _presenter.AccountingService.IsMatterPaymentRequestPermitted(selected.MatterID) == false)
                {
                    // The switch reads the saved status on _chequeRequisition rather than the
                    // status editor. Only Approved, Pending and Rejected requisitions keep a
                    // refused matter.
                    switch (_chequeRequisition.Status)
                    {
                        case (short)ChequeRequisitionStatus.Approved:
                        case (short)ChequeRequisitionStatus.Pending:
                        case (short)ChequeRequisitionStatus.Rejected:
                            SetSelectedMatter(selected.MatterID, selected.Inner);
                            break;
                        default:
                            MessageBox.Show("A restriction is in place preventing the creation of new requisitions for " + selected.MatterNumber + ". \nClient Status should be different.", "Requisition Restriction", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            // Clearing both the local selection and the matter editor means the
                            // ShowMatterSummary call below hides the balances.
                            selected = null;
                            matterButtonEdit.EditValue = null;
                            break;
                    }
                }
                else
                {
                    SetSelectedMatter(selected.MatterID, selected.Inner);
                }
            }

            // Runs for a null selection too, which hides the summary panel and resets the
            // attachment context.
            ShowMatterSummary(selected);
        }

        private void disbursementSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            var selected = (FormattedDisbursement)e.SelectedItem;
          
            if (selected != null)
            {
                SetSelectedDisbursement(selected);
                
            }

            // The summary follows the disbursement's own matter, and it is hidden when nothing was
            // picked.
            ShowMatterSummary(selected != null ? selected.Matter : null);
        }

        private void SetSelectedDisbursement(FormattedDisbursement selected)
        {         
        
            // The disbursement must carry both MatterID and Matter, since both are dereferenced
            // here without a check.
            SetSelectedMatter(selected.MatterID.Value, selected.Matter.Inner);

            // Supplier, tax, amount and description are copied only for AD payment or AD invoice
            // requisitions, or for a new requisition whose ID is still 0. For other saved
            // requisitions only the matter changes.
            if (IsExistingADType(_chequeRequisition.RequisitionType) || _chequeRequisition.ChequeRequisitionID == 0)
            {
                if (selected.Supplier != null)
                {
                    SetSelectedEntity(selected.Supplier.Entity);
                }
                else if (selected.SupplierID.HasValue)
                {
                    // The fetched supplier is stored on the disbursement, so selecting the same
                    // item again skips the lookup.
                    var supplier = _presenter.GetSupplierByID(selected.SupplierID.Value);

                    if (supplier != null)
                    {
                        selected.Supplier = supplier;
                        SetSelectedEntity(selected.Supplier.Entity);
                    }
                }

                // Payment details are filled only once a supplier is known, either carried by the
                // disbursement or found by its SupplierID.
                if (selected.Supplier != null)
                {
                    SetPaymentDetails(selected.Supplier.Entity);
                }

                _chequeRequisition.TargetDisbursement = selected.Inner;
                _chequeRequisition.Tax = selected.Tax ?? decimal.Zero;
                _chequeRequisition.TaxCode = selected.TaxCode;
                _chequeRequisition.Amount = selected.Amount;
                // A null Tax counts as zero. With Amount 100 and Tax 10, EditAmount is 110 when
                // the requisition is tax-inclusive and 100 when it is not.
                _chequeRequisition.EditAmount = selected.Amount + (_chequeRequisition.IsTaxInclusive ? selected.Tax ?? decimal.Zero : decimal.Zero);
                _chequeRequisition.Description = selected.Description;
            }
        }

        private void SetSelectedMatter(long matterID, Matter matter)
        {
            // The accounting record is fetched by ID and then given the Matter object passed in,
            // before it replaces the requisition's matter.
            var accountingMatter = _presenter.GetAccountingMatter(matterID);

            accountingMatter.Matter = matter;
            _chequeRequisition.AccountingMatter = accountingMatter;

            
            // The approver editor must already hold a ChequeRequisitionApproverInfo, because its
            // value is cast without a null check.
            var approver = (ChequeRequisitionApprover)((ChequeRequisitionApproverInfo)approverComboBoxEdit.EditValue).InternalValue;
            // When no one is set to notify and Senior Matter Partner is chosen, the approver
            // switches to Matter Supervisor. If that option is missing from the list,
            // FirstOrDefault leaves the editor null.
            if (_chequeRequisition.NotifySID == null && approver == ChequeRequisitionApprover.SeniorMatterPartner)
            {
                approverComboBoxEdit.EditValue = approverComboBoxEdit.Properties.Items.Cast<ChequeRequisitionApproverInfo>()
                    .FirstOrDefault(ei => (ChequeRequisitionApprover)ei.InternalValue == ChequeRequisitionApprover.MatterSupervisor);
            }

            // Stages are reloaded for the new matter before the security entity is refreshed.
            LoadMatterStages();
            RefreshSecurityEntity();
        }

        private void ShowMatterSummary(FormattedMatter selected)
        {
            // With no matter, the balance controls are hidden, the cached summary is dropped and
            // attachments go to a None context with ID -1.
            if (selected == null)
            {
                matterBalancePanelControl.Visible = false;
                accountBalanceLabelControl.Visible = false;
                accountBalanceTextEdit.Visible = false;
                _matterSummary = null;
                _attachmentDetailsView.SetContext(new AttachmentViewContext(AttachmentContextType.None, -1));
                return;
            }

            _presenter.GetMatterAccountSummary(selected, summary =>
                                                             {
                                                                 // Trust ledger and AD payment requisitions show the
                                                                 // cleared trust balance, store the summary and
                                                                 // refresh the account balance. Every other type
                                                                 // shows the cleared office balance in both labels
                                                                 // and does not update _matterSummary.
                                                                 if (_chequeRequisition.RequisitionType == (int)ChequeRequisitionType.TrustLedger ||
                                                                     _chequeRequisition.RequisitionType == (int)ChequeRequisitionType.ADPayment)
                                                                 {
                                                                     balanceLabel.Text = UIResources.TrustBalance;
                                                                     ledgerBalanceLabel.Text = string.Format(FormatResources.CurrencyCreditPositive, summary.ClearedTrustBalance);
                                                                     _matterSummary = summary;
                                                                     SetAccountBalance();
                                                                 }
                                                                 else
                                                                 {
                                                                     balanceLabel.Text = UIResources.OfficeBalance;
                                                                     accountBalanceLabelControl.Text = UIResources.OfficeBalance;

                                                                     ledgerBalanceLabel.Text = string.Format(FormatResources.CurrencyCreditPositive, summary.ClearedOfficeBalance);
                                                                     accountBalanceTextEdit.Text = string.Format(FormatResources.CurrencyCreditPositive, summary.ClearedOfficeBalance);
                                                                 }
                                                             });

            matterBalancePanelControl.Visible = true;
            matterBalancePanelControl.Visible = true;
            accountBalanceLabelControl.Visible = true;
            accountBalanceTextEdit.Visible = true;
            // Attachments are tied to the selected matter's ID.
            _attachmentDetailsView.SetContext(new AttachmentViewContext(AttachmentContextType.Matter, selected.MatterID));
        }

        /// <summary>
        /// Turns the chosen entity into the text shown in the editor, its full name. As a side
        /// effect it fills the payment details, which a null selection leaves untouched.
        /// </summary>
        private void entitySelector_ConvertSelectedItem(object sender, ConvertItemEventArgs e)
        {
            var selected = (FormattedEntity)e.Value;

            if (selected == null)
            {
                e.Value = null;
                return;
            }

            e.Value = selected.FullName;

            SetPaymentDetails(selected);
        }

        private void SetPaymentDetails(FormattedEntity selected)
        {
            FormattedSupplier supplier;

            // A supplier found for the entity takes the supplier path; any other entity uses its
            // own bank fields.
            if (_presenter.TryGetSupplierByEntityID(selected.EntityID, out supplier))//This is a supplier.
            {
                PopulateSupplierPaymentDetails(supplier);
            }
            else
            {
                PopulateEntityPaymentDetails(selected);
            }
        }

        private void PopulateSupplierPaymentDetails(FormattedSupplier supplier)
        {
            var payment = _chequeRequisition.Payment;

            // A supplier with payment details gets its bank fields copied, and all EFT, IFT and
            // foreign fields are blanked. Without details, the payment is reset with method 0.
            if (SupplierHasPaymentDetails(supplier))
            {
                // A null preferred method still gives a new PaymentMethod object, just without an
                // ID set.
                payment.PaymentMethod = supplier.PreferredPaymentMethod == null ? new PaymentMethod() : new PaymentMethod() { PaymentMethodID = supplier.PreferredPaymentMethod.Value };
                payment.BSBCode = supplier.BSBCode;
                payment.AccountNumber = supplier.AccountNumber;
                payment.AccountName = supplier.AccountName;
                payment.Institution = supplier.FinancialInstitution;
                payment.EFTReference = string.Empty;
                payment.EFTBankReference = string.Empty;
                payment.EFTNumber = string.Empty;
                payment.ForeignBank = string.Empty;
                payment.ForeignCurrency = string.Empty;
                payment.ForeignCountry = string.Empty;
                payment.SWIFTCode = string.Empty;
                payment.IFTReference = string.Empty;
            }
            else
            {
                ResetPaymentDetails(payment, 0);
            }
            // The payment view is reloaded in both branches, so it always shows what was written
            // to _chequeRequisition.Payment.
            _paymentInfoView.LoadPayment(payment);

            // The supplier's default tax code is applied only to office invoice and office expense
            // requisitions.
            if (supplier.DefaultTaxCode.HasValue)
            {
                if (_chequeRequisition.RequisitionType == (int) ChequeRequisitionType.OfficeInvoice ||
                    _chequeRequisition.RequisitionType == (int)ChequeRequisitionType.OfficeExpense)
                    taxCodeLookUpEdit.EditValue = supplier.DefaultTaxCode;
            }
        }

        private void PopulateEntityPaymentDetails(FormattedEntity selected)
        {
            //Copying data from entity to Payment Details when ever payment details are available.
            if (selected.BSBCode != null || selected.AccountNumber != null || selected.AccountName != null || selected.FinancialInstitution != null)
            {
                var payment = _chequeRequisition.Payment;

                // Without a preferred method, the payment keeps whatever method it already had.
                if (selected.PreferredPaymentMethod.HasValue)
                {
                    payment.PaymentMethod = new PaymentMethod() { PaymentMethodID = selected.PreferredPaymentMethod.Value };
                }

                payment.BSBCode = selected.BSBCode ?? string.Empty;
                payment.AccountNumber = selected.AccountNumber ?? string.Empty;
                payment.AccountName = selected.AccountName ?? string.Empty;
                payment.Institution = selected.FinancialInstitution ?? string.Empty;
                payment.EFTReference = string.Empty;
                payment.EFTBankReference = string.Empty;
                payment.EFTNumber = string.Empty;
                payment.ForeignBank = string.Empty;
                payment.ForeignCurrency = string.Empty;
                payment.ForeignCountry = string.Empty;
                payment.SWIFTCode = string.Empty;
                payment.IFTReference = string.Empty;

                _paymentInfoView.LoadPayment(payment);
            }
            else
            {
                // When IsEFTEmptyPayment or IsIFTEmptyPayment is true, the view gets a fresh
                // payment carrying only the entity's preferred method, or 0 when it has none.
                // _chequeRequisition.Payment is left unchanged.
                if (IsEFTEmptyPayment() || IsIFTEmptyPayment())
                {
                    var paymentMethod = selected.PreferredPaymentMethod.GetValueOrDefault();
                    _paymentInfoView.LoadPayment(new FormattedPayment { PaymentMethodID = paymentMethod });
                    return;
                }

                // Otherwise the requisition's payment is reset using the entity's preferred
                // method, which may be null, and then reloaded into the view.
                var payment = _chequeRequisition.Payment;
                ResetPaymentDetails(payment, selected.PreferredPaymentMethod);
                _paymentInfoView.LoadPayment(payment);
            }

        }
        #endregion Event Handlers
    }
}
