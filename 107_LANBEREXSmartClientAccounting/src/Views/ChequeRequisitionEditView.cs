/*
 * Edit form for a cheque or payment requisition, working with a presenter that loads the data and
 * pushes it back through OnUpdateData. OnLoad registers the ribbon page and attaches the matter,
 * payee, supplier and disbursement selectors to their button edits. Callers then use CreateNew,
 * LoadForEdit or LoadForStatusChange, which set edit or status-change mode. The presenter fills
 * _chequeRequisition, which ValidateChildren and the trust funds warning both read. The warning
 * fetches the matter account summary once and caches it in _matterSummary. ValidateChildren checks
 * each field the requisition type needs and records every failure on the ErrorProvider instead of
 * stopping at the first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SelbeRa.Accounting.Resources;
using LANBEREX.BusinessCore.Interface.Constants;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using System.Linq;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using IxmeVex.Infrastructure.Client.Interface.Views;
using SelbeRa.SmartClient.Accounting.Interface.Data;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.Configurations;
using LANBEREX.Accounting.Interface.BusinessEntities;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraPrinting;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class ChequeRequisitionEditView : BaseView, IChequeRequisitionEditView
    {
        #region private fields

        /// <summary>
        /// Journal Id if this cheque is being used to clear an invoice.
        /// </summary>
        private long? _journalId;

        /// <summary>
        /// Indicates whether should be in requisition for edit mode or manage mode
        /// </summary>
        private bool _requisitionEditMode;

        /// <summary>
        /// Payment panel view; OnUpdateData loads the requisition's payment into it and sets its
        /// IsPaymentRequisition flag from the requisition status.
        /// </summary>
        private PaymentDetailsView _paymentInfoView;

        /// <summary>
        /// Defines the presenter
        /// </summary>
        private ChequeRequisitionEditViewPresenter _presenter;

        /// <summary>
        /// Defines matter selector
        /// </summary>
        private MatterSelector _matterSelector;

        /// <summary>
        /// Defines entity selector
        /// </summary>
        private EntitySelector _entitySelector;

        /// <summary>
        /// Defines disbursement selector
        /// </summary>
        private DisbursementSelector _disbursementSelector;

        /// <summary>
        /// Defines supplier selector
        /// </summary>
        private SupplierSelector _supplierSelector; 

        /// <summary>
        /// The requisition currently shown, set only by OnUpdateData together with the binding
        /// source; validation, LoadDefaults and the funds warning all read it, so they need a
        /// requisition loaded first.
        /// </summary>
        private UIChequeRequisition _chequeRequisition;

        /// <summary>
        /// Every approver choice built from the ChequeRequisitionApprover enum in OnLoad and used
        /// to fill the approver combo box.
        /// </summary>
        private IList<ChequeRequisitionApproverInfo> _fullApproverList;

        /// <summary>
        /// Cached account summary for the current matter, filled lazily by
        /// AdjustFundsWarningIfTrustAccount; while it is non-null no new summary is requested.
        /// </summary>
        private UIMatterAccountSummary _matterSummary;

        /// <summary>
        /// Attachment panel view; OnUpdateData loads attachments into it only when the requisition
        /// has a non-blank StorageID.
        /// </summary>
        private AttachmentDetailsView _attachmentDetailsView;
        #endregion

        #region controls

        private TextEdit amountTextEdit;
        private LabelControl amountLabel;
        private LabelControl requisitionTypeLabel;
        private MemoEdit beingForMemoEdit;
        private LabelControl beingForLabel;
        private ButtonEdit matterButtonEdit;
        private LabelControl matterLabel;
        private MemoEdit statusReasonMemoEdit;
        /// <summary>
        /// Target status lookup; its EditValue is a boxed short that ValidateChildren casts to
        /// ChequeRequisitionStatus.
        /// </summary>
        private LookUpEdit statusLookUpEdit;
        private LabelControl statusLabel;
        private LabelControl reasonLabel;
        private MemoEdit statusHistoryMemoEdit;
        private LabelControl statusHistoryLabel;
        /// <summary>
        /// Data source for the bound editors; OnUpdateData points it at the same object held in
        /// _chequeRequisition.
        /// </summary>
        private BindingSource requisitionBindingSource;
        private DateEdit requiredOnDateEdit;
        private LabelControl requiredOnLabel;
        private GroupControl statusGroupControl;
        private BindingSource requisitionStatusBindingSource;
        private LabelControl currentStatusLabel;
        private GroupControl requisitionInfoGroupControl;
        private GroupControl journalAccountGroupControl;
        private LookUpEdit accountLookUpEdit;
        private LabelControl accountLabel;
        private LabelControl journalLabel;
        protected MemoEdit payeeAddressMemoEdit;
        private System.Windows.Forms.Label addressLabel;
        private ButtonEdit payeeButtonEdit;
        private System.Windows.Forms.Label supplierLabel;
        private DateEdit transactionDateEdit;
        private LabelControl accountTransactionDateLabel;
        private RibbonControl ribbonControl;
        private RibbonPage paymentRequisitionRibbon;
        private RibbonPageGroup requisitionRibbonPageGroup;
        private PanelControl panelControl1;
        private BarButtonItem saveBarButton;
        private BarButtonItem cancelBarButton;
        private BindingSource journalBindingSource;
        private BindingSource accountBindingSource;
        private TextEdit journalTextEdit;
        protected PanelControl leftPanelControl;
        private GroupControl groupControl4;
        private LabelControl chequeRequisitionInstructionsLabel;
        private LookUpEdit currentStatusLookUpEdit;
        private LookUpEdit taxCodeLookUpEdit;
        private TextEdit taxAmountTextEdit;
        private LabelControl labelControl16;
        private LabelControl taxCodeLabel;
        private SimpleButton advancedTxButton;
        private BindingSource taxCodeBindingSource;
        private LookUpEdit requisitionTypeLookUpEdit;
        private BindingSource requisitionTypeBindingSource;
        private GroupControl matterBalancePanel;
        private PanelControl matterBalancePanelControl;
        private LabelControl balanceLabel;
        private LabelControl ledgerBalanceLabel;
        private PanelControl matterPanelControl;
        private PanelControl accountPanelControl;
        private BindingSource matterAccountSummaryBindingSource;
        private LookUpEdit divisionLookUpEdit;
        private BindingSource divisionsBindingSource;
        private LabelControl divisionLabel;
        private CheckEdit taxInclusiveCheckEdit;
        private TextEdit totalAmountTextEdit;
        private LabelControl totalAmountLabel;
        private ButtonEdit supplierButtonEdit;
        private GroupControl sendForApprovalGroupControl;
        private LabelControl labelControl24;
        private LabelControl userOrGroupLabel;
        private SimpleButton changeOwnerButton;
        private LabelControl approverLabel;
        /// <summary>
        /// Filled in OnLoad from _fullApproverList, with the Custom entry selected by default.
        /// </summary>
        private ComboBoxEdit approverComboBoxEdit;
        private CheckEdit preApprovalCheckEdit;
        private XtraScrollableControl requisitionInfoGroupScroller;
        private LabelControl notesLabel;
        private MemoEdit memoEdit2;
        private SimpleButton commitButton;
        private SimpleButton cancelButton;
        private PanelControl disbursementPanelControl;
        private ButtonEdit disbursementButtonEdit;
        private LabelControl disbursementLabel;
        protected MemoEdit supplierAddressMemoEdit;
        private GroupControl invoiceDetailsGroupControl;
        private LabelControl dueDateLabel;
        private DateEdit dueDateDateEdit;
        private TextEdit invoiceReferenceTextEdit;
        private MemoEdit invoiceMemoEdit;
        private LabelControl invoiceDateLabel;
        private System.Windows.Forms.Label invoiceNoLabel;
        private System.Windows.Forms.Label descriptionLabel;
        private DateEdit invoiceDateEdit;
        private GroupControl groupControl1;
        private TextEdit accountBalanceTextEdit;
        private LabelControl accountBalanceLabelControl;
        internal GroupControl attachmentsGroupControl;
        private LookUpEdit categoryLookUpEdit;
        /// <summary>
        /// Billing stage picker; ValidateChildren requires a value here whenever the presenter
        /// reports that a billing plan is mandatory.
        /// </summary>
        private TreeListLookUpEdit stageTreeLookUpEdit;
        private TreeList treeListLookUpEdit1TreeList;
        private TreeListColumn colStageName;
        private TreeListColumn colDescription;
        private TreeListColumn colDisbursementCategoryID;
        private RepositoryItemLookUpEdit disbursementCategoryRepositoryItemLookUpEdit;
        private BindingSource disbursementCategoryBindingSource;
        private BindingSource billingStageBindingSource;
        /// <summary>
        /// Shown together with fundsWarningMemoEdit by ShowWarningIfAccountOverdrawn when the trust
        /// funds cannot cover the requisition.
        /// </summary>
        private LabelControl fundsWarningLabel;
        private MemoEdit fundsWarningMemoEdit;

        #endregion

        #region constructors

        /// <summary>
        /// Builds the designer-defined controls; the selectors and presenter wiring are deferred to
        /// OnLoad.
        /// </summary>
        public ChequeRequisitionEditView()
        {
            InitializeComponent();
        }

        #endregion

        #region events

        protected override void OnLoad(EventArgs e)
        {
            // This control was being ctreated twice the second one occured after the first had been cancelled on completion
            if (HasLoaded)
                return;
            // Everything after the guard runs at most once per instance, so selectors and event
            // handlers are not registered twice.
            base.OnLoad(e);
            // Loading defaults to edit mode; LoadForStatusChange is what switches it off
            // afterwards.
            _requisitionEditMode = true;
            chequeRequisitionInstructionsLabel.Text = UIResources.ChequeRequisitionInstructions;
            // Needs _presenter already assigned, since it is dereferenced here and throughout the
            // view.
            _presenter.OnViewReady();

            // Places this view's ribbon page in the shell's "ContextualMainMenu" extension site so
            // its save and cancel buttons show in the main menu.
            _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(paymentRequisitionRibbon);
            // Each selector wraps one button edit, is added to the WorkItem's items and raises
            // ItemSelectionCommitted when the user confirms a choice.
            _matterSelector = new MatterSelector(matterButtonEdit);
            _presenter.WorkItem.Items.Add(_matterSelector);
            _matterSelector.ItemSelectionCommitted += matterSelector_ItemSelectionCommitted;

            _entitySelector = new EntitySelector(payeeButtonEdit);
            _presenter.WorkItem.Items.Add(_entitySelector);
            // The payee selector also converts the picked item through
            // entitySelector_ConvertSelectedItem before the selection is committed.
            _entitySelector.ConvertSelectedItem += entitySelector_ConvertSelectedItem;
            _entitySelector.ItemSelectionCommitted += entitySelector_ItemSelectionCommitted;

            _supplierSelector = new SupplierSelector(supplierButtonEdit);
            _supplierSelector.ItemSelectionCommitted += supplierSelector_ItemSelectionCommitted;
            _presenter.WorkItem.Items.Add(_supplierSelector);

            _disbursementSelector = new DisbursementSelector(disbursementButtonEdit);
            // Restricted to the Disbursement context and to single selection, so the committed
            // selection refers to one disbursement only.
            _disbursementSelector.SetContextType(DisbursementType.Disbursement);
            _disbursementSelector.SetMultiSelectOption(false);
            _disbursementSelector.ItemSelectionCommitted += disbursementSelector_ItemSelectionCommitted;
            _presenter.WorkItem.Items.Add(_disbursementSelector);

            // Builds one ChequeRequisitionApproverInfo per enum value and reloads the combo from
            // scratch, so repeated calls leave no duplicate entries.
            _fullApproverList = EnumUtils.ToBindingList<ChequeRequisitionApprover, ChequeRequisitionApproverInfo>();
            approverComboBoxEdit.Properties.Items.Clear();
            approverComboBoxEdit.Properties.Items.AddRange(_fullApproverList.ToArray());
            // FirstOrDefault yields null if no Custom entry exists, which would leave the combo
            // with no selection.
            approverComboBoxEdit.EditValue = _fullApproverList.FirstOrDefault((ei) => (ChequeRequisitionApprover)ei.InternalValue == ChequeRequisitionApprover.Custom);
        }


        #endregion

        #region methods

        /// <summary>
        /// Validations
        /// </summary>
        /// <returns></returns>
        public override bool ValidateChildren()
        {
            // Clears the previous run's error icons first, so a field that has since been
            // corrected shows no stale error.
            ErrorProvider.ClearErrors();
            // Starts from the base result and only ever sets it to false, so every failing check
            // below marks its own control and no check is skipped.
            var base1 = base.ValidateChildren();

            if (!ValidateAmountTextBoxesAndSetErrors())
                base1 = false;

            if (!ValidateDescriptionTextBoxAndSetErrors())
                base1 = false;

            // Matter-bound types are office and trust ledger types, General and
            // PurchaseRequisition; all of them need a matter that is allowed to receive requests
            // and is not closed.
            if (IsOfficeOrTrustLedgerType(_chequeRequisition.RequisitionType) || _chequeRequisition.RequisitionType == (short)ChequeRequisitionType.General || _chequeRequisition.RequisitionType == (short)ChequeRequisitionType.PurchaseRequisition)
            {
                // An AccountingMatter object with ID 0 counts as unspecified, the same as a null
                // one.
                if (_chequeRequisition.AccountingMatter == null || _chequeRequisition.AccountingMatterID == 0)
                {
                    ErrorProvider.SetError(matterButtonEdit, "Matter is not specified.");
                    base1 = false;
                }
                else if (statusLookUpEdit?.EditValue != null)
                {
                    // even if the visible user is a management role, we must check if they can still create this requisition.
                    var status = (ChequeRequisitionStatus)(short)statusLookUpEdit.EditValue;
                    // The permission check is skipped for Cancelled, ClosedAll and Deleted
                    // targets, so a restricted matter can still have its requisitions cancelled,
                    // closed or deleted.
                    if (status != ChequeRequisitionStatus.Cancelled && status != ChequeRequisitionStatus.ClosedAll && status != ChequeRequisitionStatus.Deleted && !_presenter.AccountingService.IsMatterPaymentRequestPermitted(_chequeRequisition.Matter.MatterID))
                    {
                        ErrorProvider.SetError(matterButtonEdit, "A restriction is in place preventing the creation and modifications of requisitions.");
                        base1 = false;
                    }
                }

                // Runs even when the matter error above was set, so a closed matter can add a
                // second message for the same control.
                if (_chequeRequisition.Matter != null)
                {
                    // Completed and not-proceeding (closed) matters are both rejected.
                    if (_chequeRequisition.Matter.Status == (short)MatterStatusType.Completed
                        || _chequeRequisition.Matter.Status == (short)MatterStatusType.NotProceeding)
                    {
                        ErrorProvider.SetError(matterButtonEdit, "Matter is closed, cannot work with closed matters");
                        base1 = false;
                    }
                }
            }

            // Office expense requisitions are charged to a division instead of a matter; a null or
            // 0 TargetDivisionID is rejected.
            if (IsOfficeExpenseType(_chequeRequisition.RequisitionType))
            {
                if (!_chequeRequisition.TargetDivisionID.HasValue || _chequeRequisition.TargetDivisionID == 0)
                {
                    ErrorProvider.SetError(divisionLookUpEdit, "Division is not specified.");
                    base1 = false;
                }
            }

            // Requisitions against an existing disbursement need the disbursement, a payee name
            // and a payee address; each gap marks its own control.
            if (IsExistingADType(_chequeRequisition.RequisitionType))
            {
                if (_chequeRequisition.TargetDisbursement == null || _chequeRequisition.TargetDisbursementID == 0)
                {
                    ErrorProvider.SetError(disbursementButtonEdit, "Disbursement is not specified.");
                    base1 = false;
                }
                if (string.IsNullOrEmpty(_chequeRequisition.OtherEntityName))
                {
                    ErrorProvider.SetError(payeeButtonEdit, "Specify a payee");
                    base1 = false;
                }
                if (string.IsNullOrEmpty(_chequeRequisition.OtherEntityAddress))
                {
                    ErrorProvider.SetError(payeeAddressMemoEdit, "Specify an address for the payee");
                    base1 = false;
                }



            }

            // Reads the type from the lookup's EditValue, not from the model; "as short?" gives
            // null when the value is not a boxed short, and that null is passed on to
            // IsPurchaseRequisitionType.
            if (IsPurchaseRequisitionType(requisitionTypeLookUpEdit.EditValue as short?))
            {
                // A supplier needs both a name and an ID; a name typed without a selected supplier
                // still fails.
                if (string.IsNullOrEmpty(_chequeRequisition.SupplierName) || !_chequeRequisition.SupplierID.HasValue)
                {
                    ErrorProvider.SetError(supplierButtonEdit, "Specify a supplier");
                    base1 = false;
                }

            }


            // Billing stage and disbursement category are required only for PurchaseRequisition
            // and General types, and only when the presenter reports a billing plan is mandatory
            // for this requisition.
            if (_chequeRequisition.RequisitionType == (short) ChequeRequisitionType.PurchaseRequisition || _chequeRequisition.RequisitionType == (short) ChequeRequisitionType.General)
            {
                if (_presenter.BillingPlanIsMandatory(_chequeRequisition))
                {
                    if (stageTreeLookUpEdit.EditValue == null)
                    {
                        // The icon goes at the top right so it does not cover the lookup's
                        // dropdown button.
                        ErrorProvider.SetIconAlignment(stageTreeLookUpEdit, ErrorIconAlignment.TopRight);
                        ErrorProvider.SetError(stageTreeLookUpEdit, "Please specify a billing stage");
                        base1 = false;
                    }

                    if (categoryLookUpEdit.EditValue == null)
                    {
                        ErrorProvider.SetIconAlignment(categoryLookUpEdit, ErrorIconAlignment.TopRight);
                        ErrorProvider.SetError(categoryLookUpEdit, "Please specify a disbursement category");
                        base1 = false;
                    }
                }
            }

            return base1;
        }

        /// <summary>
        /// Checks the net amount and the tax amount separately, so both can be marked wrong at
        /// once.
        /// </summary>
        private bool ValidateAmountTextBoxesAndSetErrors()
        {
            var isValid = true;
            decimal amount;
            // NumberStyles.Any with a null provider parses using the current culture and accepts
            // currency symbols, thousands separators and parentheses; empty or non-numeric text
            // fails here.
            if (!decimal.TryParse(amountTextEdit.Text, System.Globalization.NumberStyles.Any, null, out amount))
            {
                ErrorProvider.SetError(amountTextEdit, "Enter a non-zero positive amount only");
                isValid = false;
            }
            else if (amount <= 0)
            {
                ErrorProvider.SetError(amountTextEdit, "Enter a non-zero positive amount only");
                isValid = false;
            }

            // The same local is reused for the tax amount, whose earlier value is no longer
            // needed.
            if (!decimal.TryParse(taxAmountTextEdit.Text, System.Globalization.NumberStyles.Any, null, out amount))
            {
                ErrorProvider.SetError(taxAmountTextEdit, "Enter a positive amount only");
                isValid = false;
            }
            else if (amount < 0)
            {
                ErrorProvider.SetError(taxAmountTextEdit, "Enter a positive amount only");
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// A description is required only while the memo is editable; a read-only empty memo
        /// passes.
        /// </summary>
        private bool ValidateDescriptionTextBoxAndSetErrors()
        {
            if (beingForMemoEdit.Properties.ReadOnly == false && string.IsNullOrEmpty(beingForMemoEdit.Text))
            {
                ErrorProvider.SetError(beingForMemoEdit, "Description must be specified");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only trust ledger and trust investment or redemption requisitions get a funds check;
        /// other types return without calling adjustWarning.
        /// </summary>
        public void AdjustFundsWarningIfTrustAccount(Action<UIMatterAccountSummary, UIChequeRequisition> adjustWarning)
        {
            // return early if not relevant
            if (_chequeRequisition.RequisitionType != (short)ChequeRequisitionType.TrustLedger 
                && _chequeRequisition.RequisitionType != (short)ChequeRequisitionType.TrustInvestmentOrRedemption)
                return;

            // load summary if empty
            if (_matterSummary == null && _chequeRequisition?.Matter != null)
            {
                // Asynchronous path: the callback caches the summary and then applies the warning,
                // so the warning may update after this method returns.
                _presenter.GetMatterAccountSummary(_chequeRequisition.Matter,
                    summary =>
                    {
                        _matterSummary = summary;
                        adjustWarning(_matterSummary, _chequeRequisition);
                    });
            }
            else
                adjustWarning(_matterSummary, _chequeRequisition);
        }

        #endregion

        #region presenter interface

        /// <summary>
        /// Shows warning label and warning memo edit if funds are insufficient.
        /// </summary>
        public void ShowWarningIfAccountOverdrawn(UIMatterAccountSummary matterSummary, UIChequeRequisition chequeRequisition)
        {
            // A null result (summary or balance unavailable) is treated as not overdrawn, which
            // hides the warning.
            var isOverdrawn = IsAccountOverdrawn(matterSummary, chequeRequisition);

            // Label and memo share one visibility value, so they appear and disappear together.
            this.fundsWarningMemoEdit.Visible = this.fundsWarningLabel.Visible = isOverdrawn ?? false;
        }

        public void ClearWarningIfAccountNotOverdrawn(UIMatterAccountSummary matterSummary, UIChequeRequisition chequeRequisition)
        {
            // Only a definite false clears the warning; an unknown (null) result leaves the
            // current warning as it is.
            if (IsAccountOverdrawn(matterSummary, chequeRequisition) == false)
            {
                ClearChequeRequisitionFundsWarning();
            }
        }

        /// <summary>
        /// Returns null when there is no summary, no cleared trust balance, or no requisition, so
        /// callers can tell unknown apart from not overdrawn.
        /// </summary>
        public bool? IsAccountOverdrawn(UIMatterAccountSummary matterSummary, UIChequeRequisition chequeRequisition)
        {
            if (matterSummary == null || !matterSummary.ClearedTrustBalance.HasValue || chequeRequisition?.TotalAmount == null)
                return null;

            var trustBalance = matterSummary.ClearedTrustBalance;
            // The balance is negated and both sides rounded to 2 places: a cleared balance of
            // -500.00 gives 500.00, so a total of 600.00 is overdrawn (500 < 600) and 400.00 is
            // not.
            return trustBalance.HasValue && Math.Round(matterSummary.ClearedTrustBalance.Value, 2) * -1 < Math.Round(chequeRequisition.TotalAmount, 2);
        }

        /// <summary>
        ///  this method should be called when creating a new cheque requisition
        /// </summary>
        /// <param name="matter"></param>
        /// <param name="type"></param>
        public void CreateNew(FormattedMatter matter, ChequeRequisitionType? type)
        {
            // The presenter builds the new requisition for the given matter and optional type; the
            // view then enters edit mode.
            _presenter.CreateNew(matter, type);
            RequisitionEditMode = true;
        }

        /// <summary>
        ///  this method should be called when creating a new cheque requisition
        /// </summary>
        /// <param name="target"></param>
        public void CreateNew(PaymentRequestPromptTarget target)
        {
            // Same as the other overload, but the presenter starts from a payment request prompt
            // target.
            _presenter.CreateNew(target);
            RequisitionEditMode = true;
        }

        /// <summary>
        ///  load the cheque requisition for editting purpose
        /// </summary>
        /// <param name="chequeRequisitionId"></param>
        public void LoadForEdit(long chequeRequisitionId)
        {
            // Loads the saved requisition, then resets the approver combo to Custom, then enters
            // edit mode.
            _presenter.LoadRequisition(chequeRequisitionId);
            SetApproverToCustom();
            RequisitionEditMode = true;
        }

        /// <summary>
        /// load the cheque requisition for modifying status
        /// </summary>
        /// <param name="chequeRequisitionId"></param>
        /// <param name="targetStatus"></param>
        public void LoadForStatusChange(long chequeRequisitionId, ChequeRequisitionStatus targetStatus)
        {
            // ridiculous hack: 
            // ClearChequeRequisition will populate the status drop down with 
            // the same values as LaodNextStatus. This causes it to lose its edit value. Only do this when loading
            // delete status.
            if (targetStatus == ChequeRequisitionStatus.Deleted)
            {
                // For Deleted the requisition is loaded first and the status lookup refilled
                // afterwards; the target status is set last so no later refill clears it.
                _presenter.LoadRequisition(chequeRequisitionId);
                _presenter.LoadNextStatus(targetStatus);
                this.statusLookUpEdit.EditValue = (short)targetStatus;
            }
            else
            {
                // For other targets the status lookup is filled and set before the requisition
                // loads, and the requisition load then runs on top of that selection.
                _presenter.LoadNextStatus(targetStatus);
                this.statusLookUpEdit.EditValue = (short)targetStatus;
                _presenter.LoadRequisition(chequeRequisitionId);
            }
            // Status-change mode, as opposed to the full edit mode used by CreateNew and
            // LoadForEdit.
            RequisitionEditMode = false;
        }

        public void LoadDefaults()
        {
            // Copies the user's configured default requisition type onto the current requisition,
            // which must already be loaded.
            var config = this.GetAccountingUserConfig();
            _chequeRequisition.RequisitionType = config.RequisitionType;
        }
        #region IChequeRequisitionEditView Members

        /// <summary>
        /// adds the data to the UI
        /// </summary>
        /// <param name="chequeRequisition"></param>
        void IChequeRequisitionEditView.OnUpdateData(UIChequeRequisition chequeRequisition)
        {
            // The binding source and the field get the same object in one statement, so bound
            // editors and validation always read the same requisition.
            requisitionBindingSource.DataSource = _chequeRequisition = chequeRequisition;

            if (chequeRequisition.AccountingMatter != null)
            {
                // The matter editor gets the formatted matter from the presenter by ID, not the
                // raw AccountingMatter object.
                matterButtonEdit.EditValue = _presenter.GetMatterByID(chequeRequisition.AccountingMatter.MatterID);
            }
            if (chequeRequisition.Payment != null)
            {
                _paymentInfoView.LoadPayment(chequeRequisition.Payment);
            }
            if (chequeRequisition.TargetDisbursement != null)
            {
                // Wrapped in FormattedDisbursement so the selector state and the button edit text
                // both use the display form.
                var disbursement = new FormattedDisbursement(chequeRequisition.TargetDisbursement);
                SetSelectedDisbursement(disbursement);
                disbursementButtonEdit.EditValue = disbursement;
            }

            
            // The status lookup is processed before the category and stage edits are set up from
            // the new data.
            ProcessStatusLookUpEdit();

            PopulateCategoryLookup();

            // Certain buttons might need to be enabled / disabled or stage and category edit might need to be enforced or not
            ToggleStageAndCategoryEdits();

            // Passes ShowWarningIfAccountOverdrawn as the callback, so a trust requisition's
            // warning is shown or hidden once the summary is available.
            AdjustFundsWarningIfTrustAccount(ShowWarningIfAccountOverdrawn);
            // Deleted requisitions are not treated as payment requisitions by the payment view;
            // every other status is.
            _paymentInfoView.IsPaymentRequisition = chequeRequisition.Status != (short) ChequeRequisitionStatus.Deleted;
            // An ID of 0 means a new, unsaved requisition, so security data is loaded only for
            // saved ones.
            if (chequeRequisition.ChequeRequisitionID != 0)
                LoadSecurityEntity();

            // Load Attachments
            if (!string.IsNullOrWhiteSpace(_chequeRequisition.StorageID))
            {
                // A null, empty or whitespace StorageID means there are no stored attachments, so
                // the attachment view is not asked to load them.
                _attachmentDetailsView.LoadAttachments(_chequeRequisition.StorageID);
            }
        }

        /// <summary>
        /// Copies the requisition's disbursement category into the category lookup.
        /// </summary>
        private void PopulateCategoryLookup()
        {
            var categoryID = _chequeRequisition.DisbursementCategoryID;
            // A null category leaves the lookup's existing value in place instead of clearing it.
            if (categoryID != null)
            {
                categoryLookUpEdit.EditValue = categoryID;
            }
        }

        #endregion
        #endregion
    }
}
