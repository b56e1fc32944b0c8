/*
 * Builds the accounting tabs of a matter editor and keeps them tied to the matter being edited.
 * When the work item is built up it checks the user's permissions and adds one tab placeholder per
 * permitted view to the workspace, recording each tab's settings in a shared dictionary. When the
 * edited matter changes, it loads or creates the matching accounting record, passes it to
 * descendant views and shows or hides every tab. When the matter is committed it saves that record
 * and reloads it. It also adds permitted report buttons to the matter document context menu.
 */
#region using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI.Workspaces;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using DevExpress.XtraBars;


#endregion

namespace LANBEREX.SmartClient.Accounting.WorkItems
{
  /// <summary>
  /// Work item that owns the accounting tabs for one matter edit session; OnMatterChanged must run
  /// before OnMatterCommitted, because the commit handler uses the accounting record that the
  /// change handler sets.
  /// </summary>
  public class AccountingMatterWorkItem : WorkItem
  {
    /// <summary>
    /// Workspace given to the constructor; every tab is shown in it and later updated through it.
    /// </summary>
    private IWorkspace workspace;
    /// <summary>
    /// Matter last received from the matter-changed or matter-committed events; it stays null until
    /// the first change event arrives.
    /// </summary>
    private FormattedMatter matter;
    private FormattedAccountingMatter accountingMatter;

    /// <summary>
    /// Tab placeholders, each taking the view type it stands for; a field stays null when its
    /// permission check fails.
    /// </summary>
    private DemandAddPlaceholderControl matterFinancialSummaryView;
    private DemandAddPlaceholderControl workItemEntryListView;
    private DemandAddPlaceholderControl matterBillingPlanView;
    private DemandAddPlaceholderControl matterDisbursementView;
    private DemandAddPlaceholderControl matterInvoiceListView;
    private DemandAddPlaceholderControl creditNoteListView;
    private DemandAddPlaceholderControl chequeRequisitionViewHolder;
    private DemandAddPlaceholderControl officeLedgerViewHolder;
    private DemandAddPlaceholderControl trustLedgerViewHolder;
    private DemandAddPlaceholderControl controlledMoneyView;

    /// <summary>
    /// Report and billing-plan permissions, computed in OnBuiltUp; the print flags are read each
    /// time the context menu is requested.
    /// </summary>
    private bool canPrintPreBill;
    private bool canPrintDetails;
    private bool canPrintCombinedLedger;
    private bool canBillingPlan;
    private bool canSuppliers;

    /// <summary>
    /// Tab settings keyed by placeholder, so OnMatterChanged can change PageVisible and apply the
    /// settings to each tab that was added.
    /// </summary>
    private Dictionary<object, XtraTabSmartPartInfo> spinfos;


    #region Constructors

    public AccountingMatterWorkItem(IWorkspace workspace)
    {
      this.workspace = workspace;
      this.spinfos = new Dictionary<object, XtraTabSmartPartInfo>();
    }
    #endregion

    #region Methods

    /// <summary>
    /// Subscribes to SmartParts.Added so that smart parts added later are sent the current matter.
    /// </summary>
    protected override void OnInitialized()
    {
      base.OnInitialized();
      SmartParts.Added += SmartParts_Added;
    }

    /// <summary>
    /// Computes the permission flags before DoBuildUp, because DoBuildUp reads canBillingPlan;
    /// sealed so subclasses change tab building only through DoBuildUp.
    /// </summary>
    public sealed override void OnBuiltUp(string id)
    {
      this.canPrintPreBill =
        (new AccountingGeneralPermission {CanPrintPreBillReport = true}).IsGranted();
      this.canPrintDetails =
        (new AccountingGeneralPermission {CanPrintDetailsReport = true}).IsGranted();
      this.canPrintCombinedLedger =
        (new AccountingGeneralPermission {CanPrintCombinedLedgerReport = true}).IsGranted();
      this.canBillingPlan =
        (new BillingPlanPermission { CanViewTab = true }).IsGranted();
      this.canSuppliers =
        (new SuppliersPermission { CanEditBankDetails = true }).IsGranted();

      DoBuildUp(id);

      base.OnBuiltUp(id);
    }

    /// <summary>
    /// Adds the Financial Summary and Disbursements tabs unconditionally and every other tab only
    /// when its permission is granted. Each tab follows the same steps: add the placeholder to
    /// SmartParts, store its XtraTabSmartPartInfo in spinfos, then show it without activating it.
    /// </summary>
    protected virtual void DoBuildUp(string id)
    {
      var canInvoices = (new InvoicingPermission()).IsGranted();
      // The posting permissions are built from an action name string and a false flag; the office,
      // trust and investment variants differ only in that name.
      var canPosting = (new PostingPermission("P:Accounting.OfficePosting", false)).IsGranted();
      var canViewOfficeLedger = (new AccountingGeneralPermission { CanViewOfficeLedger = true }).IsGranted();
      var canPostTrust = (new PostingPermission("P:Accounting.TrustPosting", false)).IsGranted();
      var canViewTrustLedger = (new AccountingGeneralPermission { CanViewTrustLedger = true }).IsGranted();
      var canPostInvestment = (new PostingPermission("P:Accounting.InvestmentPosting", false)).IsGranted();
      var canChequeRequisition = (new ChequeRequisitionPermission()).IsGranted();
      var canWorkItem = (new WorkItemEntryPermission()).IsGranted();

      SmartParts.Add(matterFinancialSummaryView = new DemandAddPlaceholderControl(typeof(MatterFinancialSummaryView)));
      workspace.Show(matterFinancialSummaryView, spinfos[matterFinancialSummaryView] = new XtraTabSmartPartInfo
      {
        Title = Resources.FinancialSummary,
        ActivateTab = false,
        Image = IconResources.Invoice_16
      });

      if (canBillingPlan)
      {
        SmartParts.Add(matterBillingPlanView = new DemandAddPlaceholderControl(typeof(MatterBillingPlanView)));
        workspace.Show(matterBillingPlanView, spinfos[matterBillingPlanView] = new XtraTabSmartPartInfo
        {
          Title = "Billing Plan",
          ActivateTab = false,
          Image = IconResources.Workflow_Check_16
        });
      }

      if (canWorkItem)
      {
        SmartParts.Add(workItemEntryListView = new DemandAddPlaceholderControl(typeof(WorkItemEntryListView)));
        workspace.Show(workItemEntryListView, spinfos[workItemEntryListView] = new XtraTabSmartPartInfo
        {
          Title = Resources.WorkItems,
          ActivateTab = false,
          Image = IconResources.WorkItemEntry_Finalise_16
        });
        workItemEntryListView.DemandActivated += (s, e) =>
        {
          var view = (WorkItemEntryListView)e.Data;
        };
      }

      SmartParts.Add(matterDisbursementView = new DemandAddPlaceholderControl(typeof(MatterDisbursementView)));
      workspace.Show(matterDisbursementView, spinfos[matterDisbursementView] = new XtraTabSmartPartInfo
      {
        Title = Resources.Disbursements,
        ActivateTab = false,
        Image = IconResources.Disbursement_16
      });

      if (canInvoices)
      {
        SmartParts.Add(matterInvoiceListView = new DemandAddPlaceholderControl(typeof(InvoiceListView)));
        workspace.Show(matterInvoiceListView, spinfos[matterInvoiceListView] = new XtraTabSmartPartInfo
        {
          Title = Resources.AccountingMatter_InvoiceList_Title,
          ActivateTab = false,
          Image = IconResources.Invoice_16
        });

        SmartParts.Add(creditNoteListView = new DemandAddPlaceholderControl(typeof(CreditNoteListView)));
        workspace.Show(creditNoteListView, spinfos[creditNoteListView] = new XtraTabSmartPartInfo
        {
          Title = Resources.AccountingMatter_CreditNoteList_Title,
          ActivateTab = false,
          Image = IconResources.Note_New_16
        });
      }

      if (canChequeRequisition)
      {
        SmartParts.Add((chequeRequisitionViewHolder = new DemandAddPlaceholderControl(typeof(ChequeRequisitionListView))));
        // The handler receives the activated ChequeRequisitionListView in e.Data and gives it a
        // name made from a new GUID.
        chequeRequisitionViewHolder.DemandActivated += (s, e) =>
        {
          ((ChequeRequisitionListView)e.Data).Name = Guid.NewGuid().ToString();
        };
        workspace.Show(chequeRequisitionViewHolder,
                       spinfos[chequeRequisitionViewHolder] = new XtraTabSmartPartInfo
                       {
                         Title = "Payment Requisitions",
                         ActivateTab = false,
                         Image = Resources.ChequeRequisition_Manage_16
                       });
      }

      // The office ledger tab appears if the user may either post to or view the office ledger, so
      // having one of the two rights is enough.
      if (canPosting || canViewOfficeLedger)
      {
        SmartParts.Add(officeLedgerViewHolder = new DemandAddPlaceholderControl(typeof(MatterOfficeLedgerView)));
        // The office and trust tabs both use MatterOfficeLedgerView; SetContextMode in the
        // activation handler is what separates them, and the GUID name keeps the two instances
        // from having the same name.
        officeLedgerViewHolder.DemandActivated += (s, e) =>
        {
          var view = (MatterOfficeLedgerView)e.Data;
          view.Name = Guid.NewGuid().ToString();
          view.SetContextMode(LedgerType.Office);
        };
        workspace.Show(officeLedgerViewHolder, spinfos[officeLedgerViewHolder] = new XtraTabSmartPartInfo
        {
          Title = Resources.OfficeLedger,
          ActivateTab = false,
          Image = IconResources.OfficeJournal_16
        });
      }

      if (canPostTrust || canViewTrustLedger)
      {
        // Same view type as the office tab, switched to trust mode when it is activated.
        SmartParts.Add(trustLedgerViewHolder = new DemandAddPlaceholderControl(typeof(MatterOfficeLedgerView)));
        trustLedgerViewHolder.DemandActivated += (s, e) =>
        {
          var view = (MatterOfficeLedgerView)e.Data;
          view.Name = Guid.NewGuid().ToString();
          view.SetContextMode(LedgerType.Trust);
        };
        workspace.Show(trustLedgerViewHolder, spinfos[trustLedgerViewHolder] = new XtraTabSmartPartInfo
        {
          Title = Resources.TrustLedger,
          ActivateTab = false,
          Image = IconResources.TrustJournal_16
        });
      }

      // The Investment/CMA tab depends only on the investment posting permission; unlike the
      // ledgers, it has no separate view permission.
      if (canPostInvestment)
      {
        SmartParts.Add(controlledMoneyView = new DemandAddPlaceholderControl(typeof(MatterControlledMoneyView)));
        workspace.Show(controlledMoneyView, spinfos[controlledMoneyView] = new XtraTabSmartPartInfo
        {
          Title = "Investment/CMA",
          ActivateTab = false,
          Image = IconResources.ControlledMoney_16
        });
      }
    }

    protected override void OnRunStarted()
    {
      base.OnRunStarted();
    }
    #endregion

    #region Events

    /// <summary>
    /// Re-fires the matter-changed topic to descendants each time a smart part is added, so a view
    /// added after the matter was chosen still gets it. Nothing is fired while matter is null.
    /// </summary>
    private void SmartParts_Added(object sender, DataEventArgs<object> e)
    {
      if (matter == null)
      {
        return;
      }

      EventTopics["BusinessCore.MatterEditMatterChanged"].Fire(
        this,
        new EventArgs<FormattedMatter>(matter),
        this,
        PublicationScope.Descendants);
    }

    #endregion

    #region Event Handlers

    #region MatterDocument Context Menu

    /// <summary>
    /// Runs on the UI thread because it creates DevExpress bar items and adds them to the popup
    /// menu passed in the event args.
    /// </summary>
    [EventSubscription("BusinessCore.MatterDocumentContextMenuRequested", ThreadOption.UserInterface)]
    public void OnMatterDocumentContextMenuRequested(
      object sender,
      ContextMenuEventArgs e)
    {
      if (canPrintDetails)
      {
        var summaryReportBarButtonItem = new BarButtonItem
        {
          Caption = "Details Report",
          Glyph = IconResources.Accounting_Options_32.ResizeBitmap(16, 16),
          Name = "summaryReportBarButtonItem",
          RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All
        };
        // The click handler reads the matter field when the button is clicked, not when the menu
        // is built, so it prints the matter current at that moment.
        summaryReportBarButtonItem.ItemClick += (s1, e1) =>
          {
            var target = new PrintMatterSummaryTarget
                           {
                             ReportTitle = "Matter Details Report",
                             Matter = matter,
                             ShowDisbursements = true,
                             ShowFees = true,
                             ShowOfficeLedger = true,
                             ShowTrustLedger = true,
                             ShowControlledMonies = true,
                           };

            // Passes the work item as both caller and context, along with the target that
            // describes which report sections to include.
            ActionCatalog.Execute("O:Accounting.PrintMatterSummary", this, this, target);
          };

        e.PopupMenu.ItemLinks.Add(summaryReportBarButtonItem);
      }

      if (canPrintPreBill)
      {
        var preBillReportButton = new BarButtonItem
        {
          Caption = "Pre-Bill Report",
          Glyph = IconResources.Accounting_Options_32.ResizeBitmap(16, 16),
          Name = "preBillReportBarButton",
          RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All
        };
        // Same sections as the details report except controlled monies, with ShowBillableOnly
        // added.
        preBillReportButton.ItemClick += (s1, e1) =>
          {
            var target = new PrintMatterSummaryTarget
                           {
                             ReportTitle = "Matter Pre-bill Report",
                             Matter = matter,
                             ShowDisbursements = true,
                             ShowFees = true,
                             ShowOfficeLedger = true,
                             ShowTrustLedger = true,
                             ShowBillableOnly = true
                           };

            ActionCatalog.Execute("O:Accounting.PrintMatterPreBillReport", this, this, target);
          };

        e.PopupMenu.ItemLinks.Add(preBillReportButton);
      }

      if (canPrintCombinedLedger)
      {
        var combinedLedgerReportButton = new BarButtonItem
        {
          Caption = "Combined Ledger Report",
          Glyph = IconResources.Accounting_Options_32.ResizeBitmap(16, 16),
          Name = "combinedLedgerReportBarButton",
          RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All
        };
        // The combined ledger target carries only the matter; no section flags are set.
        combinedLedgerReportButton.ItemClick += (s1, e1) =>
          {
            var target = new PrintCombinedLedgerTarget
                           {
                             Matter = matter
                           };

            ActionCatalog.Execute("O:Accounting.PrintCombinedLedgerSummary", this, this, target);
          };

        e.PopupMenu.ItemLinks.Add(combinedLedgerReportButton);
      }
    }

    #endregion

    #region Matter edit

    [EventSubscription("BusinessCore.MatterEditMatterChanged")]
    public void OnMatterChanged(
      object sender,
      EventArgs<FormattedMatter> e)
    {
      // The matter is stored first, so the context menu and smart part handlers see it even if
      // loading the accounting record fails.
      matter = e.Data;
      // A MatterID of zero is treated as an unsaved matter, so no server lookup is made.
      if (matter.MatterID != 0L)
      {
        try
        {
          // A MissingDataFault is swallowed, which leaves accountingMatter holding its previous
          // value; the ID check below then replaces it if it belongs to another matter.
          accountingMatter = new FormattedAccountingMatter(AccountingService.GetAccountingMatter(matter.MatterID));
        }
        catch (System.ServiceModel.FaultException<WebService.ServiceContracts.Exceptions.MissingDataFault>)
        {
          // Fall Through
        }  
      }            

      // Example: matter 42 is selected while accountingMatter still holds matter 17's record
      // because the lookup faulted. Since 17 ≠ 42, a new unsaved record wrapping matter 42 is
      // built and stamped with the current principal's name.
      if (accountingMatter == null ||
          accountingMatter.MatterID != matter.MatterID)
      {
        var newAccountingMatter = new AccountingMatter
        {
          Matter = matter.Inner
        };
        newAccountingMatter.TimestampAsNew(Thread.CurrentPrincipal.Identity.Name);
        accountingMatter = new FormattedAccountingMatter(newAccountingMatter);
      }

      // Sends the accounting record to descendant views after it is settled, so they never receive
      // a record for a different matter.
      EventTopics["Accounting.MatterEditAccountingMatterChanged"].Fire(
        this,
        new EventArgs<FormattedAccountingMatter>(accountingMatter),
        this,
        PublicationScope.Descendants);

      // Every recorded tab is hidden while the matter is unsaved (ID zero) and shown otherwise;
      // changing PageVisible has no effect until ApplySmartPartInfo pushes the settings to the
      // workspace.
      foreach (var spi in spinfos)
      {
        spinfos[spi.Key].PageVisible = matter.MatterID != 0L;
        workspace.ApplySmartPartInfo(spi.Key, spinfos[spi.Key]);
      }
    }

    [EventSubscription("BusinessCore.MatterEditMatterCommitted")]
    public void OnMatterCommitted(
      object sender,
      EventArgs<FormattedMatter> e)
    {
      matter = e.Data;

      // Assumes accountingMatter is not null, which is true only if OnMatterChanged has run since
      // construction.
      accountingMatter.Matter = matter.Inner;
      // The ID returned by the save is used to reload the record, so the work item then holds the
      // server's version and not the local copy.
      var fundId = AccountingService.SaveAccountingMatter(accountingMatter.Inner);
      accountingMatter = new FormattedAccountingMatter(AccountingService.GetAccountingMatter(fundId));
    }

    #endregion

    #endregion

    #region Services

    /// <summary>
    /// Looks the service up in the work item's Services collection on every access; no reference is
    /// cached.
    /// </summary>
    private IAccountingService AccountingService
    {
      get
      {
        return Services.Get<IAccountingService>();
      }
    }

    private IAccountingClientService AccountingClientService
    {
      get
      {
        return Services.Get<IAccountingClientService>();
      }
    }

    /// <summary>
    /// Filled in by the CompositeUI container while the work item is built, and used by the report
    /// buttons to run catalog actions.
    /// </summary>
    [ServiceDependency]
    public IActionCatalogService ActionCatalog { get; set; }
    #endregion
  }
}
