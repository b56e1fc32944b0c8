/*
 * Shows one matter's office and client ledger entries in a grid, with current balances and
 * unbilled disbursements below it, and passes every user action to a presenter. The constructor
 * applies display formats, a default one-month date range and permission-based visibility. The
 * Presenter setter then wires the presenter and restores the saved grid layout and filter flags
 * from config. Because it reads config directly, OnApplySettings must already have filled config.
 * It can also swap the split office/client columns for combined debit/credit columns. The first
 * page activation loads the ledger, and the presenter pushes results back through the two
 * OnUpdateData overloads and UpdateView.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Utils;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using System.IO;
using SelbeRa.Accounting.Resources;
using LANBEREX.SmartClient.Accounting.Views;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Accounting.Interface.Security;
using DevExpress.XtraGrid;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Accounting.Interface.Constants;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.Services;
using LANBEREX.Accounting.Interface.BusinessEntities;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
  [SmartPart]
  public partial class ConsolidatedMatterLedgerView : LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView, IConsolidatedMatterLedgerView, IRibbonTabPageView
  {
    /// <summary>
    /// Set only through the Presenter setter; every ribbon handler, data load and attachment open
    /// goes through it.
    /// </summary>
    private ConsolidatedMatterLedgerViewPresenter _presenter;
    /// <summary>
    /// Holds the serialized grid layout and the three filter flags; OnApplySettings fills it,
    /// OnSaveSettings writes it back, and the Presenter setter reads it.
    /// </summary>
    private ConsolidatedMatterLedgerViewConfig config;

    /// <summary>
    /// The same object is bound to accountingMatterBindingSource, so edits in the protect-amount
    /// and deposit boxes land on it, and the save and print handlers read those values from here.
    /// </summary>
    private FormattedAccountingMatter accountingMatter;
    /// <summary>
    /// Makes OnPageActivate load the ledger only once; later activations only put the ribbon items
    /// back.
    /// </summary>
    private bool hasBeenActivated = false;

    public ConsolidatedMatterLedgerView()
    {
      // Must run first, because the lines below overwrite format strings and captions that the
      // designer code sets.
      this.InitializeComponent();

      this.currentOfficeBalanceTextEdit.Properties.DisplayFormat.FormatString = FormatResources.CurrencyDebitCredit;
      this.currentClientBalanceTextEdit.Properties.DisplayFormat.FormatString = FormatResources.CurrencyDebitCredit;
      this.unbilledDisbursementTextEdit.Properties.DisplayFormat.FormatString = FormatResources.CurrencyDebitCredit;

      // Running balances use a different format resource from the balance boxes at the bottom.
      this.colClientRunningBalance.DisplayFormat.FormatString = FormatResources.CurrencyDebitPositive;
      this.colOfficeRunningBalance.DisplayFormat.FormatString = FormatResources.CurrencyDebitPositive;

      this.balanceTextEdit.Properties.DisplayFormat.FormatString = FormatResources.CurrencyDebitCredit;
      this.addTrustPaymentBarButtonItem.Caption = UIResources.RecordTrustPayment;
      this.addTrustReceiptBarButtonItem.Caption = UIResources.RecordTrustReceipt;
      this.trustBarCheckItem.Caption = UIResources.TrustLedger;
      this.trustRibbonPage.Text = this.trustLedgerRibbonPageGroup.Text = UIResources.TrustLedger;
      this.officeTrustBarButtonItem.Caption = UIResources.TrustOfficeTransfer;

      this.ledgerGridView.RowStyle += new RowStyleEventHandler(OnGridViewRowStyle);
      // The default range runs from one month back to today, e.g. 15 Feb to 15 Mar, and is used
      // only when dateCriteriaCheckBox is checked.
      this.entryDatePicker1.DateTime = DateTime.Today.AddMonths(-1);
      this.entryDatePicker2.DateTime = DateTime.Today;

      // Without trust-posting permission, the trust ribbon page and the client debit/credit
      // columns are hidden.
      var canPost = new PostingPermission("P:Accounting.TrustPosting", false).IsGranted();
      this.trustRibbonPage.Visible = canPost;
      this.colClientCredit.Visible = canPost;
      this.colClientDebit.Visible = canPost;

      // Reads _presenter when a link is clicked, not now, so the presenter is already injected by
      // then.
      this.attachmentItemHyperLinkEdit.OpenAttachment += (s, e) => this._presenter.OpenAttachment(e.Uri);
    }

    /// <summary>
    /// Tints interest-posting rows light cyan. Invalid, group and selected rows are skipped, so the
    /// selection highlight is not overridden.
    /// </summary>
    private void OnGridViewRowStyle(object sender, RowStyleEventArgs e)
    {
      if (!ledgerGridView.IsValidRowHandle(e.RowHandle))
        return;

      if (ledgerGridView.IsGroupRow(e.RowHandle))
        return;

      if (ledgerGridView.IsRowSelected(e.RowHandle))
        return;

      var isWhite = false;

      DevExpress.Utils.AppearanceObject style;

      if (ledgerGridView.OptionsView.EnableAppearanceEvenRow)
      {
        // Cloned so that changing BackColor below does not alter the grid's shared appearance
        // objects.
        style = (DevExpress.Utils.AppearanceObject)(isWhite ? ledgerGridView.Appearance.EvenRow : ledgerGridView.Appearance.OddRow).Clone();
        isWhite = (ledgerGridView.GetVisibleIndex(e.RowHandle) % 2 == 0);
      }
      else
      {
        style = (DevExpress.Utils.AppearanceObject)ledgerGridView.Appearance.Row.Clone();
      }

      // The empty catch means any failure in the cast or lookup leaves the row with its normal
      // style.
      try
      {
        var row = (UIMatterLedgerEntry)ledgerGridView.GetRow(e.RowHandle);

        if (row is null)
          return;

        if (row.EntryType != (short)LANBEREX.Accounting.Interface.Constants.LedgerEntryType.InterestPosting)
          return;

        style.BackColor = Color.LightCyan;
        e.CombineAppearance(style);
        // HighPriority lets the tint win over the even-row appearance set in the designer.
        e.HighPriority = true;
      }
      catch { }
    }


    /// <summary>
    /// CreateNew makes ObjectBuilder build a fresh presenter for this view and pass it to this
    /// setter.
    /// </summary>
    [CreateNew]
    public ConsolidatedMatterLedgerViewPresenter Presenter
    {
      set
      {
        _presenter = value;
        // Back-reference so the presenter can call OnUpdateData and UpdateView on this view.
        _presenter.View = this;

        filterComboBox.Properties.Items.AddRange(
            (from lt in new LedgerType[] { LedgerType.Office, LedgerType.Trust }
             select new CheckedListBoxItem(lt, EnumUtils.GetDisplayName(lt))).ToArray()
        );

        // prioritize the settings in the config 
        if (config.LedgerViewLayout != null)
        {
          try
          {
            // If restoring throws, the checkbox assignments after the failing step are skipped and
            // those boxes keep their designer defaults.
            ledgerGridView.RestoreLayoutFromStream(new MemoryStream(config.LedgerViewLayout));
            appliedCreditCheckEdit.Checked = config.HideApplyCredit;
            reversalCheckEdit.Checked = config.ShowReversal;
            historicalCheckEdit.Checked = config.HideHistoricalEntries;
          }
          catch { }
        }

        // Combined mode adds single Debit, Credit and Running Total columns and shows one balance
        // box. It hides the separate office and client balances and removes the four split
        // columns, then places the new columns at positions 4 to 6.
        if (_presenter != null && _presenter.CombinedLedgerViewConfig)
        {
          ledgerGridView.Columns.AddRange(new[] { colCredit, colDebit, colRunningTotal });

          lblBalance.Visible = true;
          balanceTextEdit.Visible = true;

          lblCurrentClientBalance.Visible = false;
          lblCurrentOfficeBalance.Visible = false;
          currentClientBalanceTextEdit.Visible = false;
          currentOfficeBalanceTextEdit.Visible = false;

          ledgerGridView.Columns.Remove(colOfficeCredit);
          ledgerGridView.Columns.Remove(colOfficeDebit);
          ledgerGridView.Columns.Remove(colClientCredit);
          ledgerGridView.Columns.Remove(colClientDebit);

          colDebit.AbsoluteIndex = 4;
          colCredit.AbsoluteIndex = 5;
          colRunningTotal.AbsoluteIndex = 6;
        }

        // When tax is disabled, the column is both hidden and removed, so a restored layout cannot
        // show it again.
        colTax.Visible = _presenter.EnableTaxColumn;

        if(_presenter.EnableTaxColumn == false)
        {
          ledgerGridView.Columns.Remove(colTax);
        }
      }
    }

    #region IConsolidatedMatterLedgerView Members

    void IConsolidatedMatterLedgerView.OnUpdateData(SummarisedFormattedMatter matter)
    {
      currentOfficeBalanceTextEdit.EditValue = matter.MatterAccountSummary.OfficeBalance;
      currentClientBalanceTextEdit.EditValue = matter.MatterAccountSummary.TrustBalance;
      // The combined balance is the sum of both sides, e.g. office 100 plus trust 250 shows 350.
      balanceTextEdit.EditValue = matter.MatterAccountSummary.OfficeBalance + matter.MatterAccountSummary.TrustBalance;
      // Tax is folded in, e.g. 200 unbilled plus 46 tax shows 246.
      unbilledDisbursementTextEdit.EditValue = matter.MatterAccountSummary.UnbilledDisbursements + matter.MatterAccountSummary.UnbilledDisbursementsTax;
    }

    void IConsolidatedMatterLedgerView.OnUpdateData(IList<UIMatterLedgerEntry> ledgerEntries)
    {
      this.ledgerEntriesBindingSource.DataSource = ledgerEntries;
      // Re-enables the search button that LoadData disables, once results arrive.
      searchButton.Enabled = true;
    }

    // one way binding
    void IConsolidatedMatterLedgerView.UpdateView(FormattedAccountingMatter accountingMatter)
    {
      // Stores the matter and binds it in one step, so the field and the bound editors share one
      // object.
      this.accountingMatterBindingSource.DataSource = this.accountingMatter = accountingMatter;
    }

    #endregion

    // This should not be called on a background worker.
    private void LoadData()
    {
      // Search stays disabled until the presenter delivers entries through OnUpdateData. The dates
      // stay null, meaning no date filter, unless the date checkbox is ticked.
      this.searchButton.Enabled = false;
      DateTime? startDate = null;
      DateTime? endDate = null;
      if (dateCriteriaCheckBox.Checked)
      {
        startDate = entryDatePicker1.DateTime;
        endDate = entryDatePicker2.DateTime;
      }
      var includeReversedEntries = reversalCheckEdit.Checked;
      var hideAppliedCredit = appliedCreditCheckEdit.Checked;
      var hideHistoricalEntries = historicalCheckEdit.Checked;

      _presenter.LoadData(startDate, endDate, includeReversedEntries, hideAppliedCredit, hideHistoricalEntries);
    }

    private void addOfficeReceiptBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      _presenter.AddOfficeReceipt();
    }

    private void addOfficePaymentBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      _presenter.AddOfficePayment();
    }

    private void addTrustReceiptBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      _presenter.AddTrustReceipt();
    }

    private void addTrustPaymentBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      _presenter.AddTrustPayment();
    }

    private void transferToOfficeBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      _presenter.TransferTrustOffice();
    }

    private void refreshBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      // Refresh reuses the same criteria as the Search button.
      this.LoadData();
    }

    private void ledgerGridView_DoubleClick(object sender, EventArgs e)
    {
      OpenSelectedEntry();
    }

    private void viewTransactionBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      OpenSelectedEntry();
    }

    private void viewDocumentBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      // GetRow returns null when no row is focused, and then nothing is opened.
      var entry = (UIMatterLedgerEntry)this.ledgerGridView.GetRow(ledgerGridView.FocusedRowHandle);
      if (entry != null)
        _presenter.PrintDocument(entry);
    }

    private void printBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      // Printing passes the three filter flags but not the date range.
      var includeReversedEntries = reversalCheckEdit.Checked;
      var hideAppliedCredit = appliedCreditCheckEdit.Checked;
      var hideHistoricalEntries = historicalCheckEdit.Checked;
      _presenter.PrintLedger(includeReversedEntries, hideAppliedCredit, hideHistoricalEntries);
    }

    private void OpenSelectedEntry()
    {
      var entry = (UIMatterLedgerEntry)this.ledgerGridView.GetRow(ledgerGridView.FocusedRowHandle);
      // The presenter receives the wrapped Inner entry, not the grid row object.
      if (entry != null)
        _presenter.OpenTransaction(entry.Inner);
    }

    private void requestTrustDepositBarSubItem_GetItemData(object sender, EventArgs e)
    {

    }

    private void printDepositRequestBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
    }

    private void requestDepositBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {

    }

    private void reverseBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      var entry = (UIMatterLedgerEntry)this.ledgerGridView.GetRow(ledgerGridView.FocusedRowHandle);
      // Reverses the entry in the focused row; nothing happens when no row is focused.
      if (entry != null)
        _presenter.Reverse(entry);
    }

    private void creditNoteBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      _presenter.IssueCreditNote();
    }

    private void searchButton_Click(object sender, EventArgs e)
    {
      this.LoadData();
    }

    #region IRibbonTabPageView Members

    void IRibbonTabPageView.OnPageActivate()
    {
      if (!hasBeenActivated)
      {
        // The first load ignores the date checkbox and passes no dates, but honours the three
        // filter flags.
        _presenter.LoadData(null, null, reversalCheckEdit.Checked, appliedCreditCheckEdit.Checked, historicalCheckEdit.Checked);
        hasBeenActivated = true;
      }

      ActivateRibbon();
    }

    void IRibbonTabPageView.OnPageDeactivate()
    {
      DeactivateRibbon();
    }

    void IRibbonTabPageView.OnPageLoad()
    {

    }

    DevExpress.XtraBars.BarCheckItem IRibbonTabPageView.TabBarItem
    {
      // The office ledger check item serves as this view's tab item.
      get { return this.officeJournalBarCheckItem; }
    }


    #endregion

    /// <summary>
    /// Adds the office and trust pages to the main menu and the matter ledger group to the
    /// contextual tab. The Contains checks stop duplicates when the page is activated repeatedly.
    /// </summary>
    private void ActivateRibbon()
    {
      UIExtensionSite mainMenu = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
      UIExtensionSite contextTabPageGroup = _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"];

      if (!mainMenu.Contains(officeRibbonPage))
        mainMenu.Add(officeRibbonPage);
      if (!mainMenu.Contains(trustRibbonPage))
        mainMenu.Add(trustRibbonPage);

      if (!contextTabPageGroup.Contains(matterLedgerRibbonPageGroup))
        contextTabPageGroup.Add(matterLedgerRibbonPageGroup);
    }

    /// <summary>
    /// Mirrors ActivateRibbon and removes only items that are actually present.
    /// </summary>
    private void DeactivateRibbon()
    {
      UIExtensionSite mainMenu = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
      UIExtensionSite contextTabPageGroup = _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"];

      if (mainMenu.Contains(officeRibbonPage))
        mainMenu.Remove(officeRibbonPage);
      if (mainMenu.Contains(trustRibbonPage))
        mainMenu.Remove(trustRibbonPage);

      if (contextTabPageGroup.Contains(matterLedgerRibbonPageGroup))
        contextTabPageGroup.Remove(matterLedgerRibbonPageGroup);
    }

    protected override void OnApplySettings()
    {
      this.config = GetViewConfig<ConsolidatedMatterLedgerViewConfig>();
      // Falls back to a new config so that later reads of config do not meet null.
      if (config == null)
      {
        this.config = new ConsolidatedMatterLedgerViewConfig();
      }
    }

    protected override void OnSaveSettings()
    {
      // The layout is stored as raw bytes and restored from a MemoryStream in the Presenter
      // setter.
      var stream = new MemoryStream();
      this.ledgerGridView.SaveLayoutToStream(stream);
      config.LedgerViewLayout = stream.ToArray();
      config.ShowReversal = reversalCheckEdit.Checked;
      config.HideApplyCredit = appliedCreditCheckEdit.Checked;
      config.HideHistoricalEntries = historicalCheckEdit.Checked;
      SaveViewConfig<ConsolidatedMatterLedgerViewConfig>(config);
    }

    private void protectBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      // Each panel follows its toggle button's Down state, so pressing the button again hides the
      // panel.
      protectGroupControl.Visible = protectBarButtonItem.Down;
      trustLedgerGroup.Visible = requestDepositBarButton.Down;
    }

    private void saveProtectedButton_Click(object sender, EventArgs e)
    {
      // The binding has already copied the text box value into ProtectedTrustAmount. Save then
      // stays disabled until the amount is edited again.
      _presenter.SaveProtectedAmount(accountingMatter.ProtectedTrustAmount);
      saveProtectedButton.Enabled = false;
    }

    private void protectAmountTextEdit_EditValueChanged(object sender, EventArgs e)
    {
      // Any edit to the amount re-enables Save.
      saveProtectedButton.Enabled = true;
    }

    private void ledgerGridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
    {
      if (!(sender is GridView))
        return;
      // Switches the client running-balance format when an unbound column with this field name is
      // requested.
      if (e.Column.FieldName == "ClientRunning")
        colClientRunningBalance.DisplayFormat.FormatString = FormatResources.CurrencyDebitNegative;
    }

    private void printRequestButton_Click(object sender, EventArgs e)
    {
      // Nothing is printed for a null or zero anticipated deposit; the amount comes from the bound
      // matter.
      if (accountingMatter.AnticipatedTrustDeposit == null || accountingMatter.AnticipatedTrustDeposit == 0)
        return;

      _presenter.PrintDepositRequest();
    }

    private void unlinkReceiptBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {

      var entry = (UIMatterLedgerEntry)this.ledgerGridView.GetRow(ledgerGridView.FocusedRowHandle);
      if (entry == null)
        return;

      // The confirmation defaults to No; only Yes unlinks, and the entry is wrapped as a
      // FormattedLedgerEntry.
      if (DialogResult.Yes == _presenter.ShowMessageDialog("Are you sure you want to unlink the receipt from the invoice and converting it to a credit note?", "Delete Transaction", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2))
        _presenter.UnlinkReceipt(new FormattedLedgerEntry(entry.Inner));
    }

    private void calculateInterestButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      // Starts the presenter's trust interest calculation for this matter.
      _presenter.CalculateMatterTrustInterestPayable();
    }

    private void unlinkDisbursementBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {

      var entry = (UIMatterLedgerEntry)this.ledgerGridView.GetRow(ledgerGridView.FocusedRowHandle);
      if (entry == null)
        return;

      // Same flow as unlinking a receipt, but it calls the disbursement unlink on the presenter.
      if (DialogResult.Yes == _presenter.ShowMessageDialog("Are you sure you want to unlink the receipt from the invoice and convert it to a credit note?", "Unlink Transaction", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2))
        _presenter.UnlinkDisbursementReceipt(new FormattedLedgerEntry(entry.Inner));
    }

    private void ledgerGridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
    {
      // Only rows with a non-empty StorageID get the Open link; other rows in this column have the
      // editor set to null.
      if(e.Column == colStorageID)
      {
        var entry = this.ledgerGridView.GetRow(e.RowHandle) as UIMatterLedgerEntry;
        if(entry != null && string.IsNullOrEmpty(entry.StorageID) == false)
        {
          e.RepositoryItem = attachmentItemHyperLinkEdit;
          return;
        }

        e.RepositoryItem = null;
      }
    }

    private void LedgerGridView_ShowingEditor(object sender, CancelEventArgs e)
    {
      // Blocks editing in every column except the attachment column.
      e.Cancel = ledgerGridView.FocusedColumn != colStorageID;
    }
  }
}
