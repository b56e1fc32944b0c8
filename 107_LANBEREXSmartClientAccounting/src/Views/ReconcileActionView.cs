/*
 * Drives a bank reconciliation screen: the presenter pushes loaded data in through UpdateView and
 * totals through UpdateCalculations, while the handlers here turn user edits into presenter calls
 * such as SetStatementBalance, SaveDraft, CalculateOutOfBalance and Commit. SetContext must come
 * first to pick the journal and cash account, and OnApplySettings must already have filled config,
 * because SetContext reads it. LoadData then asks the presenter for entries for the chosen
 * statement date. The load leaves the main panel disabled, and UpdateView enables it again.
 * Changing the statement date saves a draft and reloads, and the Actions column of the adjustment
 * grid hands unallocated items to accounting actions.
 */
using System;
using Task = System.Threading.Tasks.Task;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Humanizer;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using IxmeVex.Infrastructure.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI;

namespace LANBEREX.SmartClient.Accounting.Views
{
  [SmartPart]
  public partial class ReconcileActionView : BaseView, IReconcileActionView, IRibbonTabPageView
  {
    ReconcileActionViewPresenter _presenter;
    Journal journal;
    Account cashAccount;
    bool suppressEvents;

    /// <summary>
    /// Date and account of the last load; LoadData skips a request for the same day and account,
    /// and setting this to DateTime.MinValue forces the next load through.
    /// </summary>
    DateTime _currentDate;
    long _currentAccountId;

    /// <summary>
    /// Held from UpdateView so a statement date change can check which entries are already ticked.
    /// </summary>
    IList<FormattedJournalEntry> journalEntries;
    BindingList<UIReconciliationAdjustment> _adjustments;
    ReconcileActionViewConfig config;
    /// <summary>
    /// True while the commit path validates, so the date editor's Validated handler does not save a
    /// draft and reload in the middle of a commit.
    /// </summary>
    private bool isValidatingForCommit = false;
    /// <summary>
    /// Set by SetContext and cleared at the end of LoadData; while true, a date change does not
    /// prompt about deselected entries.
    /// </summary>
    private bool AccountChanging;

    public ReconcileActionView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Injected by the CompositeUI builder, which creates a new presenter; the setter links it back
    /// to this view before OnLoad uses it.
    /// </summary>
    [CreateNew]
    public ReconcileActionViewPresenter Presenter
    {
      set
      {
        _presenter = value;
        _presenter.View = this;
      }
    }
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      _presenter.OnViewReady();

      var accountSelector = new AccountSelector(accountButtonEdit);
      _presenter.WorkItem.Items.Add(accountSelector);


      // The account picker is refused for Unallocated adjustments; for other types it lists the
      // accounts of the current journal.
      accountSelector.ShowingSelector += (s1,e1)=>  
      {
        var item = (UIReconciliationAdjustment)adjustmentGridView.GetRow(adjustmentGridView.FocusedRowHandle);


        e1.Cancel = item.AdjustmentType == ReconciliationAdjustmentType.Unallocated;


        accountSelector.AccountListView.LoadAccounts(journal.JournalID, null, null);

      };
      // The picked account is written into the focused adjustment row's TargetAccount cell, except
      // for Unallocated rows.
      accountSelector.ItemSelectionCommitted += (s1, e1) =>
        {
          var item = (UIReconciliationAdjustment)adjustmentGridView.GetRow(adjustmentGridView.FocusedRowHandle);

          if (item.AdjustmentType == ReconciliationAdjustmentType.Unallocated)
          {
            return;
          }

          adjustmentGridView.SetFocusedRowCellValue(colTargetAccount, e1.SelectedItem);
        };
    }
    /// <summary>
    /// Checks every adjustment: General Ledger rows need a target account, and every row needs a
    /// description. Errors are cleared on each item first, so fixed rows lose their old marks.
    /// </summary>
    public override bool ValidateChildren()
    {
      ErrorProvider.ClearErrors();

      // Despite its name, this flag means "valid": it starts from the base result, drops to false
      // on any failed rule, and true is what lets the commit go ahead.
      var isInvalid = base.ValidateChildren();


      foreach (UIReconciliationAdjustment item in this._adjustments)
      {
        item.ClearErrors();

        if (item.AdjustmentType == ReconciliationAdjustmentType.GeneralLedger)
        {
          if (item.TargetAccountID == null)
          {
            isInvalid = false;
            item.SetPropertyError(nameof(item.TargetAccountID), "An account must be selected");
          }
        }

        if (string.IsNullOrEmpty(item.Description))
        {
          isInvalid = false;

          item.SetPropertyError(nameof(item.Description), "A description must be entered");
        }


      }

      // The warning shows whenever the result is false, whichever rule set it.
      if (!isInvalid)
      {
        _presenter.ShowMessageDialog("One or more adjustements have empty fields. Please fill in all the required fields.", "Validation Error", MessageBoxIcon.Warning, MessageBoxButtons.OK);
      }
      return isInvalid;
    }

    /// <summary>
    /// Switches the view to a journal and cash account. It reuses the presenter's saved state for
    /// that pair, or creates a new one.
    /// </summary>
    public void SetContext(Journal journal, Account cashAccount)
    {
      this.journal = journal;
      this.cashAccount = cashAccount;
      this.AccountChanging = true;
      _presenter.CurrentState = null;

      if (_presenter.ReconciliationStates != null)
      {
        _presenter.CurrentState = _presenter.ReconciliationStates.States.FirstOrDefault(
          ar => ar.JournalID == journal.JournalID && ar.AccountID == cashAccount.AccountID);
      }

      if (_presenter.CurrentState == null)
      {
        _presenter.CurrentState = new ReconcileActionViewPresenter.AccountReconciliationState(
          journal.JournalID, cashAccount.AccountID);
      }

      // An unset saved date is DateTime.MinValue, and in that case the editor keeps its current
      // value.
      if (_presenter.CurrentState.ReconciliationDate != DateTime.MinValue)
        bankStatementDate.EditValue = _presenter.CurrentState.ReconciliationDate;


      // Grid layouts are saved separately for Office and Trust journals. The adjustment layout is
      // restored only when a transactions layout exists. A stored layout that fails to load is
      // ignored, and the grid keeps its designer layout.
      if (journal.JournalType == (short)JournalType.Office
          && config.OfficeTransactionsViewLayout != null)
      {
        try
        {
          journalEntryDataGridView.RestoreLayoutFromStream(new MemoryStream(config.OfficeTransactionsViewLayout));
          if (config.OfficeAdjustmentsViewLayout != null)
            adjustmentGridView.RestoreLayoutFromStream(new MemoryStream(config.OfficeAdjustmentsViewLayout));
        }
        catch
        {
        }
      }
      else if (journal.JournalType == (short)JournalType.Trust
               && config.TrustTransactionsViewLayout != null)
      {
        try
        {
          journalEntryDataGridView.RestoreLayoutFromStream(new MemoryStream(config.TrustTransactionsViewLayout));
          if (config.TrustAdjustmentsViewLayout != null)
            adjustmentGridView.RestoreLayoutFromStream(new MemoryStream(config.TrustAdjustmentsViewLayout));
        }
        catch
        {
        }
      }
    }

    #region IReconcileActionView
    void IReconcileActionView.UpdateView(FormattedReconciliation reconciliation, Journal journal, Account account
      , IList<FormattedJournalEntry> unreconciledEntries, BindingList<UIReconciliationAdjustment> adjustments
      , IList<BankFeedTransactionData> unmatcheds)
    {
      // Rebinds every grid and editor to the newly loaded data. The finally block enables the
      // panel again, which LoadData disabled before the request.
      this.suppressEvents = true;
      try
      {
        reconciliationBindingSource.DataSource = reconciliation;

        accountBindingSource.DataSource = account;
        journalEntryBindingSource.DataSource = journalEntries = unreconciledEntries;
        adjustmentBindingSource.DataSource = _adjustments = adjustments;
        unmatchedBindingSource.DataSource = unmatcheds;
        originalBookBalanceTextEdit.EditValue = reconciliation.BookBalance;
        lastReconciledDateTextEdit.EditValue = account.LastReconciledDate;

        // GetSelectedRows returns an empty array when nothing is selected, and FirstOrDefault then
        // gives handle 0, the first row.
        GetFocusedJournalEntry(journalEntryDataGridView.GetSelectedRows().FirstOrDefault());
      }
      finally
      {
        this.suppressEvents = false;
        groupControl1.Enabled = true;
      }

      // Totals are recomputed only after binding, so the calculation sees the new entries and
      // adjustments.
      _presenter.CalculateOutOfBalance();
      statementBalanceTextBox.Focus();
    }
    void IReconcileActionView.UpdateCalculations(decimal adjustedBookBalance, decimal outOfBalance, decimal unpostedBalance)
    {
      this.adjustedBankBalanceTextEdit.EditValue = adjustedBookBalance;
      this.outOfBalanceTextEdit.EditValue = outOfBalance;
      unpostedBalanceTextEdit.EditValue = unpostedBalance;
    }
    void IReconcileActionView.UpdateLookUp(IList<ReconciliationAdjustmentTypeInfo> adjustmentType)
    {
      adjustmentTypeBindingSource.DataSource = adjustmentType;
    }
    #endregion
    #region IRibbonTabPageView Members
    public DevExpress.XtraBars.BarCheckItem TabBarItem
    {
      get
      {
        return tabBarCheckItem;
      }
    }
    /// <summary>
    /// Adds the reconciliation task group to the shared contextual ribbon page while this view is
    /// active. OnPageDeactivate removes it again.
    /// </summary>
    public void OnPageActivate()
    {
      UIExtensionSite ribbonTabPage = _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"];
      if (ribbonTabPage != null && supplierRibbonPageGroup != null)
      {
        ribbonTabPage.Add(supplierRibbonPageGroup);
      }

      LoadData();
    }
    public void OnPageDeactivate()
    {
      UIExtensionSite ribbonTabPage = _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"];
      if (ribbonTabPage != null && supplierRibbonPageGroup != null)
      {
        ribbonTabPage.Remove(supplierRibbonPageGroup);
      }
    }
    public void OnPageLoad()
    {
      LoadData();
    }

    /// <summary>
    /// Does nothing until SetContext has supplied a journal and cash account.
    /// </summary>
    public void LoadData()
    {
      if (journal != null && cashAccount != null)
      {
        // An empty date editor reports DateTime.MinValue, so today is used instead.
        DateTime statementDate = DateTime.Today;
        if (bankStatementDate.DateTime != DateTime.MinValue)
        {
          statementDate = DateTime.SpecifyKind(bankStatementDate.DateTime, DateTimeKind.Local);
        }

        // Only the day is compared. For example, a statement date of 31 Mar 09:00 after a load for
        // 31 Mar 00:00 on the same account returns early.
        if (_currentDate.Date == statementDate.Date && _currentAccountId == cashAccount.AccountID)
        {
          return;
        }

        _currentDate = statementDate;
        _currentAccountId = cashAccount.AccountID;

        // The panel stays disabled until the presenter calls UpdateView.
        groupControl1.Enabled = false;
        _presenter.LoadJournalEntries(journal, cashAccount, statementDate);

        decimal statementBalance;
        // A failed parse leaves the balance at 0, which is what the presenter then receives.
        // Like the Validated handler, this call uses currency number styles.
        decimal.TryParse(statementBalanceTextBox.Text, NumberStyles.Currency, CultureInfo.CurrentCulture, out statementBalance);
        _presenter.SetStatementBalance(statementBalance);

        AccountChanging = false;
      }
    }
    #endregion
    #region UI Events

    /// <summary>
    /// Runs the full validation and then the presenter's commit. While validation runs, the commit
    /// flag stops the date editor from reloading. The panel is enabled again in the finally block
    /// whether the commit succeeds or throws.
    /// </summary>
    private void reconcileBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      isValidatingForCommit = true;
      try
      {
        if (ValidateChildren())
        {
          groupControl1.Enabled = false;
          try
          {
            _presenter.Commit();
          }
          catch
          {
            groupControl1.Enabled = true;
            throw;
          }
        }
      }
      finally
      {
        isValidatingForCommit = false;
        groupControl1.Enabled = true;
      }
    }
    private void printBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
    }
    private void statementBalanceTextBox_Validated(object sender, EventArgs e)
    {
      decimal value;
      decimal.TryParse(statementBalanceTextBox.Text, NumberStyles.Currency, CultureInfo.CurrentCulture, out value);
      _presenter.SetStatementBalance(value);
    }




    /// <summary>
    /// Deleting adjustment rows changes the totals, so the variance is recomputed straight away.
    /// </summary>
    private void adjustmentGridView_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Delete)
      {
        adjustmentGridView.DeleteSelectedRows();
        _presenter.CalculateOutOfBalance();
      }

    }

    /// <summary>
    /// The selected rows are turned into entries before any flag changes. Only entries posted to
    /// the current cash account are ticked; other selected rows are skipped without notice.
    /// </summary>
    private void reconcileEntryBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      foreach (FormattedJournalEntry item in
        journalEntryDataGridView.GetSelectedRows()
          .Select(handle => (FormattedJournalEntry)journalEntryDataGridView.GetRow(handle)).ToArray())
      {
        if (item.AccountID == cashAccount.AccountID)
        {
          item.IsReconciled = true;
        }
      }
    }

    private void unreconcileEntryBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      foreach (FormattedJournalEntry item in
        journalEntryDataGridView.GetSelectedRows()
          .Select(handle => (FormattedJournalEntry)journalEntryDataGridView.GetRow(handle)).ToArray())
      {
        if (item.AccountID == cashAccount.AccountID)
        {
          item.IsReconciled = false;
        }
      }
    }

    /// <summary>
    /// The reconcile popup opens only on a right-click over a real data row, not over headers, the
    /// footer or empty space.
    /// </summary>
    private void journalEntryDataGridView_ShowGridMenu(object sender, DevExpress.XtraGrid.Views.Grid.GridMenuEventArgs e)
    {
      if (e.MenuType == DevExpress.XtraGrid.Views.Grid.GridMenuType.Row
          && e.HitInfo.InRow
          && e.HitInfo.IsValid)
      {
        reconcilePopupMenu.ShowPopup(Cursor.Position);
      }
    }

    private void journalEntryDataGridView_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
    {
    }

    private void journalEntryDataGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
    {
      var focusedHandle = e.FocusedRowHandle;
      GetFocusedJournalEntry(focusedHandle);
    }

    /// <summary>
    /// Editing is a grid-wide switch, so it is reset each time focus moves. A row can be edited
    /// only if it belongs to the cash account and is dated before the day after the statement date.
    /// For example, with a statement date of 31 Mar the limit is 1 Apr 00:00: a 31 Mar 15:00 entry
    /// can be edited and a 1 Apr entry cannot.
    /// </summary>
    private void GetFocusedJournalEntry(int focusedHandle)
    {
      var entryView = journalEntryDataGridView.GetRow(focusedHandle) as FormattedJournalEntry;

      if (entryView == null)
        return;

      journalEntryDataGridView.OptionsBehavior.Editable = entryView.AccountID == cashAccount.AccountID && entryView.EntryDate < bankStatementDate.DateTime.AddDays(1);
    }

    /// <summary>
    /// Uses the same rule as GetFocusedJournalEntry: rows the user cannot tick are drawn in silver.
    /// </summary>
    private void journalEntryDataGridView_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
    {
      var entryView = journalEntryDataGridView.GetRow(e.RowHandle) as FormattedJournalEntry;

      if (entryView == null)
        return;

      e.Appearance.ForeColor = entryView.AccountID == cashAccount.AccountID && entryView.EntryDate < bankStatementDate.DateTime.AddDays(1)
        ? Color.Black : Color.Silver;
    }

    /// <summary>
    /// PostEditor pushes a reconcile tick that is still being edited into its entry. The two
    /// DoValidate calls push pending editor values, so the saved draft holds what is on screen.
    /// </summary>
    private void saveDraftBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      journalEntryDataGridView.PostEditor();

      statementBalanceTextBox.DoValidate();
      bankStatementDate.DoValidate();
      _presenter.SaveDraft(clearState: false);
      _presenter.MessageBoxService.Show(String.Format(@"Draft reconciliation saved"),
        "Draft Saved",
        MessageBoxButtons.OK,
        MessageBoxIcon.Asterisk);
    }

    /// <summary>
    /// Clearing _currentDate gets past LoadData's same-date check. The draft is saved first, with
    /// its state kept.
    /// </summary>
    private void reloadBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      _currentDate = DateTime.MinValue;
      _presenter.SaveDraft(clearState: false);
      LoadData();
    }

    private void bankStatementDate_Validated(object sender, EventArgs e)
    {
      SetStatementDate();
    }

    private void bankStatementDate_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
      {
        bankStatementDate.DoValidate();
      }
    }

    /// <summary>
    /// The date binding normally writes back on validation; writing it here puts the new date into
    /// the reconciliation before the draft is saved and entries are reloaded for that date.
    /// </summary>
    private void SetStatementDate()
    {
      if (isValidatingForCommit)
        return;

      bankStatementDate
          .DataBindings["EditValue"]
          .WriteValue();
      _presenter.SaveDraft(clearState: false);
      LoadData();
    }

    /// <summary>
    /// Closing the calendar popup saves and reloads at once, without waiting for the editor to lose
    /// focus. Unlike SetStatementDate, this path does not check the commit flag.
    /// </summary>
    private void bankStatementDate_Closed(object sender, ClosedEventArgs e)
    {
      bankStatementDate
          .DataBindings["EditValue"]
          .WriteValue();
      _presenter.SaveDraft(clearState: false);
      LoadData();
    }

    private void printDraftReconciliationButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      var documents = _presenter.GetPrintOut();
      IPrintingService printService =
        _presenter.WorkItem.Services.Get<IPrintingService>();
      printService.ShowPrintPreview(
        UIResources.BankReconciliation, documents);
    }

    private void unpresentedChequesButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      var documents = _presenter.GetUnpresentedChequesPrintOut();
      IPrintingService printService =
        _presenter.WorkItem.Services.Get<IPrintingService>();
      printService.ShowPrintPreview(
        UIResources.UnpresentedCheques, documents);
    }




    /// <summary>
    /// Before data is loaded, while the account is changing, or when the date is cleared, the
    /// change goes through without a prompt. Otherwise it warns if a ticked entry falls on or after
    /// the day after the new date. For example, a new date of 15 Mar gives a limit of 16 Mar, so a
    /// ticked 20 Mar entry triggers the prompt, and answering No cancels the change.
    /// </summary>
    private void BankStatementDate_EditValueChanging(object sender, ChangingEventArgs e)
    {
      if (journalEntries == null || AccountChanging || !(e.NewValue is DateTime))
        return;

      var toDate = ((DateTime)e.NewValue).AddDays(1);

      if (journalEntries.Where(j => j.IsReconciled).Any(j => j.EntryDate >= toDate))
      {
        e.Cancel = DialogResult.No == MessageBox.Show("One or more entries selected for reconciliation will be deselected with this change. Are you sure you want to proceed?", "Bank Statement Date", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
      }
    }
    #endregion
    #region Settings
    /// <summary>
    /// Ensures config is never null, since SetContext reads layouts from it.
    /// </summary>
    protected override void OnApplySettings()
    {
      config = GetViewConfig<ReconcileActionViewConfig>();
      if (config == null)
      {
        config = new ReconcileActionViewConfig();
      }
    }


    /// <summary>
    /// Both grid layouts are stored under the current journal's type. For journals that are neither
    /// Office nor Trust, the config is saved without the new layouts. This relies on SetContext
    /// having set journal.
    /// </summary>
    protected override void OnSaveSettings()
    {
      MemoryStream memoryStream = new MemoryStream();
      journalEntryDataGridView.SaveLayoutToStream(memoryStream);

      MemoryStream stream = new MemoryStream();
      adjustmentGridView.SaveLayoutToStream(stream);

      if (journal.JournalType == (short)JournalType.Office)
      {
        config.OfficeTransactionsViewLayout = memoryStream.ToArray();
        config.OfficeAdjustmentsViewLayout = stream.ToArray();
      }
      else if (journal.JournalType == (short)JournalType.Trust)
      {
        config.TrustTransactionsViewLayout = memoryStream.ToArray();
        config.TrustAdjustmentsViewLayout = stream.ToArray();
      }

      base.SaveViewConfig(config);
    }

    #endregion
    /// <summary>
    /// This handler is shared by the three action editors. Each editor keeps Allocate at index 0
    /// and Lodgement at index 1, using a hidden placeholder button where one is missing, so the
    /// index alone picks the action.
    /// </summary>
    private void allocateButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
    {
      try
      {
        allocateLodgeButtonEdit.ReadOnly = true;

        if (e.Button.Index == 0)
        {
          AllocateUnallocated();

          return;
        }

        // The lodgement task is not awaited, so the finally block clears ReadOnly as soon as
        // CreateLodgement reaches its first await, not when the lodgement work ends.
        _ = CreateLodgement();

      }
      finally
      {
        allocateLodgeButtonEdit.ReadOnly = false;
      }
    }

    /// <summary>
    /// Reuses the lodgement already on the adjustment, or asks the presenter to build one. When
    /// that action commits, the result is stored in the adjustment's LodgementUpdate.
    /// </summary>
    private async Task CreateLodgement()
    {
      var entry = adjustmentGridView.GetFocusedRow() as UIReconciliationAdjustment;

      var lodgement = entry.Lodgement ?? await _presenter.MakeLodgement(entry);

      _presenter.ActionCatalog
          .Execute("O:Accounting.CreateLodgement", this.WorkItem, this, new CreateLodgementTarget()
          {
            Lodgement = new UILodgement(lodgement, WorkItem),
            OnCommit = ld => entry.LodgementUpdate = ld
          });
    }

    /// <summary>
    /// Only a focused adjustment with an unallocated entry ID, in an Office or Trust journal, gets
    /// this far.
    /// </summary>
    private void AllocateUnallocated()
    {
      var entry = adjustmentGridView.GetFocusedRow() as UIReconciliationAdjustment;

      if (entry == null || entry.UnallocatedEntryID == null)
        return;

      var isTrust = this.journal.JournalType == (short)JournalType.Trust;
      var isOffice = this.journal.JournalType == (short)JournalType.Office;

      if (!isTrust && !isOffice)
        return;


      // After a successful recording, the same steps as the reload button run: force a reload,
      // save the draft, and reload the entries.
      Action<AccountingEvent> onSucceeded = ae =>
        {
          this._currentDate = DateTime.MinValue;
          _presenter.SaveDraft(clearState: false);
          LoadData();
        };

      // Only Unallocated rows with a non-zero amount are acted on. A debit starts the receipt
      // action and a credit starts the payment action, each in its Office or Trust form.
      if (entry.AdjustmentType == ReconciliationAdjustmentType.Unallocated)
      {
        if (entry.Amount == 0)
          return;

        if (entry.IsDebit)
        {
          if (isOffice)
          {
            _presenter.ActionCatalog.Execute("O:Accounting.RecordOfficeReceipt", this.WorkItem.Parent, this, new RecordReceiptActionTarget
            {
              UnallocatedEntryID = entry.UnallocatedEntryID,
              OnSucceeded = onSucceeded
            });

            return;
          }

          if (isTrust)
          {
            _presenter.ActionCatalog.Execute("O:Accounting.RecordTrustReceipt", this.WorkItem.Parent, this, new RecordReceiptActionTarget
            {
              UnallocatedEntryID = entry.UnallocatedEntryID,
              OnSucceeded = onSucceeded
            });
          }
        }
        else
        {
          if (isOffice)
          {
            _presenter.ActionCatalog.Execute("O:Accounting.RecordOfficePayment", this.WorkItem.Parent, this, new RecordPaymentActionTarget()
            {
              UnallocatedEntryID = entry.UnallocatedEntryID,
              OnSucceeded = onSucceeded
            });

            return;
          }

          if (isTrust)
          {
            _presenter.ActionCatalog.Execute("O:Accounting.RecordTrustPayment", this.WorkItem.Parent, this, new RecordPaymentActionTarget()
            {
              UnallocatedEntryID = entry.UnallocatedEntryID,
              OnSucceeded = onSucceeded
            });
          }
        }
      }
    }
    /// <summary>
    /// Choosing General Ledger shows the Account column; choosing another type does not hide it
    /// again here.
    /// </summary>
    private void adjustmentTypeLookUpEdit_EditValueChanged(object sender, EventArgs e)
    {
      if ((ReconciliationAdjustmentType)((LookUpEdit)sender).EditValue == ReconciliationAdjustmentType.GeneralLedger)
      {
        colTargetAccount.Visible = true;
      }
    }

    /// <summary>
    /// Picks the Actions cell editor for each row, starting from the disabled editor. With no
    /// unallocated entry ID, debit rows get Lodgement only and credit rows stay disabled. With an
    /// ID, debit rows get Allocate and Lodgement, and credit rows get Allocate only.
    /// </summary>
    private void adjustmentGridView_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
    {
      if (colAllocateButton == e.Column)
      {
        e.RepositoryItem = disabledButtonEdit;

        var entry = adjustmentGridView.GetRow(e.RowHandle) as UIReconciliationAdjustment;

        if (entry == null)
          return;

        if (entry.UnallocatedEntryID == null)
        {
          e.RepositoryItem = entry.IsDebit ? lodgeButtonEdit : disabledButtonEdit;
          return;
        }

        e.RepositoryItem = entry.IsDebit ? allocateLodgeButtonEdit : allocateButtonEdit;
      }
    }
  }
}
