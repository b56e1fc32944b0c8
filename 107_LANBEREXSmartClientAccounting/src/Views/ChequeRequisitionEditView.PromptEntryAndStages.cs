/*
 * Builds and maintains a cheque requisition form for a payment prompt. LoadEntry fills the editors
 * from a PaymentRequestPromptTarget, hides the status, invoice and commit/cancel parts, and loads
 * attachments through SelectAttachmentFromWorkFlow. Approver changes from the owner picker or
 * OnUpdateSecurityEntity store the chosen user on _chequeRequisition and can resolve it through
 * LoadSecurityEntityByID. Stage and disbursement editors write their choice back to
 * _chequeRequisition, but only for Direction To Pay and Cheque requisitions. The last used
 * requisition type is kept in the per-user accounting config, which GetAccountingUserConfig reads
 * and SaveUpdatedRequisitionView writes under the same key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using LANBEREX.Accounting;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Configurations;
using LANBEREX.SmartClient.Accounting.Constants;
using LANBEREX.SmartClient.Accounting.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.Data;
using SelbeRa.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using Common.Logging;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraLayout;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraSplashScreen;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using IxmeVex.Infrastructure.Client.Interface.Services;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The Cheque, Funds Transfer or Direction To Pay Requisition edit view.
    /// </summary>
    public partial class ChequeRequisitionEditView : BaseView, IChequeRequisitionEditView
    {
        /// <summary>
        /// Gets or sets the profile service.
        /// </summary>
        /// <value>The profile service.</value>
        [ServiceDependency]
        public IProfileService ProfileService { get; set; }

        /// <summary>
        /// Gets or sets the entity translator service.
        /// </summary>
        /// <value>The entity translator service.</value>
        [ServiceDependency]
        public IEntityTranslatorService TranslatorService { get; set; }

        /// <summary>
        /// Loads the cheque requisition entry.
        /// </summary>
        /// <param name="target">The target.</param>
        public void LoadEntry(PaymentRequestPromptTarget target)
        {
            // Attachments are loaded first, from the storage ids the workflow passed in.
            SelectAttachmentFromWorkFlow(target.CollectionStorageIds, target.CollectionFilenames);

            // Payment method and cheque type defaults go to the embedded payment info view, not to
            // editors on this form.
            _paymentInfoView.SetDefaultPaymentType(target.PaymentMethod);
            _paymentInfoView.SetDefaultChequeType(target.PaymentChequeType);

            panelControl1.Size = new System.Drawing.Size(1000, 1000);

            statusGroupControl.Visible = false;

            supplierAddressMemoEdit.Text = target.Address;
            supplierAddressMemoEdit.ReadOnly = false;
            supplierAddressMemoEdit.Enabled = true;
            // Both Text and EditValue are set so the memo shows the value and also reports it as
            // its bound value.
            beingForMemoEdit.Text = target.BeingFor;
            beingForMemoEdit.EditValue = target.BeingFor;

            // Built from the approver enum, so the match on the next lines compares enum internal
            // values, not display text.
            var approverList = EnumUtils.ToBindingList<ChequeRequisitionApprover, ChequeRequisitionApproverInfo>();
            
            taxAmountTextEdit.Name = "taxAmountTextEdit";
            taxAmountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            taxAmountTextEdit.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            taxAmountTextEdit.Properties.EditFormat.FormatString = "n2";
            taxAmountTextEdit.Properties.EditFormat.FormatType = FormatType.Numeric;
            taxAmountTextEdit.Properties.Mask.EditMask = "n";
            taxAmountTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            // The tax editor shows a currency value and is edited as a plain number.
            taxAmountTextEdit.EditValue = target.Tax;
            taxInclusiveCheckEdit.Checked = target.TaxInclusive;
            taxCodeLookUpEdit.EditValue = target.TaxCode;
            requiredOnDateEdit.EditValue = target.RequiredOn;

            amountTextEdit.Name = "amountTextEdit";
            amountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            amountTextEdit.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            amountTextEdit.Properties.EditFormat.FormatString = "n2";
            amountTextEdit.Properties.EditFormat.FormatType = FormatType.Numeric;
            amountTextEdit.Properties.Mask.EditMask = "n2";
            amountTextEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            amountTextEdit.EditValue = target.Amount;
            // The lookup is keyed on the enum's internal value, so the wrapper's InternalValue is
            // passed, not the wrapper itself.
            requisitionTypeLookUpEdit.EditValue = target.RequisitionType.InternalValue;
            invoiceDetailsGroupControl.Visible = false;
            // Besides being hidden, the invoice group is taken out of the panel, so nothing else
            // lays it out again.
            panelControl1.Controls.Remove(invoiceDetailsGroupControl);
            
            // If no approver info matches target.ApproverType, FirstOrDefault gives null and the
            // combo is left empty.
            approverComboBoxEdit.EditValue = approverList.FirstOrDefault(ei => Equals(ei.InternalValue, target.ApproverType));
            
            // For a custom approver the enum alone names no one, so the label shows the user name
            // carried by the target.
            if (target.ApproverType == ChequeRequisitionApprover.Custom)
                labelControl24.Text = target.ApproverUserName;

            // In this entry mode the form has no commit or cancel buttons of its own.
            commitButton.Visible = false;
            cancelButton.Visible = false;
        }
        private void LoadSecurityEntityByID(Guid? securityGuid)
        {
            // ShowDeleted is set so that an approver whose security entity has been deleted still
            // resolves.
            var criteria = new SecurityEntityCriteria
            {
                SecurityGuid = securityGuid,
                ShowDeleted = true
            };

            // The service result is translated to ISecurityEntity and wrapped in a
            // UISecurityEntity before it replaces NotifyEntity.
            _chequeRequisition.NotifyEntity = new UISecurityEntity(TranslatorService.Translate<ISecurityEntity>(ProfileService.GetSecurityEntityByCriteria(criteria)));
        }

        /// <summary>
        /// Handles the Click event of the changeOwnerButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void changeOwnerButton_Click(object sender, EventArgs e)
        {
            // ACL select mode with single select, so at most one entity comes back.
            var selectSecurityEntityTarget = new SelectSecurityEntityTarget
            {
                ACLSelectMode = true,
                MultipleSelect = false
            };

            // The selection is read right after Execute returns, from the same target object that
            // was passed in.
            _presenter.ActionCatalog.Execute("O:Infrastructure.SelectSecurityEntity", WorkItem, this, selectSecurityEntityTarget);

            // SelectedEntities may be null when nothing is picked, and the null-conditional then
            // yields null.
            var selectedEntity = selectSecurityEntityTarget.SelectedEntities?.SingleOrDefault();
            if (selectedEntity != null)
            {
                // defaults to the "specified user" approver value 
                approverComboBoxEdit.EditValue =
                    approverComboBoxEdit.Properties.Items.Cast<ChequeRequisitionApproverInfo>().FirstOrDefault(
                        ei => (ChequeRequisitionApprover)ei.InternalValue == ChequeRequisitionApprover.Custom);
                // NotifySID and NotifyEntity are set together, so the stored id and the entity
                // match.
                _chequeRequisition.NotifySID = selectedEntity?.SecurityGuid;
                _chequeRequisition.NotifyEntity = selectedEntity;
            }
        }

        private void SelectAttachmentFromWorkFlow(List<string> storageIdsList, List<string> fileNames)
        {
            var selectDocTarget = new SelectDocumentTarget();

            // Every attachment reference is built on this fixed storage prefix.
            selectDocTarget.StorageID = new Uri("jalravel:///ChequeRequisition/").ToString();
            // The ids are joined with ';' after the prefix; for ids "a" and "b" the string is the
            // prefix followed by "a;b", and an empty list gives the prefix alone.
            _attachmentDetailsView.LoadAttachments(selectDocTarget.StorageID + String.Join(";", storageIdsList));
        }

        /// <summary>
        /// Updates the selected Approver
        /// </summary>
        /// <param name="approver">The approver value</param>
        /// <param name="approverSID">The approver SID</param>
        public void OnUpdateSecurityEntity(short? approver, Guid? approverSID)
        {
            // Nothing changes when no approver is given or the full approver list has not been
            // loaded yet.
            if (approver == null || _fullApproverList == null)
                return;

            // Matched on the info's Value against the short approver code.
            approverComboBoxEdit.EditValue =
                _fullApproverList.FirstOrDefault(ei => ei.Value == approver.Value);

            // Only a custom approver needs its user looked up; the other approver kinds are fully
            // named by the enum.
            if (approverSID != null && (ChequeRequisitionApprover)((ChequeRequisitionApproverInfo)approverComboBoxEdit.EditValue).InternalValue == ChequeRequisitionApprover.Custom)
            {
                // get the user name by approver SID
                LoadSecurityEntityByID(approverSID);
            }
        }

        /// <summary>
        /// Saves the last used cheque requisition type.
        /// </summary>
        public void SaveUpdatedRequisitionView()
        {
            // May return null when no configuration service is injected, and then nothing is
            // saved.
            var accountingUserConfig = GetAccountingUserConfig();
            // The pattern match only passes when the lookup holds a boxed short, so an empty
            // lookup saves nothing.
            if (requisitionTypeLookUpEdit.EditValue is short requisitionTypeValue && accountingUserConfig != null)
            {
                accountingUserConfig.RequisitionType = requisitionTypeValue;

                // Written to the same user-scope key and "Global" section that
                // GetAccountingUserConfig reads, for the current user id.
                ConfigurationService.SaveConfig(ConfigScopeType.User, "config://SelbeRa/Accounting/UserConfig", "Global",
                    LANBEREX.Infrastructure.Library.Configuration.ConfigurationUtils.Pack(accountingUserConfig), BDIdentity.GetCurrent().UserID);
            }
        }

        /// <summary>
        /// Returns null without a configuration service, a new default config when nothing is
        /// stored yet, and otherwise the unpacked stored config.
        /// </summary>
        private AccountingUserConfig GetAccountingUserConfig()
        {
            AccountingUserConfig userConfig = null;
            if (ConfigurationService != null)
            {
                ConfigurationSetting settingUser =
                    ConfigurationService.GetConfig(ConfigScopeType.User,
                        "config://SelbeRa/Accounting/UserConfig",
                        "Global",
                        BDIdentity.GetCurrent().UserID);

                if (settingUser != null && settingUser.ConfigData != null)
                    userConfig =
                        LANBEREX.Infrastructure.Library.Configuration.ConfigurationUtils.Unpack<AccountingUserConfig>(
                            settingUser.ConfigData);
                else
                    userConfig = new AccountingUserConfig();
            }
            return userConfig;
        }

        private void accountLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            SetAccountBalance();
        }

        private void SetAccountBalance()
        {
            // An empty account lookup leaves the balance label and text as they were.
            if (accountLookUpEdit?.EditValue == null)
            {
                return;
            }

            // The edit value is unboxed as a long, so the lookup must hold account ids of that
            // type.
            var selectedAccount = (long)accountLookUpEdit.EditValue;

            // A zero account id or a missing matter summary shows no balance.
            if (_matterSummary != null && selectedAccount != default)
            {
                // In per-account mode the balance shown is the selected trust account's cleared
                // total; otherwise it is the matter's whole cleared trust balance.
                if (_presenter.AccountingConfig.EnablePerAccountOverdrawCheckInMatterLedger && _matterSummary.ClearedTrustAccountAmounts != null)
                {
                    accountBalanceLabelControl.Text = "Account Balance";
                    // An account that is not in the dictionary shows zero; for account 42 with no
                    // entry the text is the formatted 0.
                    var balanceValue = _matterSummary.ClearedTrustAccountAmounts.ContainsKey(selectedAccount) ? _matterSummary.ClearedTrustAccountAmounts[selectedAccount].Total : decimal.Zero;
                    accountBalanceTextEdit.Text = string.Format(FormatResources.CurrencyCreditPositive, balanceValue);
                }
                else
                {
                    accountBalanceLabelControl.Text = UIResources.TrustBalance;
                    accountBalanceTextEdit.Text = string.Format(FormatResources.CurrencyCreditPositive, _matterSummary.ClearedTrustBalance);
                }
            }
        }

        private void LoadMatterStages()
        {
            // The current BillingStageID is passed along with the matter id, and the same list
            // then feeds both the data source and PopulateBillingStageLookup.
            var matterStageList = _presenter.FindBillingStages(_chequeRequisition.AccountingMatter.Matter.MatterID, _chequeRequisition.BillingStageID);
            stageTreeLookUpEdit.Properties.DataSource = matterStageList;
            PopulateBillingStageLookup(matterStageList);
        }

        private void stageTreeLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Stage selection is only recorded for Direction To Pay and Cheque requisitions.
            if(_chequeRequisition.RequisitionType != (short)ChequeRequisitionType.DirectionToPay && _chequeRequisition.RequisitionType != (short)ChequeRequisitionType.Cheque)
                return;

            //get the selected Billing Stage
            var billingStage = stageTreeLookUpEdit.EditValue as UIMatterBillingStage;
            // A null value, or one that is not a UIMatterBillingStage, keeps the stage already
            // stored; clearing is done by the double-click handler.
            if (billingStage == null)
                return;

            //add the billing stage info
            _chequeRequisition.BillingStageID = billingStage.MatterBillingStageID;
            // The stage name is copied as well, so the requisition holds both the id and the
            // display name.
            _chequeRequisition.BillingStageName = billingStage.Inner.StageName;
        }

        private void StageTreeLookUpEdit_DoubleClick(object sender, EventArgs e)
        {
            // && binds tighter than ||, so clearing is blocked when there is no requisition, or
            // for a Direction To Pay or Cheque requisition whose billing plan is mandatory.
            if (_chequeRequisition == null ||
                (_chequeRequisition.RequisitionType == (short)ChequeRequisitionType.DirectionToPay ||
                 _chequeRequisition.RequisitionType == (short)ChequeRequisitionType.Cheque) && _presenter.BillingPlanIsMandatory(_chequeRequisition))
                return;

            // The id is cleared first; setting the editor to null then fires EditValueChanged,
            // which returns early on null and leaves BillingStageName as it was.
            _chequeRequisition.BillingStageID = null;
            ((TreeListLookUpEdit)sender).EditValue = null;
        }

        private void disbursementCategoryRepositoryItemLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            // As with stages, disbursement categories are only recorded for Direction To Pay and
            // Cheque requisitions.
            if (_chequeRequisition.RequisitionType != (short)ChequeRequisitionType.DirectionToPay && _chequeRequisition.RequisitionType != (short)ChequeRequisitionType.Cheque)
                return;

            var control = (LookUpEdit)sender;
            // The editor holds a boxed long, or null once cleared, which clears the category.
            var disbursementCategoryID = (long?)control.EditValue;
            _chequeRequisition.DisbursementCategoryID = disbursementCategoryID;
            // The category list is fetched again on every change to look up the name for the
            // chosen id.
            var disbursementCategories = _presenter.FindDisbursementCategories();

            var currentDisbursementCategory = disbursementCategories.FirstOrDefault(c => c.DisbursementCategoryID == disbursementCategoryID);
            // The name is only updated when a category matches, so a cleared id leaves the
            // previous name in place.
            if (currentDisbursementCategory != null)
            {
                _chequeRequisition.DisbursementCategoryName = currentDisbursementCategory.DisbursementCategoryName;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"><see langword="true"/> if managed resources should be disposed; otherwise, <see langword="false"/>.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components exist only when the form created a container, so they are
            // disposed only when that container is present and disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base view always gets its own dispose call, whether or not disposing is true.
            base.Dispose(disposing);
        }
    }
}
