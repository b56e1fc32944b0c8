/*
 * Records a supplier purchase or credit note as a header (supplier, journal, division, dates,
 * amount, reference) plus a grid of allocation lines held in `_disbursementSet`. The `Presenter`
 * setter wires the supplier, matter, disbursement and account selectors into the presenter's
 * WorkItem, so it must run before `CreditNoteMode`, `EnablePrepaymentsView` or `OnLoad` are used.
 * Changes to the entry or original date move the due date by the selected supplier's credit terms.
 * `ValidateChildren` runs all hard checks, then shows soft warnings in one Yes/No prompt. The
 * allocation grid layout is saved and restored per config key through `_config`, which
 * `OnApplySettings` must fill before `ApplyConfig` or `OnSaveSettings` read it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Controllers;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.UI;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Module.UI;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
	[SmartPart]
	public partial class RecordPurchaseView : BaseView, IRecordPurchaseView
	{
		/// <summary>
		/// The selectors below are created in the `Presenter` setter, each bound to one button
		/// editor and registered in the presenter's WorkItem. They stay null until a presenter is
		/// assigned.
		/// </summary>
		private SupplierSelector _supplierSelector;
		private MatterSelector _matterSelector;
		/// <summary>
		/// Read when the entry or original date changes to derive the due date from
		/// `CreditTermsDays`. While it is null, date changes leave the due date alone.
		/// </summary>
		private FormattedSupplier _selectedSupplier;
		private DisbursementSelector _disbursementSelector;
		private FormattedMatter _contextMatter;
		private AccountSelector _accountSelector;
		private RepositoryItemMemoButtonEdit _memoButtonEdit;

		private UIScheduledJob _scheduledJob;
		private long? _supplierTaxCode;
		/// <summary>
		/// Mirrored to the presenter by `CreditNoteMode`. When true, `ValidateChildren` skips the
		/// due date and supplier reference checks.
		/// </summary>
		private bool _creditNoteMode;
		private IList<UICostCentre> _costCentres;
		private const string allocationTargetType = "Account";
		private AttachmentDetailsView attachmentDetailsView;

		/// <summary>
		/// Holds serialized allocation grid layouts keyed by `_configKey`. `ApplyConfig` and
		/// `OnSaveSettings` both index its `recordPurchaseViewLayouts` dictionary, so it must be
		/// non-null first.
		/// </summary>
		private RecordPurchaseViewConfig _config;
		/// <summary>
		/// Set by `ApplyConfig` from the caller. `OnSaveSettings` falls back to "default" when it
		/// is still empty, so saving and restoring agree on the same key.
		/// </summary>
		private string _configKey;

		private RecordPurchaseViewPresenter _presenter;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.BindingSource billingStatusTypesBindingSource;
		private DevExpress.XtraEditors.DateEdit transactionDateTimePicker;
		private DevExpress.XtraEditors.TextEdit amountTextBox;
		private DevExpress.XtraEditors.TextEdit txtOutOfBalance;
		private DevExpress.XtraEditors.GroupControl purchaseDetailsGroupControl;
		private DevExpress.XtraEditors.ButtonEdit supplierButtonEdit;
		protected DevExpress.XtraEditors.PanelControl leftPanelControl;
		private DevExpress.XtraEditors.GroupControl groupControl3;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private DevExpress.XtraEditors.GroupControl groupControl2;
		protected DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;
		private DevExpress.XtraEditors.GroupControl groupControl4;
		private DevExpress.XtraBars.BarButtonItem saveBarButtonItem;
		private DevExpress.XtraBars.BarButtonItem saveNewBarButtonItem;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup recordRibbonPageGroup;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.CheckEdit taxInclusiveCheckEdit;
		private DevExpress.XtraBars.BarButtonItem closeBarButtonItem;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LookUpEdit officeJournalComboBox;
		private System.Windows.Forms.BindingSource journalsBindingSource;
		private System.Windows.Forms.BindingSource disbursementSetBindingSource;
		private DevExpress.XtraGrid.GridControl disbursementsGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView allocationGridView;
		private DevExpress.XtraGrid.Columns.GridColumn colDescription;
		private DevExpress.XtraGrid.Columns.GridColumn colEditAmount;
		private DevExpress.XtraGrid.Columns.GridColumn colTaxCode;
		private DevExpress.XtraGrid.Columns.GridColumn colTax;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit taxTextEdit;
		private System.Windows.Forms.Label invoiceNoLabel;
		private System.Windows.Forms.Label label6;
		private DevExpress.XtraEditors.TextEdit supplierReferenceTextEdit;
		private System.Windows.Forms.BindingSource taxCodeBindingSource;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit taxCodeGridLookUpEdit;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl;
		private DevExpress.XtraTab.XtraTabPage componentsXtraTabPage;
		private DevExpress.XtraTab.XtraTabPage paymentsXtraTabPage;
		private DevExpress.XtraGrid.GridControl ledgerGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView disbursementGridView;
		private DevExpress.XtraGrid.Columns.GridColumn colReferenceNumber;
		private DevExpress.XtraGrid.Columns.GridColumn colTitle;
		private DevExpress.XtraGrid.Columns.GridColumn colLineTotal;
		private DevExpress.XtraGrid.Views.Grid.GridView ledgerGridView;
		private DevExpress.XtraGrid.Columns.GridColumn colEntryDate;
		private DevExpress.XtraGrid.Columns.GridColumn colLedgerEntryID;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn colDebit;
		private DevExpress.XtraGrid.Columns.GridColumn colCredit;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup viewRibbonPageGroup;
		private System.Windows.Forms.BindingSource ledgerEntryBindingSource;
		private DevExpress.XtraBars.BarButtonItem viewTransactionBarButtonItem;
		private DevExpress.XtraGrid.Columns.GridColumn colMatterID;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit descriptionMemoExEdit;
		private DevExpress.XtraGrid.Columns.GridColumn colAccountID;
		private DevExpress.XtraEditors.TextEdit disbursementRefTextEdit;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraGrid.Columns.GridColumn colBillingStatus;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit billingStatusLookUpEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit matterButtonEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit accountsButtonEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit descriptionMemoEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit amountTextEdit;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private System.Windows.Forms.BindingSource disbursementsBindingSource;
		private DevExpress.XtraEditors.PanelControl panelControl3;
		private DevExpress.XtraGrid.Columns.GridColumn colAllocateTo;
		private DevExpress.XtraEditors.DateEdit dueDateEdit;
		private DevExpress.XtraGrid.Columns.GridColumn colAllocationType;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit allocationTypeLookUpEdit;
		private System.Windows.Forms.BindingSource targetTypeBindingSource;
		private DevExpress.XtraBars.PopupMenu contextPopupMenu;
		private DevExpress.XtraBars.BarButtonItem deleteGridBarButton;
		private DevExpress.XtraGrid.Columns.GridColumn colBillingTaxCode;
		private DevExpress.XtraGrid.Columns.GridColumn colEntryDate1;
		private DevExpress.XtraGrid.Columns.GridColumn colReferenceNumber1;
		private DevExpress.XtraBars.BarButtonItem saveAsScheduleBarButtonItem;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
		private System.Windows.Forms.BindingSource divisionBindingSource;
		private DevExpress.XtraEditors.PanelControl panelControl4;
		private DevExpress.XtraBars.Ribbon.RibbonPage antDisbRibbonPage;
		private System.Windows.Forms.BindingSource costCentreBindingSource;
		private DevExpress.XtraGrid.Columns.GridColumn colCostCentre;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit costCentreLookUpEdit;
		private DevExpress.XtraGrid.Columns.GridColumn colDivisionID;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit divisionGridLookUpEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit disbursementButtonEdit;
		private DevExpress.XtraEditors.LabelControl labelControl9;
		private DevExpress.XtraEditors.LabelControl dueOnLabel;
		private DevExpress.XtraEditors.LabelControl labelControl7;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.LabelControl labelControl8;
		private DevExpress.XtraEditors.DateEdit originalDateEdit;
		internal DevExpress.XtraEditors.GroupControl attachmentsGroupControl;
		private DevExpress.XtraTab.XtraTabPage prepaymentTabPage;
		private DevExpress.XtraTab.XtraTabControl prepaymentsTabControl;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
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
		private DevExpress.XtraEditors.LabelControl prepaymentAccrualPeriodLabel;
		private DevExpress.XtraEditors.LabelControl prepaymentADayLabel;
		private DevExpress.XtraEditors.LabelControl prepaymentAccrualPeriodDaysAtLabel;
		private DevExpress.XtraEditors.LabelControl prepaymentTotalPeriodLabel;
		private DevExpress.XtraEditors.LabelControl prepaymentMonthsLabel;
		private DevExpress.XtraEditors.LabelControl prepaymentStartDateLabel;
		private DevExpress.XtraEditors.TextEdit dailyAmountSplitEdit;
		private DevExpress.XtraEditors.TextEdit dayEdit;
		private DevExpress.XtraEditors.TextEdit monthEdit;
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
		/// `ValidateChildren` reads `SupplierID`, `Disbursements` and `Comment` from this set, so
		/// it has to be assigned before validation runs.
		/// </summary>
		private FormattedDisbursementSet _disbursementSet { get; set; }
		private List<PrepaymentSchedule> scheduleList;
		PrepaymentController prepaymentController = new PrepaymentController();

		public event EventHandler<EventArgs<long>> TransactionCommitted;

		#region ctor

		public RecordPurchaseView()
		{
			InitializeComponent();
			// The prepayment start date defaults to the current date and time.
			startDateEdit.EditValue = DateTime.Now;
			// The memo button editor is built in code and added to the grid's repository items so
			// that grid columns can use it as an in-place editor.
			_memoButtonEdit = new RepositoryItemMemoButtonEdit();
			disbursementsGridControl.RepositoryItems.Add(_memoButtonEdit);
			labelControl1.Text = UIResources.RecordPurchaseInstructions;
			// Both dates start as now, so the due-date-not-before-transaction-date check passes
			// until the user changes one of them.
			transactionDateTimePicker.DateTime = DateTime.Now;
			dueDateEdit.DateTime = DateTime.Now;
			dailyRadioButton.CheckedChanged += dailyRadioButton_CheckedChanged;
			monthlyRadioButton.CheckedChanged += monthlyRadioButton_CheckedChanged;
			calculatePrepaymentButton.Click += calculatePrepaymentButton_Click;
			// The stage tree lookup gets its columns in code, binding the `StageName` and
			// `Description` fields of the billing stage items.
			stageTreeLookUpEdit.TreeList.Columns.AddRange(new TreeListColumn[] {
				new TreeListColumn() { Name = "Name", Caption = "Name", FieldName = "StageName",Visible = true},
				new TreeListColumn() { Name = "Description", Caption = "Description", FieldName = "Description", Visible = true },
			});
		}

		public bool EnablePrepaymentsView
		{
			// Falls back to false when the accounting service or its config is null. `_presenter`
			// itself is read without a check, so this is only usable after the presenter is
			// assigned.
			get { return _presenter.AccountingService?.GetAccountingConfig()?.EnablePrepaymentsView ?? false; }
		}

		#endregion

		/// <summary>
		/// For an `OriginalDate` change, the due date becomes the original date plus the supplier's
		/// credit days; for example, March 1 with 30 days gives March 31. Without a supplier or
		/// with null credit terms, the due date is kept.
		/// </summary>
		private void OnDisbursementSetPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "OriginalDate" && _selectedSupplier != null)
			{
				//update the Due date
				if (_selectedSupplier.CreditTermsDays != null)
				{
					dueDateEdit.EditValue = ((DateTime)originalDateEdit.EditValue).AddDays(_selectedSupplier.CreditTermsDays.Value);
				}
			}

			if (e.PropertyName == "EntryDate")
			{
				// An entry date change overwrites the original date with the transaction date. The
				// due date is then recomputed from the transaction date, for example June 10 plus
				// 14 days gives June 24.
				originalDateEdit.EditValue = (DateTime)transactionDateTimePicker.EditValue;

				if (_selectedSupplier != null)
				{
					if (_selectedSupplier.CreditTermsDays != null)
					{
						dueDateEdit.EditValue = ((DateTime)transactionDateTimePicker.EditValue).AddDays(
							_selectedSupplier.CreditTermsDays.Value);
					}
				}
			}
		}

		#region IRecordPurchaseView Members

		/// <summary>
		/// The setter links presenter and view both ways, then creates every selector. Because each
		/// selector is added to `_presenter.WorkItem`, the presenter must already carry its
		/// WorkItem.
		/// </summary>
		[CreateNew]
		public RecordPurchaseViewPresenter Presenter
		{
			set
			{
				_presenter = value;
				_presenter.View = this;

				//instantiate supplier selector
				_supplierSelector = new SupplierSelector(supplierButtonEdit);
				_presenter.WorkItem.Items.Add(_supplierSelector);
				_supplierSelector.ItemSelectionCommitted += SupplierSelector_ItemSelectionCommitted;

				//instantiate matter selector
				_matterSelector = new MatterSelector(matterButtonEdit);
				_presenter.WorkItem.Items.Add(_matterSelector);
				_matterSelector.ItemSelectionCommitted += MatterSelector_ItemSelectionCommitted;

				//instantiate disbursement selector
				_disbursementSelector = new DisbursementSelector(disbursementButtonEdit);
				// Limits the disbursement selector to the purchase context before it is
				// registered.
				_disbursementSelector.SetContextType(DisbursementType.Purchase);
				_presenter.WorkItem.Items.Add(_disbursementSelector);
				_disbursementSelector.ItemSelectionCommitted += DisbursementSelector_ItemSelectionCommitted;
				_disbursementSelector.MultipleSelectionsCommitted += DisbursementSelector_MultipleSelectionsCommitted;

				_accountSelector = new AccountSelector(accountsButtonEdit);
				_presenter.WorkItem.Items.Add(_accountSelector);
				// Each time the account selector opens, it reloads accounts for the currently
				// chosen office journal. With no journal selected, nothing is loaded and the
				// previous source journal stays.
				_accountSelector.ShowingSelector += (s, e) =>
				{
					if (officeJournalComboBox.EditValue != null)
					{
						_accountSelector.SourceJournalId = ((FormattedJournal)officeJournalComboBox.EditValue).JournalID;
						_accountSelector.LoadAccounts(((FormattedJournal)officeJournalComboBox.EditValue).JournalID, null, null);
					}
				};
				_accountSelector.ItemSelectionCommitted += AccountSelector_ItemSelectionCommitted;

				// The prepayment tab is removed, not hidden, when prepayments are disabled. This
				// check can only run here, after `_presenter` exists, because the flag comes from
				// the presenter's service.
				if (!EnablePrepaymentsView) { xtraTabControl.TabPages.Remove(prepaymentTabPage); }
			}
		}

		public bool CreditNoteMode
		{
			get { return _creditNoteMode; }
			// Forwards the flag to the presenter, so setting it before `Presenter` is assigned
			// would fail on the null `_presenter`.
			set
			{
				_creditNoteMode = value;
				_presenter.CreditNoteMode = value;
			}
		}

		#endregion

		#region Base Members

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The attachment view is created through the WorkItem's smart parts, uses the
			// "Payment" storage location and fills the attachments group. Then the presenter is
			// told the view is ready, and the contextual ribbon page is added to the main menu
			// site.
			attachmentDetailsView = _presenter.WorkItem.SmartParts.AddNew<AttachmentDetailsView>();
			attachmentDetailsView.SetStorageLocation("Payment");
			attachmentDetailsView.Dock = DockStyle.Fill;
			attachmentsGroupControl.Controls.Add(attachmentDetailsView);

			_presenter.OnViewReady();

			WorkItem.UIExtensionSites["ContextualMainMenu"].Add(antDisbRibbonPage);
		}

		// config settings
		protected override void OnApplySettings()
		{
			// A missing config, or one without a layout dictionary, is replaced by a fresh config
			// object so later reads of `_config` have something to work on.
			_config = GetViewConfig<RecordPurchaseViewConfig>();

			if (_config == null || _config.recordPurchaseViewLayouts == null)
			{
				_config = new RecordPurchaseViewConfig();
			}
		}

		protected override void OnSaveSettings()
		{
			// Serializes the current allocation grid layout to bytes and stores it under the key,
			// replacing any earlier layout for that key, then persists the whole config.
			using (var mem = new MemoryStream())
			{
				_configKey = string.IsNullOrEmpty(_configKey) ? "default" : _configKey;

				allocationGridView.SaveLayoutToStream(mem);
				_config.recordPurchaseViewLayouts[_configKey] = mem.ToArray();

				SaveViewConfig(_config);
			}
		}

		/// <summary>
		/// Every check runs even after a failure, so all field errors are shown at once. Soft
		/// warnings only run when all hard checks passed.
		/// </summary>
		public override bool ValidateChildren()
		{
			List<string> messages = new List<string>();

			ErrorProvider.ClearErrors();
			bool isValid = base.ValidateChildren();

			// A lookup can report an empty value as either null or `DBNull`, so both count as no
			// division.
			if (divisionLookUpEdit.EditValue == null || divisionLookUpEdit.EditValue == DBNull.Value)
			{
				ErrorProvider.SetError(divisionLookUpEdit, "Select a division");
				isValid = false;
			}

			if (officeJournalComboBox.EditValue == null)
			{
				ErrorProvider.SetError(officeJournalComboBox, "Select an office journal.");
				isValid = false;
			}

			if (_disbursementSet.SupplierID == null)
			{
				ErrorProvider.SetError(supplierButtonEdit, "A supplier must be selected.");
				isValid = false;
			}

			decimal amount;

			// value entered is not numeric
			if (!decimal.TryParse(amountTextBox.Text, NumberStyles.Currency, null, out amount))
			{
				ErrorProvider.SetError(amountTextBox, "Please enter a valid amount.");
				isValid = false;
			}

			// After a failed parse `amount` is 0, so this check also fires for non-numeric text.
			if (amountTextBox.EditValue == null || amount <= 0)
			{
				ErrorProvider.SetError(amountTextBox, Properties.Resources.Validation_ZeroAmountNotAllowed);
				isValid = false;
			}

			// Credit notes need neither a due date nor a supplier reference.
			if (!_creditNoteMode)
			{
				// DueDate validation
				if (dueDateEdit.EditValue == null)
				{
					ErrorProvider.SetError(dueDateEdit, "Due date must be specified");
					isValid = false;
				}
				else if (dueDateEdit.DateTime.Date < transactionDateTimePicker.DateTime.Date)
				{
					ErrorProvider.SetError(dueDateEdit, "Due date cannot be earlier than the transaction date");
					isValid = false;
				}

				if (string.IsNullOrEmpty(supplierReferenceTextEdit.Text))
				{
					ErrorProvider.SetError(supplierReferenceTextEdit, "Please enter a supplier reference number");
					isValid = false;
				}
			}


			// balancing validation 
			// difference between the transaction amount and the allocation amount is not 0
			if (CalculateTaxAndBalance() != 0)
			{
				ErrorProvider.SetError(amountTextBox, Properties.Resources.Validation_UnbalancedAllocation);
				isValid = false;
			}

			// Matter nullable validation
			foreach (FormattedDisbursement disbursement in _disbursementSet.Disbursements)
			{
				// Lines targeting an office disbursement need no matter. Every other target type
				// does, unless the line already has a `DisbursementID` other than 0.
				if (disbursement.AllocationTargetType != AllocationTargetTypes.OfficeDisbursement)
				{
					// A matter line with no matter is accepted when it already has a
					// DisbursementID other than 0.
					if (disbursement.MatterID == null && disbursement.DisbursementID == 0)
					{
						disbursement.SetPropertyError("Target", "A matter must be selected.");
						isValid = false;
					}
				}

				if (string.IsNullOrEmpty(disbursement.Description))
				{
					disbursement.SetPropertyError("Description", "Please enter a description for this transaction");
					isValid = false;
				}

				// Billing stage and disbursement category are required only when the line's matter
				// has `MandatoryStages`. A line without a matter is treated as not mandatory.
				if(disbursement.Matter?.MandatoryStages??false)
                {
					if(disbursement.BillingStage==null)
                    {
						disbursement.SetPropertyError("BillingStage", "Please specify a billing stage.");
						isValid = false;
                    }

					if (disbursement.DisbursementCategoryID == null)
					{
						disbursement.SetPropertyError("DisbursementCategoryID", "Please specify a disbursement category");
						isValid = false;
					}
				}
			}

			// Warnings are collected and shown together in one Yes/No dialog whose default is No.
			// For example, a division mismatch plus a duplicate reference gives two lines followed
			// by the question, and answering No fails validation.
			if (isValid)
			{
				// Each line with a matter is compared against the selected division's
				// `DivisionID`. Lines without a matter never trigger this warning.
				if (divisionLookUpEdit.EditValue != null &&
				    _disbursementSet.Disbursements.Any(
					    disb => disb.Matter != null && disb.Matter.DivisionID != ((FormattedAccountingDivision)divisionLookUpEdit.EditValue).DivisionID))
				{
					messages.Add("The division of the disbursement(s) you are trying to record does not match the division selected.");
				}

				// Duplicate supplier invoice (message warning)
				FormattedSupplier fSupplier = supplierButtonEdit.EditValue as FormattedSupplier;
				// The duplicate check runs only when the supplier editor holds a
				// `FormattedSupplier` and the reference is not blank. The presenter decides
				// whether a purchase with that reference may already exist.
				if (fSupplier != null && !string.IsNullOrWhiteSpace(supplierReferenceTextEdit.Text)
					&& _presenter.PurchaseMayAlreadyExists(fSupplier.SupplierID, supplierReferenceTextEdit.Text))
				{
					messages.Add(
						"Another purchase with the specified invoice number already exists for this supplier.");
				}

				if (messages.Count > 0)
				{
					string confirmationMessage =
						string.Join(Environment.NewLine, messages.ToArray()) + Environment.NewLine + Environment.NewLine +
						"Would you still like to proceed?";
					if (_presenter.ShowMessageDialog(confirmationMessage, "Purchase Division",
						MessageBoxIcon.Exclamation, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.No)
					{
						isValid = false;
					}
				}

				// A null comment is normalized to an empty string before the set is saved.
				if (string.IsNullOrEmpty(_disbursementSet.Comment)) // _disbursementSet.Comment can't be null
					_disbursementSet.Comment = string.Empty;
			}

			// The disbursement grid view is refreshed whether validation passed or not.
			disbursementGridView.RefreshData();

			return isValid;
		}

		#endregion

		#region IView members

		/// <summary>
		/// The key is the caller's `ToString()` or "default" when there is no caller. A layout is
		/// restored only when a non-null entry exists for that key.
		/// </summary>
		public void ApplyConfig(object caller)
		{
			_configKey = (caller == null ? "default" : caller.ToString());

			if (_config.recordPurchaseViewLayouts.ContainsKey(_configKey) && _config.recordPurchaseViewLayouts[_configKey] != null)
			{
				// Any failure while restoring is swallowed, so a stored layout that no longer fits
				// leaves the grid in its designed layout instead of stopping the view.
				try
				{
					using (MemoryStream mem = new MemoryStream(_config.recordPurchaseViewLayouts[_configKey]))
					{
						allocationGridView.RestoreLayoutFromStream(mem);
					}
				}
				catch 
				{
                    // possibly the user added or removed columns.
				}
			}
		}
        
		#endregion
	}
}
