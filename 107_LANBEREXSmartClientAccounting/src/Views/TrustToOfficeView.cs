/*
 * Lets the user pick issued invoices, matter disbursements or matter credits to pay from trust to
 * office for one division and account, and turns that pick into a transfer. The presenter hands in
 * two ItemTrackingList instances, search results through OnUpdateSearchResult and the selection
 * through OnUpdateData. Committing rows moves them from the search grid to the selection grid, and
 * deselecting moves them back. Editing a selection row's Target swaps its editor by allocation
 * type, and each selector writes the chosen item and its matter summary onto the focused row.
 * GetTransferTarget converts the selection into transfer items, and both grid layouts persist
 * through a private config.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Constants;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.Accounting.Resources;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views;

[SmartPart]
public partial class TrustToOfficeView : ItemListView, ITrustOfficeTransferSmartPart
{
    /// <summary>
    /// Set by the CreateNew property setter; the search, balance refresh and every selector handler
    /// call through it, so they need it injected first.
    /// </summary>
    private TrustToOfficeViewPresenter _presenter;
    /// <summary>
    /// Set only by SetContext; while it is null OnPerformSearch returns without searching.
    /// </summary>
    private FormattedAccountingDivision _contextDivision;
    /// <summary>
    /// Context account used for balance refresh and as the AccountID passed to AutoApply;
    /// RefreshTrustBalances replaces it when given a non-null account.
    /// </summary>
    private FormattedAccount _contextAccount;
    /// <summary>
    /// Search results bound to searchGridView; null until OnUpdateSearchResult runs or an import
    /// creates it, which is why it is accessed with ?. or ??=.
    /// </summary>
    private ItemTrackingList<UITrustToOfficeTarget> _results;
    /// <summary>
    /// Selection bound to selectedGridView; several members dereference it without a null check, so
    /// OnUpdateData must have run before selections are committed or transfers built.
    /// </summary>
    private ItemTrackingList<UITrustToOfficeTarget> _selection;
    private MatterSelector matterSelector;
    private DisbursementSelector disbursementSelector;
    private InvoiceSelector invoiceSelector;
    /// <summary>
    /// Holds saved grid layouts; assigned in OnApplySettings and written back in OnSaveSettings.
    /// </summary>
    private TrustToOfficeViewConfig _config;

    public TrustToOfficeView()
    {
        InitializeComponent();
        // Hands both grid views to the base list view so its search and selection handling works
        // on these grids.
        ItemXtraGridView = searchGridView;
        SelectionXtraGridView = selectedGridView;

        // Resource captions replace the captions set in the designer for these columns.
        colMatterTotalTrustBalance1.Caption = colMatterTotalTrustBalance.Caption = UIResources.TrustBalance;
        colProtectedTrustAmount.Caption = colProtectedTrustAmount1.Caption = UIResources.TrustProtectedAmount;
        // The locals only hold the format objects, so the chained assignment below can set all
        // four balance columns at once.
        var displayFormat = colMatterTrustBalance.DisplayFormat;
        var gridColumnDisplayFormat = colMatterTrustBalance1.DisplayFormat;
        var gridColumnDisplayFormat1 = colClearedBalance.DisplayFormat;
        var gridColumnDisplayFormat2 = colClearedBalance1.DisplayFormat;
        // Both trust balance columns and the four available and cleared balance columns switch
        // from the designer's DR format string to the shared resource format.
        colMatterTotalTrustBalance.DisplayFormat.FormatString = colMatterTotalTrustBalance1.DisplayFormat.FormatString = FormatResources.CurrencyCreditPositive;
        gridColumnDisplayFormat2.FormatString = gridColumnDisplayFormat1.FormatString = gridColumnDisplayFormat.FormatString =
            displayFormat.FormatString = FormatResources.CurrencyCreditPositive;

        colResponsiblePerson.Caption = UIResources.ResponsiblePerson;
        colActingPerson.Caption = UIResources.ActingPerson;
        colActingPerson1.Caption = UIResources.ActingPerson;
        colResponsiblePerson1.Caption = UIResources.ResponsiblePerson;
    }

    /// <summary>
    /// CompositeUI's CreateNew makes a new presenter and injects it through this setter when the
    /// view is built.
    /// </summary>
    [CreateNew]
    public TrustToOfficeViewPresenter Presenter
    {
        set
        {
            _presenter = value;
            // The back reference is set before the selectors are created, since they register in
            // the presenter's work item.
            _presenter.View = this;

            #region AddMatterSelector

            // Wraps the matter button editor; a committed matter goes to
            // MatterSelector_SelectionCommitted.
            matterSelector = new MatterSelector(matterButtonEdit);
            _presenter.WorkItem.Items.Add(matterSelector);
            matterSelector.ItemSelectionCommitted += MatterSelector_SelectionCommitted;

            #endregion

            #region AddDisbursementSelector

            disbursementSelector = new DisbursementSelector(disbursementButtonEdit);
            // The disbursement selector gets no context type here; its list is filled by the
            // ShowingSelector handler instead.
            disbursementSelector.SetContextType(null);
            _presenter.WorkItem.Items.Add(disbursementSelector);
            disbursementSelector.ShowingSelector += DisbursementSelector_ShowingSelector;
            disbursementSelector.ItemSelectionCommitted += DisbursementSelector_ItemSelectionCommitted;

            #endregion

            #region AddInvoiceSelector

            // Wraps the invoice button editor, which is also the Target column's default editor.
            invoiceSelector = new InvoiceSelector(invoiceButtonEdit);
            _presenter.WorkItem.Items.Add(invoiceSelector);
            invoiceSelector.ShowingSelector += InvoiceSelector_ShowingSelector;
            invoiceSelector.ItemSelectionCommitted += InvoiceSelector_ItemSelectionCommitted;

            #endregion
        }
    }

    /// <summary>
    /// Chooses which row balance becomes DisbursementReceiptableValue in GetTransferTarget:
    /// BalanceExclTax when true, Balance otherwise.
    /// </summary>
    public bool TransferDisbursementsAtNet { get; set; }

    public void SetContext(FormattedAccountingDivision division, FormattedAccount account)
    {
        _contextDivision = division;
        _contextAccount = account;
        // Rows already loaded get balances for the new account before a fresh search limited to
        // issued invoices runs.
        RefreshBalances(account);
        OnPerformSearch(new SearchEventArgs(new InvoiceSearchCriteria
        {
            InvoiceStatuses =
                [InvoiceStatusType.Issued]
        }));
    }

    #region overrides

    protected override void OnApplySettings()
    {
        // Without stored settings a blank config is used, whose layout arrays are null; restoring
        // from them in OnLoad throws inside the try blocks and is ignored.
        _config = base.GetViewConfig<TrustToOfficeViewConfig>();
        if (_config == null)
        {
            _config = new TrustToOfficeViewConfig();
        }
    }

    protected override void OnSaveSettings()
    {
        // Each grid's layout is saved to a byte array and stored on the config before the base
        // saves it.
        MemoryStream selectViewLayout = new MemoryStream();
        selectedGridView.SaveLayoutToStream(selectViewLayout);

        MemoryStream searchViewLayout = new MemoryStream();
        searchGridView.SaveLayoutToStream(searchViewLayout);

        _config.SelectionViewLayout = selectViewLayout.ToArray();
        _config.SearchViewLayout = searchViewLayout.ToArray();
        SaveViewConfig(_config);
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        
        // The search bar is created as a smart part in the presenter's work item, defaults to
        // issued invoices, and has advanced options and parameter saving turned off.
        var searchBarView = _presenter.WorkItem.SmartParts.AddNew<InvoiceSearchBarView>();
        searchBarView.SetDefaultStatus([InvoiceStatusType.Issued]);
        SearchBar = searchBarView;
        searchBarView.AdvancedOptionsVisible = false;
        searchBarView.SetSaveParametersEnabled(false);

        ShowBottomButtons = true;

        // Holding Shift while the view loads skips restoring saved layouts, so the designer
        // layouts stay in place.
        if (!DesignMode && ModifierKeys != Keys.Shift && _config != null)
        {
            try
            {
                selectedGridView.RestoreLayoutFromStream(new MemoryStream(_config.SelectionViewLayout));
            }
            catch
            {
                // Don't care if this fails
            }

            try
            {
                searchGridView.RestoreLayoutFromStream(new MemoryStream(_config.SearchViewLayout));
            }
            catch
            {
                // Don't care if this fails
            }
        }

        // The presenter is told the view is ready only after the search bar and layouts are in
        // place.
        _presenter.OnViewReady();
    }

    internal void ActivatePage()
    {
        // The ribbon group is added only if the extension site is registered and does not already
        // hold it, so repeated activation adds it once.
        if (WorkItem.UIExtensionSites.Contains(UIExtensionSiteNames.TrustOfficeTransferGroups))
        {
            UIExtensionSite site = WorkItem.UIExtensionSites[UIExtensionSiteNames.TrustOfficeTransferGroups];
            if (site != null && !site.Contains(invoiceRibbonPageGroup))
            {
                site.Add(invoiceRibbonPageGroup);
            }
        }
    }

    internal void DeactivatePage()
    {
        // Mirrors ActivatePage: the group is removed only when the site exists and holds it.
        if (WorkItem.UIExtensionSites.Contains(UIExtensionSiteNames.TrustOfficeTransferGroups))
        {
            UIExtensionSite site = WorkItem.UIExtensionSites[UIExtensionSiteNames.TrustOfficeTransferGroups];
            if (site != null && site.Contains(invoiceRibbonPageGroup))
            {
                site.Remove(invoiceRibbonPageGroup);
            }
        }
    }

    protected override void OnPerformSearch(SearchEventArgs e)
    {
        if (_contextDivision == null)
        {
            return;
        }

        // The cast requires the search bar to supply InvoiceSearchCriteria; any other criteria
        // type throws.
        var criteria = (InvoiceSearchCriteria) e.SearchCriteria;
        _presenter.FindInvoices(_contextDivision,criteria, e.PageInfo, _contextAccount);
    }

    protected override void OnItemSelectionCommit(SelectEventArgs e)
    {
        // Each committed item is added to the selection, then the selected rows are removed from
        // the search grid so the item shows in only one grid.
        foreach (UITrustToOfficeTarget i in e.SelectedItems.Cast<UITrustToOfficeTarget>())
        {
            _selection.Add(i);
            searchGridView.DeleteSelectedRows();
        }
    }

    protected override void OnItemDeselect(SelectEventArgs e)
    {
        // Rows go back to the search results only when results exist; otherwise they are just
        // removed from the selection grid.
        foreach (UITrustToOfficeTarget i in e.SelectedItems.Cast<UITrustToOfficeTarget>())
        {
            selectedGridView.DeleteSelectedRows();
            _results?.Add(i);
        }
    }

    #endregion

    #region Event Handlers

    private void MatterSelector_SelectionCommitted(object sender, SelectEventArgs e)
    {
        // Selections that are not a FormattedMatter are ignored.
        if (e.SelectedItem is not FormattedMatter matter)
        {
            return;
        }

        var matterSummary = _presenter.GetMatterSummary(matter);
        var row = SelectionXtraGridView.GetFocusedRow() as UITrustToOfficeTarget;

        // With no focused selection row the matter summary is still fetched but nothing is
        // written.
        if (row != null)
        {
            row.Target = matter;
            row.MatterSummary = matterSummary.MatterAccountSummary;
        }
    }

    private void DisbursementSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
    {
        var selected = e.SelectedItem as FormattedDisbursement;
        var row = SelectionXtraGridView.GetFocusedRow() as UITrustToOfficeTarget;
        if (row != null)
        {
            // The row's target becomes the disbursement, and its matter summary comes from the
            // disbursement's matter.
            row.Target = selected;
            var matterSummary = _presenter.GetMatterSummary(selected.Matter);
            row.MatterSummary = matterSummary.MatterAccountSummary;
        }
    }

    private void DisbursementSelector_ShowingSelector(object sender, CancelEventArgs e)
    {
        // Without a focused selection row the selector opens without running a new search.
        var item = (UITrustToOfficeTarget)SelectionXtraGridView.GetRow(SelectionXtraGridView.FocusedRowHandle);
        if (item == null)
        {
            return;
        }

        var view = disbursementSelector.MatterDisbursementListView;
        // Lists unpaid, billable disbursements of any disbursement type.
        var criteria = new DisbursementSearchCriteria
        {
            DisbursementType = null,
            PaymentStatusType = [PaymentStatusType.Unpaid],
            BillingStatusType = [BillingStatusType.Billable]
        };
        view.Find(criteria);
    }

    private void InvoiceSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
    {
        var selected = e.SelectedItem as FormattedInvoice;
        var row = SelectionXtraGridView.GetFocusedRow() as UITrustToOfficeTarget;
        if (row != null)
        {
            // The row's target becomes the invoice, and its matter summary comes from the
            // invoice's matter.
            row.Target = selected;
            var matterSummary = _presenter.GetMatterSummary(selected.Matter);
            row.MatterSummary = matterSummary.MatterAccountSummary;
        }
        
    }

    private void InvoiceSelector_ShowingSelector(object sender, CancelEventArgs e)
    {
        var item = (UITrustToOfficeTarget)SelectionXtraGridView.GetRow(SelectionXtraGridView.FocusedRowHandle);
        if (item == null)
        {
            return;
        }
        var view = invoiceSelector.InvoiceListView;
        // Lists only issued invoices that have a trust balance.
        var criteria = new InvoiceSearchCriteria
        {
            InvoiceStatuses =
                [InvoiceStatusType.Issued],
            HasTrustBalance = true
        };
        view.ListByCriteria(criteria);
    }

    private void selectedGridView_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
    {
        // Only the Target column swaps editors, chosen by the row's TargetType: matter credits get
        // the matter editor, invoices the invoice editor and matter disbursements the disbursement
        // editor; any other or empty type keeps the column's default invoice editor.
        if(e.Column == colTarget)
        {
            AllocationTargetTypes? recordType = selectedGridView.GetRowCellValue(e.RowHandle, colAllocationType) as AllocationTargetTypes?;
            if (recordType == AllocationTargetTypes.MatterCredits)
            {
                e.RepositoryItem = matterButtonEdit;
            }
            else if(recordType == AllocationTargetTypes.Invoice)
            {
                e.RepositoryItem = invoiceButtonEdit;
            }
            else if (recordType == AllocationTargetTypes.MatterDisbursement)
            {
                e.RepositoryItem = disbursementButtonEdit;
            }
        }
        
    }

    private void autoApplyButton_Click(object sender, EventArgs e)
    {
        // Uses the context account's ID; the button is shown only while the selection tab is
        // active.
        _presenter.AutoApply(_contextAccount.AccountID);
    }

    private void viewInvoiceBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
    {
        var row = GetSelectedEntity() as UITrustToOfficeTarget;
        // Rows without an invoice are ignored.
        if (row?.Invoice != null)
        {
            _presenter.ViewInvoice(row.Invoice);
        }
    }

    private void openMatterBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
    {
        // Rows without a matter ID are ignored.
        if (GetSelectedEntity() is UITrustToOfficeTarget item && item.MatterID != null)
        {
            _presenter.OpenMatter(item.MatterID.Value);
        }
    }

    #endregion

    #region private methods

    private decimal CalculateInvoiceTotal()
    {
        // Null amounts are skipped, so amounts 100, null and 25.50 total 125.50;
        // TotalAmountChanged is raised on every call.
        var result = (_selection.Sum(si => si.AmountToPay)) ?? 0;
        TotalAmountChanged?.Invoke(this, new EventArgs<decimal>(result));
        return result;
    }

    #endregion

    #region ITrustOfficeTransferSmartPart Members

    public void OnUpdateSearchResult(ItemTrackingList<UITrustToOfficeTarget> results)
    {
        // Stores and binds the same list in one step, then updates the base paging state from it.
        itemBindingSource.DataSource = _results = results;
        SetPageInfo(results);
    }

    public void OnUpdateData(ItemTrackingList<UITrustToOfficeTarget> selection)
    {
        // The type lookup is built from the enum and cut down to invoice, matter disbursement and
        // matter credits by comparing each entry's InternalValue.
        targetTypeBindingSource.DataSource = EnumUtils.ToBindingList<AllocationTargetTypes, AllocationTargetTypeInfo>()
                                             .Where(t => new [] 
                                                 { 
                                                     AllocationTargetTypes.Invoice,
                                                     AllocationTargetTypes.MatterDisbursement,
                                                     AllocationTargetTypes.MatterCredits,
                                                 }
                                             .Contains((AllocationTargetTypes)t.InternalValue)).ToList();

        selectionBindingSource.DataSource = _selection = selection;
        // Every change to the selection list recalculates the total and raises TotalAmountChanged.
        _selection.ListChanged += (s,e) =>
                                      {
                                          CalculateInvoiceTotal();
                                      };
    }

    public event EventHandler<EventArgs<decimal>> TotalAmountChanged;

    public TransferTarget GetTransferTarget()
    {
        TransferTarget tt = new TransferTarget();

        foreach (UITrustToOfficeTarget i in _selection)
        {
            // A disbursement row clears MatterID so the item refers to the disbursement, and a
            // null amount counts as zero; rows of 100 and null give a target Amount of 100.
            TransferItem t = new TransferItem
            {
                InvoiceID = i.InvoiceID,
                MatterID = i.Disbursement != null ? null : i.MatterID,
                DisbursementID = i.Disbursement?.DisbursementID,
                AmountToPay = i.AmountToPay ?? 0,
            };

            if (t.DisbursementID != null)
            {
                // The receiptable value is set only for disbursement items, net or gross according
                // to TransferDisbursementsAtNet.
                t.DisbursementReceiptableValue = TransferDisbursementsAtNet? i.BalanceExclTax : i.Balance;
            }

            tt.TransferItems.Add(t);
            tt.Amount += t.AmountToPay;
        }

        return tt;
    }

    public void RefreshTrustBalances(FormattedAccount account)
    {
        // A null account leaves the context and the balances unchanged.
        if (account == null)
        {
            return;
        }
        this._contextAccount = account;
        RefreshBalances(account);
    }

    private void RefreshBalances(FormattedAccount account)
    {
        // Both lists are recomputed row by row from each row's MatterSummary against the given
        // account; a null list is skipped.
        _results?.ForEach(fa =>
        {
            fa.MatterTrustBalance = _presenter.GetAccountTrustBalance(account, fa.MatterSummary);
            fa.ClearedTrustBalance = _presenter.GetClearedAccountTrustBalance(account, fa.MatterSummary);
        });
        _selection?.ForEach(fa =>
        {
            fa.MatterTrustBalance = _presenter.GetAccountTrustBalance(account, fa.MatterSummary);
            fa.ClearedTrustBalance = _presenter.GetClearedAccountTrustBalance(account, fa.MatterSummary);
        });
    }

    public object GetTransferList()
    {
        // Returns the live selection list, not a copy.
        return _selection;
    }

    #endregion

    private void xtraTabControl1_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
    {
        // Auto Apply is shown only while the selection tab is active.
        autoApplyButton.Visible = e.Page == selectedTabPage;
    }

    private async void importTransferListButton_ItemClick(object sender, ItemClickEventArgs e)
    {
        using WorkItem importAllocationWorkItem = this.WorkItem.WorkItems.AddNew<WorkItem>();
        // The import view runs in its own child work item, which is disposed when this handler
        // finishes.
        var importAllocationView = importAllocationWorkItem.SmartParts.AddNew<AllocationImportView>();
        importAllocationView.SetTrustToOfficeMode();
        IWorkspace diag = importAllocationWorkItem.Workspaces["ModalWindows"];
        var crudView = importAllocationView;
        // The modal dialog blocks here; the imported targets are read only after it closes.
        diag.Show(crudView, new RibbonWindowSmartPartInfo()
        {
            Title = "Import Allocations",
            Modal = true,
            MaximizeBox = false,
            MinimizeBox = false,
        });
        var importedList = importAllocationView.GetAllocationTargets();
        if (importedList == null || !importedList.Any())
        {
            return;
        }

        // Creates the results list if no search has run yet, so imported rows have somewhere to
        // go.
        _results ??= [];
        (await _presenter.AddCsvAllocationsAsync(importedList)).ForEach(a =>
        {
            _results.Add(a);
        });
        // Rebinding refreshes the search grid so the imported rows can be located by invoice
        // number below.
        OnUpdateSearchResult(_results);
        // Every imported target must be a FormattedInvoice, since the cast throws for any other
        // type.
        var ids = importedList.Select(item => ((FormattedInvoice)item.Target).InvoiceID).ToList();
        if (ids.Any())
        {
            // Each result matching an imported invoice ID moves to the selection and is deleted
            // from the search grid; LocateByValue returns int.MinValue when no row matches, and
            // then nothing is deleted.
            _results.Where(item => item.InvoiceID.HasValue && ids.Contains(item.InvoiceID.Value))
                .ToList()
                .ForEach(item =>
                {
                    _selection.Add(item);
                    var rowIndex = searchGridView.LocateByValue("InvoiceNumber", item.InvoiceNumber);
                    if (rowIndex != int.MinValue)
                    {
                        searchGridView.DeleteRow(rowIndex);
                    }
                });
            // Switching to the selection tab by code also sets the button visibility directly.
            xtraTabControl1.SelectedTabPage = selectedTabPage;
            autoApplyButton.Visible = xtraTabControl1.SelectedTabPage == selectedTabPage;
        }
    }
    
    /// <summary>
    /// Serialized through DataContract by the base config handling; each property holds one grid's
    /// saved layout bytes.
    /// </summary>
    [DataContract]
    private class TrustToOfficeViewConfig : BaseConfig
    {
        [DataMember]
        public byte[] SelectionViewLayout { get; set; }
        [DataMember]
        public byte[] SearchViewLayout { get; set; }
    }
}
