/*
 * Shows a matter's controlled-money accounts in an upper grid and the selected account's ledger
 * entries in a lower grid. Ribbon commands and grid events are passed on to the presenter. The
 * presenter is injected through the Presenter setter, which links it back to the view. The
 * presenter pushes data in through the UpdateData and UpdateLookUp methods. Changing the selected
 * account, or pressing Search, calls LoadTransactions with an optional date range. OnApplySettings
 * must set config before OnLoad restores the saved layouts of both grids, and OnSaveSettings
 * writes those layouts back into the same config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO;
using DevExpress.XtraBars.Ribbon;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTab;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI.UIElements;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.Accounting.Interface.Constants;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using LANBEREX.Infrastructure.Library.DataTypes;


namespace LANBEREX.SmartClient.Accounting.Views
{
	[SmartPart]
	public class MatterControlledMoneyView : BaseView, IMatterControlledMoneyView, IRibbonTabPageView
	{
		/// <summary>
		/// Set only through the Presenter setter. Every handler and OnLoad dereference it, so the
		/// view cannot work before injection.
		/// </summary>
		private MatterControlledMoneyViewPresenter _presenter;
		/// <summary>
		/// Stays null until OnApplySettings runs. It holds both grids' serialized layouts between
		/// sessions.
		/// </summary>
		private MatterControlledMoneyViewConfig config;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.GroupControl mainGroupControl;
		private System.Windows.Forms.Panel gridPanel;
		private DevExpress.XtraEditors.CheckEdit dateCriteriaCheckBox;
		private DevExpress.XtraEditors.SimpleButton searchButton;
		private DevExpress.XtraGrid.GridControl ledgerGridControl;
		private System.Windows.Forms.BindingSource ledgerEntryBindingSource;
		private DevExpress.XtraGrid.Views.Grid.GridView disbursementGridView;
		private DevExpress.XtraGrid.Columns.GridColumn colReferenceNumber;
		private DevExpress.XtraGrid.Columns.GridColumn colTitle;
		private DevExpress.XtraGrid.Columns.GridColumn colLineTotal;
		private DevExpress.XtraGrid.Views.Grid.GridView ledgerGridView;
		private DevExpress.XtraGrid.Columns.GridColumn colEntryDate;
		private DevExpress.XtraGrid.Columns.GridColumn colLedgerEntryID;
		private DevExpress.XtraGrid.Columns.GridColumn colDescription;
		private DevExpress.XtraGrid.Columns.GridColumn colDebit;
		private DevExpress.XtraGrid.Columns.GridColumn colCredit;
		private System.Windows.Forms.Panel dateCriteriaPanel;
		private DevExpress.XtraEditors.DateEdit entryDatePicker2;
		private DevExpress.XtraEditors.DateEdit entryDatePicker1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.BindingSource controlledMoneyLedgerBindingSource;
		private DevExpress.XtraGrid.GridControl ledgersGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.Columns.GridColumn colFinancialInstitution;
		private DevExpress.XtraGrid.Columns.GridColumn colAccountName;
		private DevExpress.XtraGrid.Columns.GridColumn colBSBCode;
		private DevExpress.XtraGrid.Columns.GridColumn colAccountNumber;
		private DevExpress.XtraGrid.Columns.GridColumn colLedgerStatus;
		private DevExpress.XtraBars.Ribbon.RibbonControl controlledMoneyRibbonControl;
		private DevExpress.XtraBars.Ribbon.RibbonPage controlledMoneyRibbonPage;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup controlledMoneyRibbonPageGroup;
		private DevExpress.XtraBars.BarButtonItem recordTransactionBarButton;
		private DevExpress.XtraBars.BarCheckItem tabBarCheckItem;
		private DevExpress.XtraBars.BarButtonItem reverseBarButton;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup commonRibbonPageGroup;
		private DevExpress.XtraBars.BarButtonItem newAccountBarButton;
		private DevExpress.XtraBars.Ribbon.RibbonPage commonRibbonPage;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit accountStatusLookUpEdit;
		private System.Windows.Forms.BindingSource accountStatusBindingSource;
		private DevExpress.XtraGrid.Columns.GridColumn colEditButton;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit editItemButton;
		private DevExpress.XtraBars.BarButtonItem printLedgerButton;
		private DevExpress.XtraGrid.Columns.GridColumn colCurrentBalance;
		private DevExpress.XtraBars.BarButtonItem refreshBarButton;
		private DevExpress.XtraGrid.Columns.GridColumn colOtherEntityDescription;
		private DevExpress.XtraGrid.Columns.GridColumn colAuthorisedBy;
		private DevExpress.XtraGrid.Columns.GridColumn colAccountType;
		private DevExpress.XtraBars.BarSubItem newOrLinkBarSubItem;
		private DevExpress.XtraBars.BarButtonItem barButtonItem1;
		private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn;
		private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
		private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn;
		private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy;
		private DevExpress.XtraGrid.Columns.GridColumn colCreatedOn1;
		private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy1;
		private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedOn1;
		private DevExpress.XtraGrid.Columns.GridColumn colLastUpdatedBy1;
		private DevExpress.XtraGrid.Columns.GridColumn colTransactionLabel;
		private DevExpress.XtraEditors.Repository.RepositoryItemTokenEdit labelTokenEdit;
		private DevExpress.XtraGrid.Columns.GridColumn colRunningTotal;
		private DevExpress.XtraGrid.Columns.GridColumn colStorageID;
		private RepositoryItemAttachmentLink attachmentItemHyperLinkEdit;

		#region Public Properties

		/// <summary>
		/// ObjectBuilder creates a new presenter instance when it builds the view. The property is
		/// write-only.
		/// </summary>
		[Microsoft.Practices.ObjectBuilder.CreateNew]
		public MatterControlledMoneyViewPresenter Presenter
		{
			set
			{
				// Sets the back-reference so the presenter can call the IMatterControlledMoneyView
				// methods on this view.
				_presenter = value; _presenter.View = this;
			}
		}

		#endregion

		#region Constructors

		public MatterControlledMoneyView()
		{
			InitializeComponent();

			// Replaces the designer captions with the localized resource strings.
			controlledMoneyRibbonPage.Text = SelbeRa.Accounting.Resources.UIResources.ControlledMonies;
			commonRibbonPage.Text = SelbeRa.Accounting.Resources.UIResources.ControlledMonies;
			newAccountBarButton.Caption = SelbeRa.Accounting.Resources.UIResources.ControlledMoniesNewAccount;
			// Binds the date panel's Enabled state to the checkbox, so the pickers are usable only
			// while date filtering is on. OnSearchInvoked and printLedgerButton_ItemClick check
			// the same checkbox before reading the pickers.
			dateCriteriaPanel.DataBindings.Add("Enabled", dateCriteriaCheckBox, "Checked");
		}

		#endregion

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Runs before AccountingConfig is read on the next line.
			_presenter.OnViewReady();

			// The default lower bound is the financial-year start that DateUtils derives from the
			// configured start month and today. The upper bound is today at midnight.
			entryDatePicker1.DateTime = DateUtils.FinancialYearStart(_presenter.AccountingConfig.FinancialYearStart.Month, DateTime.Today);
			entryDatePicker2.DateTime = DateTime.Today;
			// Forwards the attachment editor's OpenAttachment event to the presenter with the
			// attachment's Uri.
			attachmentItemHyperLinkEdit.OpenAttachment += (s, b) => _presenter.OpenAttachment(b.Uri);

			// An unreadable or incompatible saved layout is swallowed, so the grid keeps its
			// designer layout instead of failing the load.
			if (config.AccountViewLayout != null)
			{
				try
				{
					gridView1.RestoreLayoutFromStream(new MemoryStream(config.AccountViewLayout));
				}
				catch { }
			}
			if (config.LedgerViewLayout != null)
			{
				try
				{
					ledgerGridView.RestoreLayoutFromStream(new MemoryStream(config.LedgerViewLayout));
				}
				catch { }
			}
		}

		#region IMatterControlledMoneyView implementation

		void IMatterControlledMoneyView.UpdateView(FormattedMatter matter)
		{
			// A MatterID of 0 disables this view's ribbon tab item.
			tabBarCheckItem.Enabled = (matter.MatterID != 0);
		}

		void IMatterControlledMoneyView.UpdateData(IList<FormattedControlledMoneyLedger> controlledMoneyLedgers)
		{
			// Replacing the data source moves the current row, which raises CurrentChanged. That
			// handler then loads the transactions of the newly selected account.
			controlledMoneyLedgerBindingSource.DataSource = controlledMoneyLedgers;
		}

		/// <summary>
		/// The ledger argument is not used; only the entries are bound.
		/// </summary>
		void IMatterControlledMoneyView.UpdateData(FormattedControlledMoneyLedger controlledMoneyLedger, IList<FormattedLedgerEntry> ledgerEntries)
		{
			ledgerEntryBindingSource.DataSource = ledgerEntries;
		}

		void IMatterControlledMoneyView.UpdateLookUp(IList<AccountStatusTypeInfo> accountStatuses, IList<UILabel> labels)
		{
			accountStatusBindingSource.DataSource = accountStatuses;
			// Tokens are rebuilt from scratch and sorted by Name. Each token's value is its
			// LabelID, so the label cell's edit value is a comma-separated list of IDs, which
			// LedgerGridView_ValidatingEditor parses back.
			labelTokenEdit.Tokens.Clear();

			foreach (var it in (from lb in labels
								orderby lb.Name
								select lb))
			{
				labelTokenEdit.Tokens.Add(new DevExpress.XtraEditors.TokenEditToken(it.Name, it.LabelID));
			}
		}

		#endregion

		#region IRibbonTabPageView Members

		public DevExpress.XtraBars.BarCheckItem TabBarItem
		{
			get { return tabBarCheckItem; }
		}

		public void OnPageActivate()
		{
			// Shows this view's ribbon group in the shared contextual tab and then loads the
			// ledgers. OnPageDeactivate removes the same group, so the two calls must stay paired.
			_presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Add(controlledMoneyRibbonPageGroup);
			_presenter.LoadControlledMoneyLedgers();
		}

		public void OnPageDeactivate()
		{
			_presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Remove(controlledMoneyRibbonPageGroup);
		}

		public void OnPageLoad()
		{
		}

		#endregion

		#region Event Handlers

		private void newAccountBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// false asks for a new account. useExistingBarButtonItem_ItemClick passes true to link
			// an existing one.
			_presenter.CreateAccount(false);
		}

		private void recordTransactionBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Current is null when the account list is empty, and then nothing happens.
			FormattedControlledMoneyLedger ledger = (FormattedControlledMoneyLedger)controlledMoneyLedgerBindingSource.Current;
			if (ledger == null)
			{
				return;
			}
			_presenter.RecordTransaction(ledger);
		}

		private void reverseBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			FormattedLedgerEntry entry = (FormattedLedgerEntry)ledgerEntryBindingSource.Current;
			// Reversal needs the entry's journal entry, because it is identified by that entry's
			// TransactionID.
			if (entry == null || entry.JournalEntry == null)
			{
				return;
			}
			_presenter.ReverseTransaction(entry.JournalEntry.TransactionID);
		}

		/// <summary>
		/// Selecting a different account reloads its entries using the current date criteria.
		/// </summary>
		private void controlledMoneyLedgerBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			OnSearchInvoked();
		}

		private void searchButton_Click(object sender, EventArgs e)
		{
			OnSearchInvoked();
		}

		private void OnSearchInvoked()
		{
			FormattedControlledMoneyLedger ledger = controlledMoneyLedgerBindingSource.Current as FormattedControlledMoneyLedger;
			if (ledger == null)
			{
				return;
			}

			// Both dates stay null when the checkbox is off, which asks for entries without a date
			// range. Otherwise the picker values are passed as they are, including any time of
			// day.
			DateTime? fromDate = null;
			DateTime? toDate = null;
			if (dateCriteriaCheckBox.Checked)
			{
				fromDate = entryDatePicker1.DateTime;
				toDate = entryDatePicker2.DateTime;
			}

			_presenter.LoadTransactions(ledger, fromDate, toDate);
		}

		private void editItemButton_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			var ledger = controlledMoneyLedgerBindingSource.Current as FormattedControlledMoneyLedger;

			if (ledger == null)
				return;

			_presenter.EditAccount(ledger);
		}

		private void ledgerGridView_DoubleClick(object sender, EventArgs e)
		{
			// GetRow returns null when no row is focused, so the null check guards against that
			// case.
			FormattedLedgerEntry entry = (FormattedLedgerEntry)ledgerGridView.GetRow(ledgerGridView.FocusedRowHandle);
			if (entry != null)
			{
				_presenter.PrintTransactionNote(entry);
			}
		}

		private void printLedgerButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			FormattedControlledMoneyLedger ledger = controlledMoneyLedgerBindingSource.Current as FormattedControlledMoneyLedger;
			if (ledger == null)
			{
				return;
			}
			// Uses the same criteria as OnSearchInvoked, packed as a Range instead of two nullable
			// dates.
			Range<DateTime>? dateRange = null;
			if (dateCriteriaCheckBox.Checked)
			{
				dateRange = new Range<DateTime>(entryDatePicker1.DateTime, entryDatePicker2.DateTime);
			}
			_presenter.PrintLedger(ledger, dateRange);
		}

		private void refreshBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			_presenter.Reload();
		}

		private void useExistingBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			_presenter.CreateAccount(true);
		}

		private void LedgerGridView_ShowingEditor(object sender, CancelEventArgs e)
		{
			// Only the label and attachment columns can open an editor. Every other column is
			// cancelled here, whatever its own AllowEdit setting.
			e.Cancel = ledgerGridView.FocusedColumn != colTransactionLabel && ledgerGridView.FocusedColumn != colStorageID;
		}

		private void LedgerGridView_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
		{
			// When the grid's edit form is used, its event args name the column. Otherwise the
			// focused column is the one being edited.
			var column = (e as DevExpress.XtraGrid.Views.Grid.EditFormValidateEditorEventArgs)?.Column ?? ledgerGridView.FocusedColumn;

			if (column == colTransactionLabel)
			{

				var row = ledgerGridView.GetRow(ledgerGridView.FocusedRowHandle) as FormattedLedgerEntry;
				// The token value "3,17" becomes [3, 17]. A null, empty or whitespace value
				// becomes an empty array, which clears the labels. long.Parse throws on any part
				// that is not a number.
				long[] labels = e.Value != null && !string.IsNullOrWhiteSpace((string)e.Value)
						? ((string)e.Value).Split(',').Select(lb => long.Parse(lb)).ToArray()
						: new long[0];
				_presenter.UpdateTransactionLabel(row, labels);
			}
		}



		private void LedgerGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			if (e.Column == colTransactionLabel)
			{
				if (!(e.Column.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemTokenEdit)) return;

				// Reads the token editor's laid-out row count for this cell from the grid's view
				// info.
				var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
				var viewInfo = view.GetViewInfo();
				var cellInfo = viewInfo.GetGridCellInfo(e.RowHandle, e.Column);

				var tokenEditCoreViewInfo = cellInfo.ViewInfo as DevExpress.XtraEditors.ViewInfo.TokenEditViewInfo;
				int rowCount = tokenEditCoreViewInfo.RowCount;
				// Once any cell's tokens wrap onto more than one row, auto height is switched on
				// for the view and for the shared editor. Nothing in this handler switches it off
				// again.
				if (rowCount > 1)
				{
					view.OptionsView.RowAutoHeight = true;
					e.Column.ColumnEdit.AutoHeight = true;
				}
			}
		}

		private void ledgerGridView_CustomSummaryCalculate(object sender, DevExpress.Data.CustomSummaryEventArgs e)
		{
			// The footer shows the running balance of the last entry in the order the running
			// balances are worked out in, which is the account balance.
			if (e.IsTotalSummary && e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
			{
				// Sorts by the date part and then by CreatedOn, independent of how the grid itself
				// is sorted. For example, two entries on 1 Mar with balances 100 and 80, where the
				// 80 was created later, give a footer of 80. An empty list gives null.
				var last = ledgerEntryBindingSource.List.OfType<FormattedLedgerEntry>().OrderBy(le => le.EntryDate.Date).ThenBy(le => le.CreatedOn).LastOrDefault();
				e.TotalValue = last?.RunningBalance;
			}
		}

		private void ledgerGridView_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
		{
			if (e.Column == colStorageID)
			{
				// Only rows with a StorageID get the attachment link editor. Rows without one get
				// no editor from this handler.
				var row = ledgerGridView.GetRow(e.RowHandle) as FormattedLedgerEntry;
				if (row != null && !string.IsNullOrEmpty(row.StorageID))
				{
					e.RepositoryItem = attachmentItemHyperLinkEdit;
				}
				else
				{
					e.RepositoryItem = null;
				}
			}
		}

		private void attachmentItemHyperLinkEdit_OpenLink(object sender, OpenLinkEventArgs e)
		{
			// Marks the link as handled so the editor's default link opening is suppressed;
			// opening goes through the presenter instead.
			e.Handled = true;

			string edit = (string)e.EditValue;
			if (string.IsNullOrWhiteSpace(edit))
			{
				return;
			}

			// The value holds one folder path followed by file names joined by ';'. For example,
			// "x/y/a.pdf;b.pdf" gives the prefix "x/y/" and opens x/y/a.pdf and x/y/b.pdf. With no
			// '/', LastIndexOf returns -1 and the prefix is empty.
			string serverPath = edit.Substring(0, edit.LastIndexOf('/') + 1);
			string[] fileNames = Path.GetFileName(edit).Split(';');

			foreach (var item in fileNames)
			{
				_presenter.OpenAttachment(new Uri(serverPath + item));
			}
		}

		#endregion

		#region Settings

		protected override void OnApplySettings()
		{
			// A missing stored config is replaced by an empty one. Its null layouts make OnLoad
			// skip the restore.
			config = GetViewConfig<MatterControlledMoneyViewConfig>();
			if (config == null)
			{
				//New user, no settings. Create a new config
				config = new MatterControlledMoneyViewConfig();
			}
		}

		protected override void OnSaveSettings()
		{
			// Gets saved views
			MemoryStream matterGridSteam = new MemoryStream();
			// gridView1 is the accounts grid, stored as AccountViewLayout. ledgerGridView is the
			// entries grid, stored as LedgerViewLayout, matching the restore in OnLoad.
			gridView1.SaveLayoutToStream(matterGridSteam);

			MemoryStream entryGridViewStream = new MemoryStream();
			ledgerGridView.SaveLayoutToStream(entryGridViewStream);

			// Save to config
			config.AccountViewLayout = matterGridSteam.ToArray();
			config.LedgerViewLayout = entryGridViewStream.ToArray();

			// Saves config
			SaveViewConfig<MatterControlledMoneyViewConfig>(config);
		}

		#endregion

		#region Disposable

		protected override void Dispose(bool disposing)
		{
			// components owns the binding sources created with it in InitializeComponent.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// The ribbon control is built hidden. Its page group reaches the host ribbon only through
		/// OnPageActivate. The Custom summary on colRunningTotal is filled by
		/// ledgerGridView_CustomSummaryCalculate, and the date pickers' design-time values are
		/// overwritten in OnLoad.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatterControlledMoneyView));
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
			this.disbursementGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colReferenceNumber = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colTitle = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLineTotal = new DevExpress.XtraGrid.Columns.GridColumn();
			this.ledgerGridControl = new DevExpress.XtraGrid.GridControl();
			this.ledgerEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.ledgerGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colEntryDate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLedgerEntryID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colOtherEntityDescription = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colRunningTotal = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDebit = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCredit = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colAuthorisedBy = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLastUpdatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLastUpdatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colTransactionLabel = new DevExpress.XtraGrid.Columns.GridColumn();
			this.labelTokenEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTokenEdit();
			this.colStorageID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.attachmentItemHyperLinkEdit = new RepositoryItemAttachmentLink();
			this.mainGroupControl = new DevExpress.XtraEditors.GroupControl();
			this.ledgersGridControl = new DevExpress.XtraGrid.GridControl();
			this.controlledMoneyLedgerBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colEditButton = new DevExpress.XtraGrid.Columns.GridColumn();
			this.editItemButton = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.colAccountType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colFinancialInstitution = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colAccountName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colBSBCode = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colAccountNumber = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLedgerStatus = new DevExpress.XtraGrid.Columns.GridColumn();
			this.accountStatusLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.accountStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.colCurrentBalance = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCreatedOn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCreatedBy1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLastUpdatedOn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLastUpdatedBy1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridPanel = new System.Windows.Forms.Panel();
			this.dateCriteriaCheckBox = new DevExpress.XtraEditors.CheckEdit();
			this.searchButton = new DevExpress.XtraEditors.SimpleButton();
			this.dateCriteriaPanel = new System.Windows.Forms.Panel();
			this.entryDatePicker2 = new DevExpress.XtraEditors.DateEdit();
			this.entryDatePicker1 = new DevExpress.XtraEditors.DateEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.controlledMoneyRibbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
			this.newAccountBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.recordTransactionBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.tabBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
			this.reverseBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.printLedgerButton = new DevExpress.XtraBars.BarButtonItem();
			this.refreshBarButton = new DevExpress.XtraBars.BarButtonItem();
			this.newOrLinkBarSubItem = new DevExpress.XtraBars.BarSubItem();
			this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
			this.controlledMoneyRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.controlledMoneyRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.commonRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.commonRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.disbursementGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ledgerGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ledgerEntryBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ledgerGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.labelTokenEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.attachmentItemHyperLinkEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mainGroupControl)).BeginInit();
			this.mainGroupControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ledgersGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.controlledMoneyLedgerBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editItemButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.accountStatusLookUpEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.accountStatusBindingSource)).BeginInit();
			this.gridPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateCriteriaCheckBox.Properties)).BeginInit();
			this.dateCriteriaPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.entryDatePicker2.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.entryDatePicker2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.entryDatePicker1.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.entryDatePicker1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.controlledMoneyRibbonControl)).BeginInit();
			this.SuspendLayout();
			// 
			// disbursementGridView
			// 
			this.disbursementGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colReferenceNumber,
            this.colTitle,
            this.colLineTotal});
			this.disbursementGridView.GridControl = this.ledgerGridControl;
			this.disbursementGridView.Name = "disbursementGridView";
			this.disbursementGridView.OptionsBehavior.Editable = false;
			this.disbursementGridView.OptionsView.ShowGroupPanel = false;
			// 
			// colReferenceNumber
			// 
			this.colReferenceNumber.Caption = "Reference";
			this.colReferenceNumber.FieldName = "ReferenceNumber";
			this.colReferenceNumber.Name = "colReferenceNumber";
			this.colReferenceNumber.Visible = true;
			this.colReferenceNumber.VisibleIndex = 0;
			// 
			// colTitle
			// 
			this.colTitle.Caption = "Title";
			this.colTitle.FieldName = "Title";
			this.colTitle.Name = "colTitle";
			this.colTitle.Visible = true;
			this.colTitle.VisibleIndex = 1;
			this.colTitle.Width = 522;
			// 
			// colLineTotal
			// 
			this.colLineTotal.AppearanceCell.Options.UseTextOptions = true;
			this.colLineTotal.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colLineTotal.AppearanceHeader.Options.UseTextOptions = true;
			this.colLineTotal.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colLineTotal.Caption = "Total";
			this.colLineTotal.DisplayFormat.FormatString = "c2";
			this.colLineTotal.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colLineTotal.FieldName = "LineTotal";
			this.colLineTotal.Name = "colLineTotal";
			this.colLineTotal.Visible = true;
			this.colLineTotal.VisibleIndex = 2;
			this.colLineTotal.Width = 132;
			// 
			// ledgerGridControl
			// 
			this.ledgerGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.ledgerGridControl.DataSource = this.ledgerEntryBindingSource;
			this.ledgerGridControl.Location = new System.Drawing.Point(0, 31);
			this.ledgerGridControl.MainView = this.ledgerGridView;
			this.ledgerGridControl.Name = "ledgerGridControl";
			this.ledgerGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.labelTokenEdit,
            this.attachmentItemHyperLinkEdit});
			this.ledgerGridControl.Size = new System.Drawing.Size(618, 146);
			this.ledgerGridControl.TabIndex = 18;
			this.ledgerGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ledgerGridView,
            this.disbursementGridView});
			// 
			// ledgerEntryBindingSource
			// 
			this.ledgerEntryBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedLedgerEntry);
			// 
			// ledgerGridView
			// 
			this.ledgerGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ledgerGridView.Appearance.EvenRow.Options.UseBackColor = true;
			this.ledgerGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEntryDate,
            this.colLedgerEntryID,
            this.colOtherEntityDescription,
            this.colDescription,
            this.colRunningTotal,
            this.colDebit,
            this.colCredit,
            this.colAuthorisedBy,
            this.colCreatedOn,
            this.colCreatedBy,
            this.colLastUpdatedOn,
            this.colLastUpdatedBy,
            this.colTransactionLabel,
            this.colStorageID});
			this.ledgerGridView.GridControl = this.ledgerGridControl;
			this.ledgerGridView.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Credit", this.colCredit, "{0:c}"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Debit", this.colDebit, "{0:c}")});
			this.ledgerGridView.Name = "ledgerGridView";
			this.ledgerGridView.OptionsBehavior.AutoExpandAllGroups = true;
			this.ledgerGridView.OptionsDetail.EnableMasterViewMode = false;
			this.ledgerGridView.OptionsDetail.ShowDetailTabs = false;
			this.ledgerGridView.OptionsView.EnableAppearanceEvenRow = true;
			this.ledgerGridView.OptionsView.RowAutoHeight = true;
			this.ledgerGridView.OptionsView.ShowFooter = true;
			this.ledgerGridView.OptionsView.ShowGroupPanel = false;
			this.ledgerGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colEntryDate, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.ledgerGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.LedgerGridView_CustomDrawCell);
			this.ledgerGridView.CustomSummaryCalculate += new DevExpress.Data.CustomSummaryEventHandler(this.ledgerGridView_CustomSummaryCalculate);
			this.ledgerGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.ledgerGridView_CustomRowCellEdit);
			this.ledgerGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.LedgerGridView_ShowingEditor);
			this.ledgerGridView.DoubleClick += new System.EventHandler(this.ledgerGridView_DoubleClick);
			this.ledgerGridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.LedgerGridView_ValidatingEditor);
			// 
			// colEntryDate
			// 
			this.colEntryDate.Caption = "Entry Date";
			this.colEntryDate.FieldName = "EntryDate";
			this.colEntryDate.Name = "colEntryDate";
			this.colEntryDate.Visible = true;
			this.colEntryDate.VisibleIndex = 0;
			this.colEntryDate.Width = 61;
			// 
			// colLedgerEntryID
			// 
			this.colLedgerEntryID.AppearanceCell.Options.UseTextOptions = true;
			this.colLedgerEntryID.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.colLedgerEntryID.Caption = "Reference";
			this.colLedgerEntryID.FieldName = "TransactionReference";
			this.colLedgerEntryID.Name = "colLedgerEntryID";
			this.colLedgerEntryID.Visible = true;
			this.colLedgerEntryID.VisibleIndex = 2;
			this.colLedgerEntryID.Width = 74;
			// 
			// colOtherEntityDescription
			// 
			this.colOtherEntityDescription.Caption = "To/From";
			this.colOtherEntityDescription.CustomizationCaption = "Other Party Name";
			this.colOtherEntityDescription.FieldName = "OtherEntityDescription";
			this.colOtherEntityDescription.Name = "colOtherEntityDescription";
			this.colOtherEntityDescription.Visible = true;
			this.colOtherEntityDescription.VisibleIndex = 1;
			this.colOtherEntityDescription.Width = 106;
			// 
			// colDescription
			// 
			this.colDescription.Caption = "Description";
			this.colDescription.FieldName = "Description";
			this.colDescription.Name = "colDescription";
			this.colDescription.Visible = true;
			this.colDescription.VisibleIndex = 3;
			this.colDescription.Width = 136;
			// 
			// colRunningTotal
			// 
			this.colRunningTotal.AppearanceCell.Options.UseTextOptions = true;
			this.colRunningTotal.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colRunningTotal.AppearanceHeader.Options.UseTextOptions = true;
			this.colRunningTotal.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colRunningTotal.Caption = "Balance";
			this.colRunningTotal.DisplayFormat.FormatString = "c";
			this.colRunningTotal.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this.colRunningTotal.FieldName = "RunningBalance";
			this.colRunningTotal.Name = "colRunningTotal";
			this.colRunningTotal.OptionsColumn.AllowEdit = false;
			this.colRunningTotal.OptionsColumn.ReadOnly = true;
			this.colRunningTotal.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom, "RunningBalance", "{0:c}")});
			this.colRunningTotal.Visible = true;
			this.colRunningTotal.VisibleIndex = 4;
			this.colRunningTotal.Width = 90;
			// 
			// colDebit
			// 
			this.colDebit.AppearanceCell.Options.UseTextOptions = true;
			this.colDebit.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colDebit.AppearanceHeader.Options.UseTextOptions = true;
			this.colDebit.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colDebit.Caption = "Debit";
			this.colDebit.DisplayFormat.FormatString = "c";
			this.colDebit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this.colDebit.FieldName = "Debit";
			this.colDebit.Name = "colDebit";
			this.colDebit.OptionsColumn.AllowEdit = false;
			this.colDebit.OptionsColumn.ReadOnly = true;
			this.colDebit.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Debit", "{0:c}")});
			this.colDebit.Visible = true;
			this.colDebit.VisibleIndex = 5;
			this.colDebit.Width = 67;
			// 
			// colCredit
			// 
			this.colCredit.AppearanceCell.Options.UseTextOptions = true;
			this.colCredit.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colCredit.AppearanceHeader.Options.UseTextOptions = true;
			this.colCredit.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colCredit.Caption = "Credit";
			this.colCredit.DisplayFormat.FormatString = "c";
			this.colCredit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this.colCredit.FieldName = "Credit";
			this.colCredit.Name = "colCredit";
			this.colCredit.OptionsColumn.AllowEdit = false;
			this.colCredit.OptionsColumn.ReadOnly = true;
			this.colCredit.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Credit", "{0:c}")});
			this.colCredit.Visible = true;
			this.colCredit.VisibleIndex = 6;
			this.colCredit.Width = 66;
			// 
			// colAuthorisedBy
			// 
			this.colAuthorisedBy.FieldName = "AuthorisedBy";
			this.colAuthorisedBy.Name = "colAuthorisedBy";
			// 
			// colCreatedOn
			// 
			this.colCreatedOn.FieldName = "CreatedOn";
			this.colCreatedOn.Name = "colCreatedOn";
			this.colCreatedOn.OptionsColumn.AllowEdit = false;
			this.colCreatedOn.OptionsColumn.ReadOnly = true;
			// 
			// colCreatedBy
			// 
			this.colCreatedBy.FieldName = "CreatedBy";
			this.colCreatedBy.Name = "colCreatedBy";
			this.colCreatedBy.OptionsColumn.AllowEdit = false;
			this.colCreatedBy.OptionsColumn.ReadOnly = true;
			// 
			// colLastUpdatedOn
			// 
			this.colLastUpdatedOn.FieldName = "LastUpdatedOn";
			this.colLastUpdatedOn.Name = "colLastUpdatedOn";
			this.colLastUpdatedOn.OptionsColumn.AllowEdit = false;
			this.colLastUpdatedOn.OptionsColumn.ReadOnly = true;
			// 
			// colLastUpdatedBy
			// 
			this.colLastUpdatedBy.FieldName = "LastUpdatedBy";
			this.colLastUpdatedBy.Name = "colLastUpdatedBy";
			this.colLastUpdatedBy.OptionsColumn.AllowEdit = false;
			this.colLastUpdatedBy.OptionsColumn.ReadOnly = true;
			// 
			// colTransactionLabel
			// 
			this.colTransactionLabel.Caption = "Label";
			this.colTransactionLabel.ColumnEdit = this.labelTokenEdit;
			this.colTransactionLabel.FieldName = "TransactionLabel";
			this.colTransactionLabel.Name = "colTransactionLabel";
			// 
			// labelTokenEdit
			// 
			this.labelTokenEdit.AutoHeightMode = DevExpress.XtraEditors.TokenEditAutoHeightMode.RestrictedExpand;
			this.labelTokenEdit.MaxExpandLines = 1;
			this.labelTokenEdit.Name = "labelTokenEdit";
			this.labelTokenEdit.Separators.AddRange(new string[] {
            ","});
			// 
			// colStorageID
			// 
			this.colStorageID.AppearanceCell.Options.UseTextOptions = true;
			this.colStorageID.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colStorageID.Caption = "Attachment";
			this.colStorageID.ColumnEdit = this.attachmentItemHyperLinkEdit;
			this.colStorageID.FieldName = "StorageID";
			this.colStorageID.MinWidth = 25;
			this.colStorageID.Name = "colStorageID";
			this.colStorageID.OptionsColumn.AllowEdit = true;
			this.colStorageID.Visible = true;
			this.colStorageID.VisibleIndex = 7;
			this.colStorageID.Width = 74;
			// 
			// attachmentItemHyperLinkEdit
			// 
			this.attachmentItemHyperLinkEdit.Name = "attachmentItemHyperLinkEdit";
			// 
			// mainGroupControl
			// 
			this.mainGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.mainGroupControl.AppearanceCaption.Options.UseFont = true;
			this.mainGroupControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.mainGroupControl.Controls.Add(this.ledgersGridControl);
			this.mainGroupControl.Controls.Add(this.gridPanel);
			this.mainGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainGroupControl.Location = new System.Drawing.Point(0, 126);
			this.mainGroupControl.Name = "mainGroupControl";
			this.mainGroupControl.Padding = new System.Windows.Forms.Padding(3);
			this.mainGroupControl.Size = new System.Drawing.Size(630, 304);
			this.mainGroupControl.TabIndex = 1;
			this.mainGroupControl.Text = "Controlled Money";
			// 
			// ledgersGridControl
			// 
			this.ledgersGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.ledgersGridControl.DataSource = this.controlledMoneyLedgerBindingSource;
			this.ledgersGridControl.Location = new System.Drawing.Point(6, 4);
			this.ledgersGridControl.MainView = this.gridView1;
			this.ledgersGridControl.Name = "ledgersGridControl";
			this.ledgersGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.accountStatusLookUpEdit,
            this.editItemButton});
			this.ledgersGridControl.Size = new System.Drawing.Size(618, 111);
			this.ledgersGridControl.TabIndex = 24;
			this.ledgersGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
			// 
			// controlledMoneyLedgerBindingSource
			// 
			this.controlledMoneyLedgerBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedControlledMoneyLedger);
			this.controlledMoneyLedgerBindingSource.CurrentChanged += new System.EventHandler(this.controlledMoneyLedgerBindingSource_CurrentChanged);
			// 
			// gridView1
			// 
			this.gridView1.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
			this.gridView1.Appearance.EvenRow.Options.UseBackColor = true;
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEditButton,
            this.colAccountType,
            this.colFinancialInstitution,
            this.colAccountName,
            this.colBSBCode,
            this.colAccountNumber,
            this.colLedgerStatus,
            this.colCurrentBalance,
            this.colCreatedOn1,
            this.colCreatedBy1,
            this.colLastUpdatedOn1,
            this.colLastUpdatedBy1});
			this.gridView1.GridControl = this.ledgersGridControl;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsView.EnableAppearanceEvenRow = true;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsView.ShowIndicator = false;
			// 
			// colEditButton
			// 
			this.colEditButton.Caption = "gridColumn1";
			this.colEditButton.ColumnEdit = this.editItemButton;
			this.colEditButton.Name = "colEditButton";
			this.colEditButton.OptionsColumn.ShowCaption = false;
			this.colEditButton.Visible = true;
			this.colEditButton.VisibleIndex = 0;
			this.colEditButton.Width = 22;
			// 
			// editItemButton
			// 
			this.editItemButton.AutoHeight = false;
			editorButtonImageOptions1.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions1.Image")));
			this.editItemButton.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
			this.editItemButton.Name = "editItemButton";
			this.editItemButton.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.editItemButton.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.editItemButton_ButtonClick);
			// 
			// colAccountType
			// 
			this.colAccountType.FieldName = "AccountType";
			this.colAccountType.Name = "colAccountType";
			this.colAccountType.OptionsColumn.AllowEdit = false;
			this.colAccountType.Visible = true;
			this.colAccountType.VisibleIndex = 1;
			// 
			// colFinancialInstitution
			// 
			this.colFinancialInstitution.Caption = "Financial Institution";
			this.colFinancialInstitution.FieldName = "FinancialInstitution";
			this.colFinancialInstitution.Name = "colFinancialInstitution";
			this.colFinancialInstitution.OptionsColumn.AllowEdit = false;
			this.colFinancialInstitution.Visible = true;
			this.colFinancialInstitution.VisibleIndex = 2;
			this.colFinancialInstitution.Width = 195;
			// 
			// colAccountName
			// 
			this.colAccountName.Caption = "Account Name";
			this.colAccountName.FieldName = "BankAccountName";
			this.colAccountName.Name = "colAccountName";
			this.colAccountName.OptionsColumn.AllowEdit = false;
			this.colAccountName.Visible = true;
			this.colAccountName.VisibleIndex = 3;
			this.colAccountName.Width = 180;
			// 
			// colBSBCode
			// 
			this.colBSBCode.Caption = "BSB Code";
			this.colBSBCode.FieldName = "BankBSBCode";
			this.colBSBCode.Name = "colBSBCode";
			this.colBSBCode.OptionsColumn.AllowEdit = false;
			this.colBSBCode.Visible = true;
			this.colBSBCode.VisibleIndex = 4;
			this.colBSBCode.Width = 99;
			// 
			// colAccountNumber
			// 
			this.colAccountNumber.Caption = "Account Number";
			this.colAccountNumber.FieldName = "BankAccountNumber";
			this.colAccountNumber.Name = "colAccountNumber";
			this.colAccountNumber.OptionsColumn.AllowEdit = false;
			this.colAccountNumber.Visible = true;
			this.colAccountNumber.VisibleIndex = 5;
			this.colAccountNumber.Width = 99;
			// 
			// colLedgerStatus
			// 
			this.colLedgerStatus.Caption = "Status";
			this.colLedgerStatus.ColumnEdit = this.accountStatusLookUpEdit;
			this.colLedgerStatus.FieldName = "LedgerStatus";
			this.colLedgerStatus.Name = "colLedgerStatus";
			this.colLedgerStatus.OptionsColumn.AllowEdit = false;
			this.colLedgerStatus.Visible = true;
			this.colLedgerStatus.VisibleIndex = 6;
			this.colLedgerStatus.Width = 69;
			// 
			// accountStatusLookUpEdit
			// 
			this.accountStatusLookUpEdit.AutoHeight = false;
			this.accountStatusLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.accountStatusLookUpEdit.DataSource = this.accountStatusBindingSource;
			this.accountStatusLookUpEdit.DisplayMember = "DisplayName";
			this.accountStatusLookUpEdit.Name = "accountStatusLookUpEdit";
			this.accountStatusLookUpEdit.NullText = "(Unknown)";
			this.accountStatusLookUpEdit.ShowFooter = false;
			this.accountStatusLookUpEdit.ShowHeader = false;
			this.accountStatusLookUpEdit.ValueMember = "Value";
			// 
			// accountStatusBindingSource
			// 
			this.accountStatusBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.AccountStatusTypeInfo);
			// 
			// colCurrentBalance
			// 
			this.colCurrentBalance.AppearanceHeader.Options.UseTextOptions = true;
			this.colCurrentBalance.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colCurrentBalance.DisplayFormat.FormatString = "c2";
			this.colCurrentBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.colCurrentBalance.FieldName = "CurrentBalance";
			this.colCurrentBalance.Name = "colCurrentBalance";
			this.colCurrentBalance.OptionsColumn.AllowEdit = false;
			this.colCurrentBalance.Visible = true;
			this.colCurrentBalance.VisibleIndex = 7;
			// 
			// colCreatedOn1
			// 
			this.colCreatedOn1.FieldName = "CreatedOn";
			this.colCreatedOn1.Name = "colCreatedOn1";
			this.colCreatedOn1.OptionsColumn.AllowEdit = false;
			this.colCreatedOn1.OptionsColumn.ReadOnly = true;
			// 
			// colCreatedBy1
			// 
			this.colCreatedBy1.FieldName = "CreatedBy";
			this.colCreatedBy1.Name = "colCreatedBy1";
			this.colCreatedBy1.OptionsColumn.AllowEdit = false;
			this.colCreatedBy1.OptionsColumn.ReadOnly = true;
			// 
			// colLastUpdatedOn1
			// 
			this.colLastUpdatedOn1.FieldName = "LastUpdatedOn";
			this.colLastUpdatedOn1.Name = "colLastUpdatedOn1";
			this.colLastUpdatedOn1.OptionsColumn.AllowEdit = false;
			this.colLastUpdatedOn1.OptionsColumn.ReadOnly = true;
			// 
			// colLastUpdatedBy1
			// 
			this.colLastUpdatedBy1.FieldName = "LastUpdatedBy";
			this.colLastUpdatedBy1.Name = "colLastUpdatedBy1";
			this.colLastUpdatedBy1.OptionsColumn.AllowEdit = false;
			this.colLastUpdatedBy1.OptionsColumn.ReadOnly = true;
			// 
			// gridPanel
			// 
			this.gridPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gridPanel.Controls.Add(this.dateCriteriaCheckBox);
			this.gridPanel.Controls.Add(this.searchButton);
			this.gridPanel.Controls.Add(this.ledgerGridControl);
			this.gridPanel.Controls.Add(this.dateCriteriaPanel);
			this.gridPanel.Location = new System.Drawing.Point(6, 121);
			this.gridPanel.Name = "gridPanel";
			this.gridPanel.Size = new System.Drawing.Size(618, 177);
			this.gridPanel.TabIndex = 23;
			// 
			// dateCriteriaCheckBox
			// 
			this.dateCriteriaCheckBox.Location = new System.Drawing.Point(3, 5);
			this.dateCriteriaCheckBox.Name = "dateCriteriaCheckBox";
			this.dateCriteriaCheckBox.Properties.Caption = "&Date inclusively between";
			this.dateCriteriaCheckBox.Size = new System.Drawing.Size(144, 20);
			this.dateCriteriaCheckBox.TabIndex = 10;
			// 
			// searchButton
			// 
			this.searchButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.magnifier;
			this.searchButton.Location = new System.Drawing.Point(444, 3);
			this.searchButton.Name = "searchButton";
			this.searchButton.Size = new System.Drawing.Size(75, 23);
			this.searchButton.TabIndex = 9;
			this.searchButton.Text = "&Search";
			this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
			// 
			// dateCriteriaPanel
			// 
			this.dateCriteriaPanel.Controls.Add(this.entryDatePicker2);
			this.dateCriteriaPanel.Controls.Add(this.entryDatePicker1);
			this.dateCriteriaPanel.Controls.Add(this.label1);
			this.dateCriteriaPanel.Location = new System.Drawing.Point(153, 4);
			this.dateCriteriaPanel.Name = "dateCriteriaPanel";
			this.dateCriteriaPanel.Size = new System.Drawing.Size(285, 21);
			this.dateCriteriaPanel.TabIndex = 7;
			// 
			// entryDatePicker2
			// 
			this.entryDatePicker2.EditValue = new System.DateTime(2008, 1, 15, 10, 35, 16, 734);
			this.entryDatePicker2.Location = new System.Drawing.Point(138, 0);
			this.entryDatePicker2.Name = "entryDatePicker2";
			this.entryDatePicker2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.entryDatePicker2.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.entryDatePicker2.Size = new System.Drawing.Size(100, 20);
			this.entryDatePicker2.TabIndex = 4;
			// 
			// entryDatePicker1
			// 
			this.entryDatePicker1.EditValue = new System.DateTime(2008, 1, 15, 10, 34, 59, 93);
			this.entryDatePicker1.Location = new System.Drawing.Point(1, 1);
			this.entryDatePicker1.Name = "entryDatePicker1";
			this.entryDatePicker1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.entryDatePicker1.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.entryDatePicker1.Size = new System.Drawing.Size(100, 20);
			this.entryDatePicker1.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(107, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(25, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "and";
			// 
			// controlledMoneyRibbonControl
			// 
			this.controlledMoneyRibbonControl.ApplicationButtonText = null;
			this.controlledMoneyRibbonControl.ExpandCollapseItem.Id = 0;
			this.controlledMoneyRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.controlledMoneyRibbonControl.ExpandCollapseItem,
            this.controlledMoneyRibbonControl.SearchEditItem,
            this.newAccountBarButton,
            this.recordTransactionBarButton,
            this.tabBarCheckItem,
            this.reverseBarButton,
            this.printLedgerButton,
            this.refreshBarButton,
            this.newOrLinkBarSubItem,
            this.barButtonItem1});
			this.controlledMoneyRibbonControl.Location = new System.Drawing.Point(0, 0);
			this.controlledMoneyRibbonControl.MaxItemId = 10;
			this.controlledMoneyRibbonControl.Name = "controlledMoneyRibbonControl";
			this.controlledMoneyRibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.controlledMoneyRibbonPage,
            this.commonRibbonPage});
			this.controlledMoneyRibbonControl.ShowToolbarCustomizeItem = false;
			this.controlledMoneyRibbonControl.Size = new System.Drawing.Size(630, 126);
			this.controlledMoneyRibbonControl.Toolbar.ShowCustomizeItem = false;
			this.controlledMoneyRibbonControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
			this.controlledMoneyRibbonControl.Visible = false;
			// 
			// newAccountBarButton
			// 
			this.newAccountBarButton.Caption = "New Account";
			this.newAccountBarButton.Id = 0;
			this.newAccountBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Account_New_16;
			this.newAccountBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Account_New_32;
			this.newAccountBarButton.Name = "newAccountBarButton";
			this.newAccountBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
			toolTipTitleItem1.Text = "New Account";
			toolTipItem1.LeftIndent = 6;
			toolTipItem1.Text = "Create a new Controlled Money or Investment account associated with this matter.";
			superToolTip1.Items.Add(toolTipTitleItem1);
			superToolTip1.Items.Add(toolTipItem1);
			this.newAccountBarButton.SuperTip = superToolTip1;
			this.newAccountBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.newAccountBarButton_ItemClick);
			// 
			// recordTransactionBarButton
			// 
			this.recordTransactionBarButton.Caption = "Record Transaction";
			this.recordTransactionBarButton.Id = 1;
			this.recordTransactionBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Transaction_New_32;
			this.recordTransactionBarButton.Name = "recordTransactionBarButton";
			this.recordTransactionBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
			this.recordTransactionBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.recordTransactionBarButton_ItemClick);
			// 
			// tabBarCheckItem
			// 
			this.tabBarCheckItem.Caption = "Controlled Money";
			this.tabBarCheckItem.Id = 3;
			this.tabBarCheckItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.ControlledMoney_32;
			this.tabBarCheckItem.Name = "tabBarCheckItem";
			this.tabBarCheckItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
			// 
			// reverseBarButton
			// 
			this.reverseBarButton.Caption = "Reverse Transaction";
			this.reverseBarButton.Id = 4;
			this.reverseBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Transaction_Reverse_32;
			this.reverseBarButton.Name = "reverseBarButton";
			this.reverseBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
			this.reverseBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.reverseBarButton_ItemClick);
			// 
			// printLedgerButton
			// 
			this.printLedgerButton.Caption = "Print Ledger";
			this.printLedgerButton.Id = 6;
			this.printLedgerButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Print_32;
			this.printLedgerButton.Name = "printLedgerButton";
			this.printLedgerButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
			this.printLedgerButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printLedgerButton_ItemClick);
			// 
			// refreshBarButton
			// 
			this.refreshBarButton.Caption = "Refresh";
			this.refreshBarButton.Id = 7;
			this.refreshBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Refresh_16;
			this.refreshBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Refresh_32;
			this.refreshBarButton.Name = "refreshBarButton";
			this.refreshBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshBarButton_ItemClick);
			// 
			// newOrLinkBarSubItem
			// 
			this.newOrLinkBarSubItem.Caption = "Create Account";
			this.newOrLinkBarSubItem.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
			this.newOrLinkBarSubItem.Id = 8;
			this.newOrLinkBarSubItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Account_New_16;
			this.newOrLinkBarSubItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Account_New_32;
			this.newOrLinkBarSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.newAccountBarButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1)});
			this.newOrLinkBarSubItem.Name = "newOrLinkBarSubItem";
			this.newOrLinkBarSubItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText)));
			toolTipTitleItem2.Text = "Create Account";
			toolTipItem2.LeftIndent = 6;
			toolTipItem2.Text = "Create a new controlled money or investment cash account linked to this matter, or" +
    " link an existing controlled money or investment account to this matter.";
			superToolTip2.Items.Add(toolTipTitleItem2);
			superToolTip2.Items.Add(toolTipItem2);
			this.newOrLinkBarSubItem.SuperTip = superToolTip2;
			// 
			// barButtonItem1
			// 
			this.barButtonItem1.Caption = "Use Existing Account";
			this.barButtonItem1.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
			this.barButtonItem1.Id = 9;
			this.barButtonItem1.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Account_UseExisting_16;
			this.barButtonItem1.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Account_UseExisting_32;
			this.barButtonItem1.Name = "barButtonItem1";
			toolTipTitleItem3.Text = "Use Existing Account";
			toolTipItem3.LeftIndent = 6;
			toolTipItem3.Text = "Associate an existing Controlled Money or Investment account with this matter. Thi" +
    "s allows multiple matters to share the same account.";
			superToolTip3.Items.Add(toolTipTitleItem3);
			superToolTip3.Items.Add(toolTipItem3);
			this.barButtonItem1.SuperTip = superToolTip3;
			this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.useExistingBarButtonItem_ItemClick);
			// 
			// controlledMoneyRibbonPage
			// 
			this.controlledMoneyRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.controlledMoneyRibbonPageGroup});
			this.controlledMoneyRibbonPage.Name = "controlledMoneyRibbonPage";
			this.controlledMoneyRibbonPage.Text = "Controlled Money";
			// 
			// controlledMoneyRibbonPageGroup
			// 
			this.controlledMoneyRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
			this.controlledMoneyRibbonPageGroup.ItemLinks.Add(this.newOrLinkBarSubItem);
			this.controlledMoneyRibbonPageGroup.ItemLinks.Add(this.recordTransactionBarButton);
			this.controlledMoneyRibbonPageGroup.ItemLinks.Add(this.printLedgerButton);
			this.controlledMoneyRibbonPageGroup.ItemLinks.Add(this.refreshBarButton);
			this.controlledMoneyRibbonPageGroup.ItemLinks.Add(this.reverseBarButton);
			this.controlledMoneyRibbonPageGroup.Name = "controlledMoneyRibbonPageGroup";
			this.controlledMoneyRibbonPageGroup.Text = "Controlled Money";
			// 
			// commonRibbonPage
			// 
			this.commonRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.commonRibbonPageGroup});
			this.commonRibbonPage.Name = "commonRibbonPage";
			this.commonRibbonPage.Text = "Controlled Money";
			// 
			// commonRibbonPageGroup
			// 
			this.commonRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
			this.commonRibbonPageGroup.ItemLinks.Add(this.newOrLinkBarSubItem);
			this.commonRibbonPageGroup.ItemLinks.Add(this.recordTransactionBarButton);
			this.commonRibbonPageGroup.ItemLinks.Add(this.refreshBarButton);
			this.commonRibbonPageGroup.ItemLinks.Add(this.printLedgerButton);
			this.commonRibbonPageGroup.ItemLinks.Add(this.reverseBarButton);
			this.commonRibbonPageGroup.Name = "commonRibbonPageGroup";
			this.commonRibbonPageGroup.Text = "Controlled Money";
			// 
			// MatterControlledMoneyView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.Controls.Add(this.mainGroupControl);
			this.Controls.Add(this.controlledMoneyRibbonControl);
			this.MinimumSize = new System.Drawing.Size(630, 430);
			this.Name = "MatterControlledMoneyView";
			this.Size = new System.Drawing.Size(630, 430);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.disbursementGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ledgerGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ledgerEntryBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ledgerGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.labelTokenEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.attachmentItemHyperLinkEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mainGroupControl)).EndInit();
			this.mainGroupControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ledgersGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.controlledMoneyLedgerBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editItemButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.accountStatusLookUpEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.accountStatusBindingSource)).EndInit();
			this.gridPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dateCriteriaCheckBox.Properties)).EndInit();
			this.dateCriteriaPanel.ResumeLayout(false);
			this.dateCriteriaPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.entryDatePicker2.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.entryDatePicker2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.entryDatePicker1.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.entryDatePicker1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.controlledMoneyRibbonControl)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
