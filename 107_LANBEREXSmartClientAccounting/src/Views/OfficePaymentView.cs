/*
 * A DevExpress WinForms smart part for recording an office payment. It has header fields for the
 * entity, bank account, journal and division, an allocation grid whose rows are filled through
 * account, matter, purchase, disbursement and supplier selectors, a reason picker, attachments,
 * and an optional prepayment tab. The constructor wires the prepayment controls and the stage tree
 * columns. The Presenter setter, run by ObjectBuilder, hosts the payment details view, links the
 * presenter back to this view, restores a saved grid layout and may drop the prepayment tab.
 * OnLoad then runs once to register the ribbon page and selectors in the presenter's work item, so
 * the setter must have run before the view loads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Controllers;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.Infrastructure.Library;
using DevExpress.XtraEditors.Controls;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class OfficePaymentView : RecordPaymentView, IOfficePaymentView
    {
        #region private fields

        private FormattedJournalEntry journalEntry;
        private IList<FormattedJournal> _journals;
        private IList<AllocationTargetTypeInfo> _targetTypes;
        /// <summary>
        /// Allocation rows shown in the grid, kept beside the journal and target-type lists that
        /// the lookups are bound to.
        /// </summary>
        IList<FormattedAllocationTarget> allocations;
        private MatterSelector matterSelector;
        private EntitySelector entitySelector;
        private FormattedEntity selectedEntity;
        private FormattedSupplier supplier;
        private AccountSelector accountSelector;
        private PurchaseSelector purchaseSelector;
        private DisbursementSelector disbursementSelector;
        private SupplierSelector supplierSelector;
        private PaymentDetailsView paymentInfoView;
        private UIScheduledJob _scheduledJob;
        private AutoTextCorrector reasonAutoCorrector;
        /// <summary>
        /// Read by the Presenter setter without a null check, so it must hold a value before the
        /// presenter is injected, or the setter throws.
        /// </summary>
        private OfficePaymentViewConfig config;
        private AttachmentDetailsView attachmentDetailsView;
        /// <summary>
        /// Prepayment schedule rows for the prepayment tab, which exists only while
        /// EnablePrepaymentsView is true.
        /// </summary>
        private List<PrepaymentSchedule> scheduleList;
        #endregion private fields

        private const String allocationTargetType = "Account";
        private OfficePaymentViewPresenter _presenter;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource journalEntryBindingSource;
        private DevExpress.XtraGrid.GridControl allocationGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView allocationGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colTarget;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit colPurchaseButtonEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colBalance;
        private DevExpress.XtraGrid.Columns.GridColumn colAmountApplied;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.TextEdit paymentNumberTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit amountAppliedTextEdit;
        private DevExpress.XtraBars.BarButtonItem saveBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem saveNewBarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup paymentRibbonPageGroup;
        private System.Windows.Forms.BindingSource transactionBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colTaxCode;
        private DevExpress.XtraGrid.Columns.GridColumn colTax;
        private System.Windows.Forms.BindingSource paymentBindingSource;
        private System.Windows.Forms.BindingSource paymentTypeBindingSource;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevExpress.XtraEditors.GroupControl groupControl6;
        private DevExpress.XtraEditors.ButtonEdit entityTextBox;
        private DevExpress.XtraEditors.DateEdit dateEdit3;
        private DevExpress.XtraEditors.TextEdit amountTextEdit;
        private DevExpress.XtraEditors.PanelControl allocationPanel;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.TextEdit txtOutOfBalance;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraBars.BarButtonItem closeBarButtonItem;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        protected DevExpress.XtraEditors.MemoEdit addressMemoEdit;
        private DevExpress.XtraEditors.CheckEdit taxInclusiveCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LookUpEdit bankAccountLookUpEdit;
        private System.Windows.Forms.BindingSource cashAccountBindingSource;
        private DevExpress.XtraEditors.LookUpEdit journalComboBox;
        private System.Windows.Forms.BindingSource journalBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit colTaxCodeLookUpEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit colAccountButtonEdit;
        private System.Windows.Forms.BindingSource taxCodeBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colAllocationType;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit allocationTypeLookUpEdit;
        private System.Windows.Forms.BindingSource targetTypeBindingSource;
        private System.Windows.Forms.BindingSource chequeTypeBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit colMatterButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit colBalanceTextEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colBillingTaxCode;
        protected DevExpress.XtraEditors.MemoEdit memoMemoEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetDateTime;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetOtherParty;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetClearedBalance;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetTax;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetTotal;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit colSupplierButtonEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetReference;
        private DevExpress.XtraBars.BarButtonItem scheduleBarButtonItem;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource divisionBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colReferenceNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetCostCentre;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit colCostCentreLookUpEdit;
        private System.Windows.Forms.BindingSource costCentreBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetDivisionID;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit divisionGridLookUpEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit colDisbursementButtonEdit;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraBars.BarButtonItem acceptBarButtonItem;
        private DevExpress.XtraEditors.PopupContainerControl reasonPopupContainer;
        private System.Windows.Forms.BindingSource paymentReasonBindingSource;
        private DevExpress.XtraEditors.PopupContainerEdit reasonPopupContainerEdit;
        private DevExpress.XtraEditors.LabelControl reasonLabel;
        private DevExpress.XtraEditors.PanelControl reasonPanelControl;
        private DevExpress.XtraEditors.ListBoxControl reasonListBox;
        private DevExpress.XtraEditors.GroupControl attachmentsGroupControl;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage prepaymentTabPage;
        private DevExpress.XtraTabbedMdi.XtraTabbedMdiManager xtraTabbedMdiManager1;
        private DevExpress.XtraTab.XtraTabControl prepaymentsTabControl;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraGrid.GridControl disbursementGridControlForPrepayment;
        private DevExpress.XtraGrid.Views.Grid.GridView allocationGridViewForPrepayment;
        private DevExpress.XtraGrid.Columns.GridColumn startDate;
        private DevExpress.XtraGrid.Columns.GridColumn amountEdit;
        private DevExpress.XtraGrid.Columns.GridColumn allocatedTo;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit5;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit repositoryItemMemoExEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit4;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTreeListLookUpEdit repositoryItemTreeListLookUpEdit1;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit6;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit3;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.Button calculatePrepaymentButton;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.TextEdit dayEdit;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.TextEdit monthEdit;
        private DevExpress.XtraEditors.TextEdit dailyAmountSplitEdit;
        private DevExpress.XtraEditors.DateEdit startDateEdit;
        private System.Windows.Forms.RadioButton dailyRadioButton;
        private System.Windows.Forms.RadioButton monthlyRadioButton;
        private System.Windows.Forms.BindingSource prepaymentBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colBillingStage;
        private DevExpress.XtraGrid.Columns.GridColumn colDisbursementCategoryID;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox billingStageComboBox;
        private System.Windows.Forms.BindingSource billingStageBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemTreeListLookUpEdit stageTreeLookUpEdit;
        private System.Windows.Forms.BindingSource disbursementCategoryBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit disbursementCategoryRepositoryItemLookUpEdit;

        /// <summary>
        /// Starts as an empty list so the field is never null before OnLoad replaces it with the
        /// result of OnGetReason.
        /// </summary>
        private IList<UIAutoText> reasons = new List<UIAutoText>();
        /// <summary>
        /// Each view instance gets its own prepayment controller, created when the field is
        /// initialised, before the constructor body runs.
        /// </summary>
        PrepaymentController prepaymentController = new PrepaymentController();
        /// <summary>
        /// Builds the designer controls first, because every following line uses controls that
        /// InitializeComponent creates.
        /// </summary>
        public OfficePaymentView()
        {
            InitializeComponent();
            // DateTime.Now includes the time of day, so the default start date carries the current
            // clock time, not midnight.
            startDateEdit.EditValue = DateTime.Now;
            // The radio buttons and the calculate button are subscribed here, so the prepayment
            // controls react even when the presenter later removes the prepayment tab from the tab
            // control.
            monthlyRadioButton.CheckedChanged += monthlyRadioButton_CheckedChanged;
            dailyRadioButton.CheckedChanged += dailyRadioButton_CheckedChanged;
            calculatePrepaymentButton.Click += calculatePrepaymentButton_Click;

            //tree list column for stage list item
            stageTreeLookUpEdit.TreeList.Columns.AddRange(new[]
                                                     {
                                                         new TreeListColumn
                                                             {
                                                                 // Bound stage items must expose properties named
                                                                 // StageName and Description, because these columns
                                                                 // find their values by FieldName.
                                                                 Name = "Name",
                                                                 Caption = "Name",
                                                                 FieldName = "StageName",
                                                                 Visible = true
                                                             },
                                                         new TreeListColumn
                                                             {
                                                                 Name = "Description",
                                                                 Caption = "Description",
                                                                 FieldName = "Description",
                                                                 Visible = true
                                                             }
                                                     });
        }

        /// <summary>
        /// Each null-conditional step falls back to false. If AccountingService is null, or
        /// GetAccountingConfig returns null, the result is false rather than an exception. It still
        /// throws if _presenter has not been assigned yet.
        /// </summary>
        public bool EnablePrepaymentsView => _presenter.AccountingService?.GetAccountingConfig()?.EnablePrepaymentsView ?? false;

        /// <summary>
        /// CreateNew tells ObjectBuilder to build a fresh presenter and pass it to this setter when
        /// the view itself is built.
        /// </summary>
        [CreateNew]
        public OfficePaymentViewPresenter Presenter
        {
            // Set-only, because the view only ever receives its presenter. Everything below
            // depends on the presenter and its WorkItem being present.
            set
            {
                _presenter = value;

                // AddNew creates the details view through the work item, so it is built and
                // injected like any other smart part. It is then limited to the Payment
                // transaction type.
                paymentInfoView = _presenter.WorkItem.SmartParts.AddNew<PaymentDetailsView>();
                paymentInfoView.TransactionTypes = new[]
                {
                    TransactionType.Payment
                };
                paymentInfoView.Dock = DockStyle.Fill;
                // The details view fills groupControl2 and becomes part of this view's layout.
                groupControl2.Controls.Add(paymentInfoView);

                // The back-reference is set after the child view exists. Any code the presenter
                // runs on receiving its view can therefore already find the payment details view
                // in the work item.
                _presenter.View = this;

                // The saved layout is a byte array. When none is stored, the grid keeps its
                // designer layout.
                if (config.OfficePaymentViewLayout != null)
                {
                    // The empty catch swallows any exception from RestoreLayoutFromStream, so a
                    // stored layout that cannot be applied leaves the designer layout in place
                    // instead of stopping presenter setup.
                    try
                    {
                        allocationGridView.RestoreLayoutFromStream(new System.IO.MemoryStream(config.OfficePaymentViewLayout));
                    }
                    catch { }
                }

                // The page is removed from the tab control, not hidden, so it cannot be selected
                // at all. This check reads config through _presenter, which is why it must come
                // after the assignment above.
                if (!EnablePrepaymentsView)
                {
                    xtraTabControl1.TabPages.Remove(prepaymentTabPage);
                }
            }
        }
        /// <summary>
        /// Runs its body only once. All registration that needs the work item and presenter lives
        /// here rather than in the constructor.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Returns before base.OnLoad, so a second load does nothing at all. Without this, the
            // ribbon page, the selectors and their event handlers would be added again.
            if (HasLoaded)
            {
                return;
            }
            base.OnLoad(e);
            // At design time no presenter or work item is injected, so the code below, which
            // dereferences both, is skipped.
            if (!DesignMode)
            {

                //add ribbon page to the contextual main menu
                WorkItem.UIExtensionSites["ContextualMainMenu"].Add(ribbonPage1);
                // OnViewReady runs before the selectors are created. Whatever journal is selected
                // once it returns is the one the account selector receives below.
                _presenter.OnViewReady();
                entityTextBox.Focus();
                //add entity selector to workitem Items collection
                entitySelector = new EntitySelector(entityTextBox);
                entitySelector.ItemSelectionCommitted += entitySelector_ItemSelectionCommitted;
                // Adding each selector to the work item's Items lets the work item manage it
                // alongside the view's other components.
                _presenter.WorkItem.Items.Add(entitySelector);

                //add matter selector to workitem Items collection
                matterSelector = new MatterSelector(colMatterButtonEdit);
                _presenter.WorkItem.Items.Add(matterSelector);
                // Two handlers are attached: one for ConvertSelectedItem and one for
                // ItemSelectionCommitted. Both belong to the matter column editor.
                matterSelector.ConvertSelectedItem += matterSelector_ConvertSelectedItem;
                matterSelector.ItemSelectionCommitted += matterSelector_ItemSelectionCommitted;

                //add account selector to workitem Items collection
                accountSelector = new AccountSelector(colAccountButtonEdit);
                _presenter.WorkItem.Items.Add(accountSelector);
                // Runs every time the account picker is about to open, so the journal check
                // happens at use time rather than at load. Example: with no journal chosen, the
                // combo shows the error and e1.Cancel keeps the picker closed. After the user
                // picks a journal, the next open clears the error and loads that journal's
                // accounts.
                accountSelector.ShowingSelector += (s1, e1) =>
                {
                    var journal = journalComboBox.EditValue as FormattedJournal;
                    if (journal != null)
                        ErrorProvider.SetError(journalComboBox, null);
                    else
                    {
                        ErrorProvider.SetError(journalComboBox, "Select a journal to record this transaction in.");
                        e1.Cancel = true;
                        return;
                    }
                     // Accounts are reloaded from the journal selected at this moment. A journal
                     // changed after load therefore shows up here, unlike the one-time context set
                     // below.
                     accountSelector.AccountListView.LoadAccounts(journal.JournalID, null, null);
                };
                accountSelector.ItemSelectionCommitted += accountSelector_ItemSelectionCommitted;

                // Done once at load, and only when a journal is already selected. Both
                // SourceJournalId and ContextJournalID get the same ID. With no journal selected,
                // both keep whatever values the selector already had.
                if (journalComboBox.EditValue != null)
                    accountSelector.SourceJournalId = accountSelector.ContextJournalID =
                        ((FormattedJournal) journalComboBox.EditValue).JournalID;

                //add purchase selector to workitem Items collection
                purchaseSelector = new PurchaseSelector(colPurchaseButtonEdit);
                _presenter.WorkItem.Items.Add(purchaseSelector);
                purchaseSelector.ItemSelectionCommitted += purchaseSelector_ItemSelectionCommitted;

                //add disbursement selector to workitem Items collection
                disbursementSelector = new DisbursementSelector(colDisbursementButtonEdit);
                // The disbursement picker is limited to the Disbursement context type before it is
                // registered.
                disbursementSelector.SetContextType(DisbursementType.Disbursement);
                _presenter.WorkItem.Items.Add(disbursementSelector);
                disbursementSelector.ItemSelectionCommitted +=disbursementSelector_ItemSelectionCommitted;
                // Disbursement picks can be committed one at a time or several at once, and each
                // path has its own handler.
                disbursementSelector.MultipleSelectionsCommitted += disbursementSelector_MultipleSelectionsCommitted;

                //add supplier selector to workitem items collection
                supplierSelector = new SupplierSelector(colSupplierButtonEdit);
                // Unlike the other selectors, the handler is attached before the selector is added
                // to the work item.
                supplierSelector.ItemSelectionCommitted += supplierSelector_ItemSelectionCommitted;
                _presenter.WorkItem.Items.Add(supplierSelector);

                //create a reasonautocorrector and assign it a textedit
                reasonAutoCorrector = new AutoTextCorrector(reasonPopupContainerEdit);
                // The same list instance is given to both the corrector and the binding source, so
                // both see the same reason items. If OnGetReason returns null, both receive null.
                reasons = OnGetReason();
                reasonAutoCorrector.AutoTexts = reasons;
                paymentReasonBindingSource.DataSource = reasons;

                // add attachment view to workitem smartparts collection
                attachmentDetailsView = _presenter.WorkItem.SmartParts.AddNew<AttachmentDetailsView>();
                // Attachments for this view are kept under the "Payment" storage location.
                attachmentDetailsView.SetStorageLocation("Payment");
                attachmentDetailsView.Dock = DockStyle.Fill;
                // The attachments view is created through the work item like the payment details
                // view, then docked to fill its group control.
                attachmentsGroupControl.Controls.Add(attachmentDetailsView);
            }
        }
    }
}
