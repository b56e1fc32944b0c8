/*
 * Hosts the screen that imports bank feed transactions and decides how each one is posted, with a
 * presenter doing the loading and the view handling display and checks. Each bank file reader the
 * presenter reports becomes a popup menu item that reads a file in the background. The presenter
 * pushes the parsed transactions back through OnUpdateData, which merges them into the in-memory
 * list and binds a date-sorted copy to the bank grid. Side-by-side reconciliation mode swaps grid
 * columns and panels and binds a separate journal entry list. ValidateChildren checks every
 * transaction's posting instruction against its posting method before an import can go ahead.
 */
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Constants;
using Microsoft.Practices.CompositeUI.SmartParts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting
{
	[SmartPart]
	public partial class ImportBankTransactionsView : LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView, IImportBankTransactionsView
	{
		#region Fields

		/// <summary>
		/// Every data load, dialog and status message goes through this presenter, so it must be
		/// assigned before OnLoad runs.
		/// </summary>
		ImportBankTransactionsViewPresenter _presenter;
		/// <summary>
		/// Filled by OnApplySettings, which substitutes a default instance when no stored config
		/// exists, so it is non-null after that call.
		/// </summary>
		ImportBankTransactionsViewConfig _config;
		PaymentDetailsView paymentInfoView;
		/// <summary>
		/// The full set of read transactions. The grid is bound to a sorted copy, so rows share the
		/// same objects but adding or removing grid rows does not change this list.
		/// </summary>
		BindingList<UIBankFeedTransaction> _dataList;
		/// <summary>
		/// Starts as an empty list in OnLoad and is later replaced by
		/// UpdateSideBySideJournalEntries, which shares the same instance with
		/// matchSideBySideBindingSource.
		/// </summary>
		BindingList<UISelectableJournalEntry> _journalEntries;
		/// <summary>
		/// Null means OnLoad loads no journals. A value must be set through SetContextJournalType
		/// before the view loads to have any effect.
		/// </summary>
		private JournalType? _contextJournalType = null;
		private bool loadFromFile = true;
		Point lblImportTransactionLocation;
		FormattedJournalEntry journalEntry;
		private DXMenuItem[] _menuItems;

		/// <summary>
		/// These sets are created in the constructor, and a HashSet keeps each selected row in at
		/// most one entry.
		/// </summary>
		private HashSet<UISelectableJournalEntry> _sideBySideSelectedJournalEntries;
		private HashSet<UIBankFeedTransaction> _sideBySideSelectedTransactions;
		private HashSet<string> _unbalancedAccountIds;

		#endregion

		#region Controls

		private IContainer components;
		private RibbonControl ribbonControl1;
		private RibbonPage teldevelRibbonPage;
		private RibbonPageGroup bankRibbonPageGroup;
		private BarButtonItem loadBarButton;
		protected PanelControl leftPanelControl;
		private GroupControl groupControl4;
		private LabelControl lblImportTransactions;
		private PanelControl panelControl1;
		private BarButtonItem unmatchedBarButton;
		private BarButtonItem importBarButton;
		private BarButtonItem historyBarButton;
		private GridControl cashbookGridControl;
		private GridView matchExistingGridView;
		private GridControl matchSideBySideGridControl;
		private GridView matchSideBySideGridView;
		private BindingSource matchSideBySideBindingSource;
		private BindingSource bankBindingSource;
		private GridColumn colDescription;
		private GridColumn colAmount;
		private BindingSource billingStatusBindingSource;
		private BindingSource taxCodeBindingSource;
		private RepositoryItemLookUpEdit billingStatusLookUpEdit;
		private RepositoryItemLookUpEdit taxCodeLookUpEdit;
		private BindingSource journalBindingSource;
		private RepositoryItemButtonEdit matterButtonEdit;
		private RepositoryItemButtonEdit accountButtonEdit;
		private RepositoryItemLookUpEdit allocationTypeLookUpEdit;
		private BindingSource allocationTypeBindingSource;
		private PopupMenu loadDataPopupMenu;
		private GridControl bankGridControl;
		private GridView bankGridView;
		private GridColumn colBankDate;
		private GridColumn colBankAmount;
		private RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
		private RepositoryItemLookUpEdit repositoryItemLookUpEdit2;
		private RepositoryItemLookUpEdit repositoryItemLookUpEdit3;
		private RepositoryItemButtonEdit repositoryItemButtonEdit1;
		private RepositoryItemButtonEdit repositoryItemButtonEdit2;
		private GridColumn colBankDescription;
		private TextEdit lastImportedTextEdit;
		private LabelControl lblLastImportedTo;
		private GridColumn colPostingMethod;
		private RepositoryItemCheckEdit matchedGridCheckEdit;
		private GridColumn colDate;
		private GridColumn colOtherEntityName;
		private RepositoryItemHyperLinkEdit editTransactionLinkEdit;
		private GridColumn colViewDetails;
		private RepositoryItemHyperLinkEdit viewExistingLinkEdit;
		private GridColumn colType;
		private SplitContainerControl splitContainerControl1;
		private LabelControl labelControl8;
		private BindingSource cashbookBindingSource;
		protected BindingSource allocationBindingSource;
		private PanelControl newPostingPanel;
		private GroupControl postnewPaymentDetailsGroupControl;
		private LabelControl postNewReasonLabel;
		private LabelControl postNewTargetTypeLabel;
		private GridControl postNewGridControl;
		private GridView postNewGridView;
		private BindingSource postNewBindingSource;
		private GridColumn colAllocationTargetType;
		private GridColumn colAllocatedTo;
		private GridColumn colAllocationDescription;
		private GridColumn colAllocationAmount;
		private LookUpEdit allocationLookUpEdit;
		private SimpleButton advancedButton;
		private TextEdit postNewReasonTextEdit;
		private RepositoryItemLookUpEdit postingMethodLookUpEdit;
		private BindingSource postingActionBindingSource;
		private GridColumn colPaymentReference;
		private GridColumn colConfidence;
		private GridColumn colSelect;
		private RepositoryItemCheckEdit matchGridCheckEdit;
		private BindingSource cashAccountBindingSource;
		private BindingSource divisionBindingSource;
		private GridColumn colReference;
		private GridColumn colOtherEntityName1;
		private GridColumn colPaymentReference1;
		private GridColumn colPaymentMethodType;
		private BindingSource paymentMethodTypeBindingSource;
		private RepositoryItemLookUpEdit paymentMethodTypeLookUpEdit;
		private LabelControl postNewTargetAllocationLabel;
		private ButtonEdit postNewTargetAllocationMatterButtonEdit;
		private ButtonEdit postNewTargetAllocationInvoiceButtonEdit;
		private GridColumn colAccount;
		private GridColumn colJournal;
		private PanelControl panelControl2;
		private PanelControl panelControl3;
		private GridColumn colBankTransactionType;
		private LabelControl postNewPayToLabel;
		private ButtonEdit postNewPayToButtonEdit;
		private BindingSource transactionBindingSource;
		private PanelControl lodgementPanel;
		private PanelControl skipPanel;
		private LabelControl labelControl3;
		private MemoEdit allocationMemoEdit;
		private LabelControl labelControl4;
		private LabelControl labelControl6;
		private LabelControl skipLabelControl;
		private LabelControl skipReasonLabelControl;
		private SimpleButton advancedLodgementButton;
		private LookUpEdit lodgementTypeLookUpEdit;
		private BindingSource lodgementTypesBindingSource;
		private BindingSource lodgementBindingSource;
		private GroupControl newPostingGroupControl;
		private GroupControl cashbookGridGroupControl;
		private GroupControl lodgementGroupControl;
		private GroupControl skipGroupControl;
		private BarButtonItem printListingBarButtonItem;
		private RepositoryItemLookUpEdit journalItemLookUpEdit;
		private GridColumn colBankCode;
		private GridColumn colAccountNumber;
		private GridColumn colMatched;
		private GridColumn colUnMatchedId;
		private RepositoryItemCheckEdit matchedSbsGridCheckEdit;
		private GridColumn colSbsMatched;
		private GridColumn colSbsEntryDate;
		private GridColumn colSbsTransactionReference;
		private GridColumn colSbsPaymentReference;
		private GridColumn colSbsOtherParty;
		private GridColumn colSbsDescription;
		private GridColumn colSbsTransactionCredit;
		private GridColumn colSbsTransactionDebit;
		private GridColumn colSbsMatterNumbers;
		private GridColumn colSbsAccountCodes;
		private GroupControl matchSideBySideGroupControl;
		private PanelControl matchSideBySidePanelControl;
		private PanelControl matchSideBySideSummaryPanelControl;
		private LabelControl lblSbsMatchBalance;
		private LabelControl lblSbsMatchBankTotal;
		private LabelControl lblSbsMatchCashbookTotal;
		private LabelControl txtSbsMatchBalance;
		private LabelControl txtSbsMatchBankTotal;
		private LabelControl txtSbsMatchCashbookTotal;

		#endregion

		#region Design
		/// <summary>
		/// The designer controls must exist before the context menu items are built and before the
		/// handlers and sizes below refer to them.
		/// </summary>
		public ImportBankTransactionsView()
		{
			InitializeComponent();

			initializeBankViewContextMenuItems();

			_sideBySideSelectedJournalEntries = new HashSet<UISelectableJournalEntry>();

			_sideBySideSelectedTransactions = new HashSet<UIBankFeedTransaction>();

			_unbalancedAccountIds = new HashSet<string>();

			// Leaves a 44 pixel margin inside skipPanel and fixes the label height at 13.
			skipReasonLabelControl.Size = new Size(skipPanel.Width - 44, 13);

			// Import is enabled only while the grid has rows. Because this runs on
			// DataSourceChanged, it updates each time OnUpdateData rebinds the grid.
			bankBindingSource.DataSourceChanged += (e, s) =>
			{
				importBarButton.Enabled = bankBindingSource.Count > 0;
			};
		}
		#endregion

		#region Event overrides and handlers

		/// <summary>
		/// Base loading runs first, then the presenter is told the view is ready, and only after
		/// that are the selectors, lookups and background reads set up.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// tell the presenter the view's loaded...
			_presenter.OnViewReady();

			#region Initialize UI elements that have to happen once the view is loaded

			lblImportTransactionLocation = lblImportTransactions.Location;

			// Adds the ribbon page to the shell's contextual main menu site, so the load, import
			// and history buttons appear there.
			WorkItem.UIExtensionSites["ContextualMainMenu"].Add<RibbonPage>(teldevelRibbonPage);

			// Both matter selectors share one handler. That handler only writes to the post-new
			// matter edit, and only when the focused transaction uses the New posting method.
			var matterSelector = new MatterSelector(matterButtonEdit);
			matterSelector.ItemSelectionCommitted += MatterSelector_ItemSelectionCommitted;
			WorkItem.Items.Add(matterSelector);

			matterSelector = new MatterSelector(postNewTargetAllocationMatterButtonEdit);
			matterSelector.ItemSelectionCommitted += MatterSelector_ItemSelectionCommitted;
			WorkItem.Items.Add(matterSelector);

			var invoiceSelector = new InvoiceSelector(postNewTargetAllocationInvoiceButtonEdit);
			invoiceSelector.ItemSelectionCommitted += invoiceSelector_ItemSelectionCommitted;
			WorkItem.Items.Add(invoiceSelector);

			var accountSelector = new AccountSelector(accountButtonEdit);
			accountSelector.ItemSelectionCommitted += AccountSelector_ItemSelectionCommitted;
			WorkItem.Items.Add(accountSelector);

			// Registered without a selection handler, so the chosen entity is only read back
			// through postNewPayToButtonEdit.Text.
			var entitySelector = new EntitySelector(postNewPayToButtonEdit);
			WorkItem.Items.Add(entitySelector);

			// The AllType value is removed so it cannot be offered as a billing status.
			billingStatusBindingSource.DataSource =
			EnumUtils.ToBindingList<BillingStatusType, BillingStatusTypeInfo>().Where(t => t.Value != (short)BillingStatusType.AllType).ToList();
			paymentMethodTypeBindingSource.DataSource = EnumUtils.ToBindingList<PaymentMethodType, PaymentMethodTypeInfo>();
			
			// Reports readers back through the reader overload of OnUpdateLookUp, which builds the
			// load menu.
			_presenter.LoadBankTransactionReaders();

			// The presenter fills this local by reference on a worker thread. The continuation is
			// scheduled on the UI synchronization context, so the binding happens on the UI
			// thread. It runs even if the read faulted, and then binds whatever value the local
			// holds, which may be null.
			List<TaxCode> taxCodes = null;
			Task.Factory.StartNew(() => _presenter.ReadListData(ref taxCodes)).ContinueWith((task) =>
			{
				taxCodeBindingSource.DataSource = taxCodes;

			}, TaskScheduler.FromCurrentSynchronizationContext());

			// The text box is left unchanged when no last-import date comes back, and a returned
			// date is shown as day-month-year with dashes.
			DateTime? lastImportedTo = null;
			Task.Factory.StartNew(() => _presenter.GetLastImportedToDate(ref lastImportedTo)).ContinueWith((task) =>
			{
				if (lastImportedTo.HasValue)
				{
					lastImportedTextEdit.Text = lastImportedTo.Value.ToString("dd-MM-yyyy");
				}

			}, TaskScheduler.FromCurrentSynchronizationContext());


			lodgementTypesBindingSource.DataSource = EnumUtils.ToBindingList<LodgementType, LodgementTypeInfo>();

			#endregion
			if (_contextJournalType != null)
			{
				_presenter.LoadJournals(_contextJournalType);
			}
			// Reset to an empty list here, so side-by-side code that runs before the presenter
			// supplies entries sees an empty list and not null.
			_journalEntries = new BindingList<UISelectableJournalEntry>();
		}

		/// <summary>
		/// Runs when settings are applied. Using a fresh default config means the rest of the view
		/// never has to check _config for null.
		/// </summary>
		protected override void OnApplySettings()
		{
			_config = GetViewConfig<ImportBankTransactionsViewConfig>();
			if (_config == null)
			{
				_config = new ImportBankTransactionsViewConfig();
			}
		}

		protected override void OnSaveSettings()
		{
		}

		#endregion

		public void SetContextJournalType(JournalType? journalType)
		{
			_contextJournalType = journalType;
		}

		#region IImportBankTransactionsView Members

		/// <summary>
		/// Adds one menu item for each reader. Every handler captures its own reader, so clicking
		/// an item reads the file with that reader's ID.
		/// </summary>
		void IImportBankTransactionsView.OnUpdateLookUp(IList<IBankTransactionReader> list)
		{
			foreach (var reader in list)
			{
				BarButtonItem item = new BarButtonItem { Caption = reader.Name };
				// This async lambda becomes an async void event handler. The finally block hides
				// the loading panel whether ReadBankFile completes or throws.
				item.ItemClick += async (s, e) =>
					{
						try
						{
							this.bankGridView.ShowLoadingPanel();
							await _presenter.ReadBankFile(reader.ID);
						}
						finally
						{
							this.bankGridView.HideLoadingPanel();
						}
					};

				loadDataPopupMenu.AddItem(item);
			}
		}

		void IImportBankTransactionsView.OnUpdateLookUp(IList<Account> accounts)
		{
		}
		void IImportBankTransactionsView.OnUpdateLookUp(IList<FormattedAccountingDivision> divisions)
		{
			divisionBindingSource.DataSource = divisions;
		}

		/// <summary>
		/// The posting action choices are rebuilt from the enum each time a journal list arrives,
		/// together with the journal binding.
		/// </summary>
		void IImportBankTransactionsView.OnUpdateLookUp(IList<FormattedJournal> journals)
		{
			postingActionBindingSource.DataSource = EnumUtils.ToBindingList<BankPostingAction, BankPostingActionInfo>();
			journalBindingSource.DataSource = journals;
		}
		/// <summary>
		/// A null or empty batch is ignored, so an empty read never clears the rows already shown.
		/// </summary>
		void IImportBankTransactionsView.OnUpdateData(BindingList<UIBankFeedTransaction> bankTransactions, bool appendToList)
		{
			if (bankTransactions == null || !bankTransactions.Any())
			{
				return;
			}


			// Appending builds a new list of the old rows followed by the new ones, so 3 existing
			// plus 2 read gives 5. Without append, or when nothing is loaded yet, the batch
			// replaces the list.
			if (appendToList && _dataList != null)
			{
				_dataList = new BindingList<UIBankFeedTransaction>(_dataList.ToList()
                .Concat(bankTransactions).ToList());
			}
			else
				_dataList = bankTransactions;

			// The grid gets a date-ordered copy. OrderBy is stable, so transactions with the same
			// date keep their read order.
			bankBindingSource.DataSource = _dataList.OrderBy(i => i.Date).ToList();

			// A null SideBySideReconciliation setting counts as false, so balances are
			// recalculated only when the setting is explicitly true.
			if (_presenter.SideBySideReconciliation.GetValueOrDefault())
				resetSideBySideTransactionsBalance(_dataList.ToList());
		}

		/// <summary>
		/// Always hides the new posting, lodgement and cashbook panels. The skip panel appears
		/// exactly when the side-by-side panel does not.
		/// </summary>
		private void ShowMatchSideBySideGroup(bool show)
		{
			matchSideBySideGroupControl.Visible = show;
			newPostingGroupControl.Visible = lodgementGroupControl.Visible = cashbookGridGroupControl.Visible = false;
			skipGroupControl.Visible = !show;
		}

		void IImportBankTransactionsView.UpdateSideBySideJournalEntries(BindingList<UISelectableJournalEntry> journalEntries)
		{
			// The field and the binding source hold the same list, so selections made in the grid
			// are visible through _journalEntries.
			matchSideBySideBindingSource.DataSource = _journalEntries = journalEntries;
		}

		/// <summary>
		/// While current differs from total a running count is shown, for example "Imported 4 of
		/// 10...". At 10 of 10 the completion text is shown. At 0 of 0 no message is shown.
		/// </summary>
		void IImportBankTransactionsView.OnUpdateProgress(int current, int total)
		{
			if (current != total)
			{
				_presenter.ShowStatusMessage(String.Format("Imported {0} of {1}...", current, total), StatusMessageType.Information);
			}
			else
			{
				if (current != 0)
				{
					_presenter.ShowStatusMessage(String.Format("Completed importing {0} entries", current), StatusMessageType.Information);

					// The delay continuation runs off the UI thread, so clearing the message is
					// marshalled back through Invoke.
					Task.Delay(3000) // time this out in the next 3s...
						.ContinueWith(t => this.Invoke(new Action(() =>
						{
							_presenter.ShowStatusMessage(null, StatusMessageType.None); // remove the message
						})));
				}
			}
		}

		#endregion

		#region Methods
		/// <summary>
		/// In side-by-side mode the matched checkbox column replaces the posting method column, and
		/// the panels switch to the side-by-side group.
		/// </summary>
		public void UpdateBankTXGridForSideBySideReconciliation(bool active)
		{
			colMatched.Visible = active;
			colPostingMethod.Visible = !active;
			ShowMatchSideBySideGroup(active);
		}

		/// <summary>
		/// The base control validation result is carried forward. An empty transaction list returns
		/// false at once without showing the dialog.
		/// </summary>
		public override bool ValidateChildren()
		{
			bool isValid = base.ValidateChildren();
			if (_dataList.Count == 0)
			{
				return false;
			}
			// Errors left from an earlier pass are cleared on every transaction before checking,
			// so only current problems stay flagged. Posting methods other than New, Matched and
			// Lodgement are not checked.
			_dataList.ForEach(tx =>
			{
				tx.ClearErrors();
				if (tx.PostingMethod == BankPostingAction.New)
				{
					if (tx.NewPosting == null)
					{
						isValid = false;
						tx.SetEntityError("Posting instruction not specified");
					}
				}
				else if (tx.PostingMethod == BankPostingAction.Matched)
				{
					// Casting to long? makes FirstOrDefault return null when nothing is selected,
					// instead of a default ID of 0 that would look like a real selection.
					if (tx.GetExistingMatchesBindingList().Where(e => e.IsSelected).Select(e => (long?)e.JournalEntryID).FirstOrDefault() == null)
					{
						isValid = false;
						tx.SetEntityError("No transaction selected");
					}
				}
				else if (tx.PostingMethod == BankPostingAction.Lodgement)
				{
					if (tx.LodgementUpdate == null)
					{
						isValid = false;
						tx.SetEntityError("Lodgement instruction not specified");
					}
				}
			});

			// Refreshes the grid rows so the entity errors set above become visible.
			bankBindingSource.ResetBindings(false);

			if (!isValid)
			{
				// Shown once per validation pass, however many transactions failed.
				_presenter.ShowMessageDialog("One or more transaction is not filled in correctly. Please fill in all the required fields.",
					"Validation Error",
					MessageBoxIcon.Exclamation, MessageBoxButtons.OK);

			}

			return isValid;
		}

		/// <summary>
		/// Flags each missing field on its own control so the user sees every problem at once. The
		/// result is true only when no error was recorded.
		/// </summary>
		bool ValidatePostNew()
		{
			ErrorProvider.ClearErrors();

			if (string.IsNullOrEmpty(postNewPayToButtonEdit.Text)) ErrorProvider.SetError(postNewPayToButtonEdit, "Please enter the 'Pay to' value");
			if (allocationLookUpEdit.EditValue == null)
			{
				ErrorProvider.SetError(allocationLookUpEdit, "Please enter the target type");
			}
			if (allocationLookUpEdit.EditValue != null)
			{
				// EditValue is turned into a string and parsed as an AllocationTargetTypes value,
				// which accepts either the member name or its numeric text.
				AllocationTargetTypes targetType = (AllocationTargetTypes)System.Enum.Parse(typeof(AllocationTargetTypes), (allocationLookUpEdit.EditValue).ToString());
				// Only MatterCredits and Invoice need a target. Other target types pass once the
				// pay-to and target type fields are filled in.
				if (targetType == AllocationTargetTypes.MatterCredits)
				{
					if (postNewTargetAllocationMatterButtonEdit.EditValue == null) ErrorProvider.SetError(postNewTargetAllocationMatterButtonEdit, "Please enter the target matter for the allocation");
				}
				else if (targetType == AllocationTargetTypes.Invoice)
				{
					if (postNewTargetAllocationInvoiceButtonEdit.EditValue == null) ErrorProvider.SetError(postNewTargetAllocationInvoiceButtonEdit, "Please enter the target invoice for the allocation");
				}
			}
			return !ErrorProvider.HasErrors;
		}

		private void AccountSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
		{
		}

		/// <summary>
		/// Uses whichever bank grid row has focus. If the selected item is not a FormattedMatter,
		/// selectedMatter is null and a New transaction's matter edit is cleared.
		/// </summary>
		private void MatterSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
		{
			var selectedMatter = e.SelectedItem as FormattedMatter;
			var transaction = this.bankGridView.GetRow(bankGridView.FocusedRowHandle) as UIBankFeedTransaction;
			var postingMethod = transaction.PostingMethod;
			if (postingMethod == BankPostingAction.New)
			{
				this.postNewTargetAllocationMatterButtonEdit.EditValue = selectedMatter;
			}
		}

		/// <summary>
		/// A null target type is treated as MatterCredits, so the matter editor shows by default.
		/// Any other target type shows the invoice editor.
		/// </summary>
		private void allocationLookUpEdit_EditValueChanged(object sender, EventArgs e)
		{
			AllocationTargetTypes targetType = AllocationTargetTypes.MatterCredits;
			if (allocationLookUpEdit.EditValue != null)
			{
				targetType = (AllocationTargetTypes)System.Enum.Parse(typeof(AllocationTargetTypes), (allocationLookUpEdit.EditValue).ToString());
			}
			if (targetType == AllocationTargetTypes.MatterCredits)
			{
				// Keeps the current value only if it is already a matter, and drops any value of
				// another type before the editor is shown.
				if (!(postNewTargetAllocationMatterButtonEdit.EditValue is FormattedMatter)) postNewTargetAllocationMatterButtonEdit.EditValue = null;
				postNewTargetAllocationMatterButtonEdit.Visible = true;
				postNewTargetAllocationInvoiceButtonEdit.Visible = false;
			}
			else
			{
				// The same rule applies to the invoice editor: only a FormattedInvoice value is
				// kept when this editor is shown.
				if (!(postNewTargetAllocationInvoiceButtonEdit.EditValue is FormattedInvoice)) postNewTargetAllocationInvoiceButtonEdit.EditValue = null;
				postNewTargetAllocationMatterButtonEdit.Visible = false;
				postNewTargetAllocationInvoiceButtonEdit.Visible = true;
			}
		}

		#endregion
	}
}
