/*
 * Plugs the accounting module into a CompositeUI smart-client shell. Run is the entry point: it
 * licenses the spreadsheet library, then registers services, translators, reports, notifications,
 * job handlers and dashboards into the root work item. Unless the process is a scheduler service,
 * it also builds permission-filtered ribbon pages and binds their buttons to command names. The
 * [CommandHandler] methods further down handle those command names; most forward to an
 * ActionCatalogService action, and a few start child work items directly. Event subscriptions let
 * other modules pull in accounting list columns, list values, settings pages and matter, client
 * and employee sub work items.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Spring.Context.Support;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Library.Services;
using LANBEREX.Accounting.Library.FeeCalculators;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.Controllers;
using LANBEREX.SmartClient.Accounting.WorkItems;
using LANBEREX.SmartClient.Accounting.Dashboards;
using LANBEREX.SmartClient.Accounting.Constants;
using LANBEREX.SmartClient.Accounting.ViewExtensions;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.ScheduledJobs;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.Interface;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.UI;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using IxmeVex.Infrastructure.Interface;
using IxmeVex.Infrastructure.Interface.Services;
using IxmeVex.Infrastructure.Interface.Security;
using IxmeVex.Infrastructure.Client.Interface;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;
using IxmeVex.Infrastructure.Client.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using SelbeRa.Accounting.Resources;
using LANBEREX.Accounting.Interface.DataTypes.Dashboard;
using LANBEREX.BusinessCore.Interface.Security;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Security;

namespace LANBEREX.SmartClient.Accounting
{
    /// <summary>
    /// Keeps only three fields: the two matter list extensions created in RegisterViewExtensions
    /// and a lazily built ribbon button. Everything else it produces is stored in the work items
    /// and service collections it registers into.
    /// </summary>
    public class ModuleController : SmartClient.Infrastructure.Library.ModuleController
    {
        /// <summary>
        /// Set in RegisterViewExtensions, which Run reaches through AddServices, and read by both
        /// list extension handlers. It stays null until then, so those handlers depend on the
        /// service phase of Run having completed.
        /// </summary>
        LANBEREX.SmartClient.Accounting.ViewExtensions.MatterListViewExtension _matterListViewExtension;
        /// <summary>
        /// Combined-ledger counterpart. It supplies columns for the MatterListWithCombinedLedger
        /// list, and it supplies values for MatterList when CombinedLedgerViewConfig is true.
        /// </summary>
        LANBEREX.SmartClient.Accounting.ViewExtensions.MatterListCombinedLedgerViewExtension _matterListCombinedLedgerViewExtension;
        /// <summary>
        /// Built on the first EmployeeList column request that passes the permission and site
        /// checks. The same instance is then reused for every employee list ribbon site it is added
        /// to.
        /// </summary>
        BarButtonItem _employeeImportBudgetBarButtonItem;
        /// <summary>
        /// Order matters here: services come first, because InitModules reads
        /// IAccountingClientService and the menu commands rely on services registered in
        /// AddServices. When IsSchedulerService is true, only the service phase runs, so no
        /// configuration item, flyout smart part or ribbon page is created.
        /// </summary>
        public override void Run()
        {
            // Applies the Aspose.Cells license from an embedded resource before anything else in
            // the module runs. The memory stream is built directly over the resource bytes.
            Aspose.Cells.License license = new Aspose.Cells.License();
            license.SetLicense(new System.IO.MemoryStream(LANBEREX.Infrastructure.Library.Properties.Resources.Aspose_Cells));
            AddServices();
            if (!IsSchedulerService)
            {
                InitModules();
                ExtendMenu();
                ExtendToolStrip();
                AddViews();
            }
        }

        /// <summary>
        /// Registers client-side services and items in the root work item, then calls the Register
        /// helpers. Several steps depend on earlier ones: RegisterScheduledReports needs the
        /// registry created just above it, and RegisterViewExtensions must finish before any list
        /// extension event is handled.
        /// </summary>
        private void AddServices()
        {
            // Creates the Spring.NET application context before the service registrations below.
            // The returned context is not kept; OnThrowException fetches it again when needed.
            ContextRegistry.GetContext();

            // Adds the remote accounting and bank-feed service proxies, but only for interfaces
            // not already present in the root services.
            RegisterServices();
            // Registered under the IAccountingClientService interface. InitModules and the matter,
            // client and settings handlers all resolve or copy this same instance.
            WorkItem.RootWorkItem.Services.AddNew<LANBEREX.SmartClient.Accounting.Services.AccountingClientService, LANBEREX.SmartClient.Accounting.Interface.Services.IAccountingClientService>();
            // AddNew builds the fee scale service and returns it. This lets the default calculator
            // be registered on the same instance that other code later resolves through
            // IFeeScaleCalculatorService.
            var feeScaleService = WorkItem.RootWorkItem.Services.AddNew<FeeScaleCalculatorService, LANBEREX.Accounting.Interface.IFeeScaleCalculatorService>();
            RegisterFeeScaleCalculators(feeScaleService);
            // Registered under its concrete type only, with no interface key, so a lookup has to
            // ask for BankTransactionReaderService itself.
            WorkItem.RootWorkItem.Services.AddNew<LANBEREX.SmartClient.Accounting.Services.BankTransactionReaderService>();
            
            // Stays empty when there is no current identity or the identity carries no user. The
            // admin comparison below then simply fails instead of dereferencing null.
            string userName = "";
            if (LANBEREX.Infrastructure.Security.BDIdentity.GetCurrent() != null && LANBEREX.Infrastructure.Security.BDIdentity.GetCurrent().User != null)
            {
                userName = LANBEREX.Infrastructure.Security.BDIdentity.GetCurrent().User.UserName;
            }
            // The comparison ignores case, so "Admin" and "ADMIN" also receive the sample bank
            // transaction reader. Every other user gets only the file, QIF and ABA items added
            // next.
            if (string.Compare(userName, "admin", true) == 0)
            {
                // Added as a root item rather than a service, in the same way as the readers that
                // every user receives.
                WorkItem.RootWorkItem.Items.Add(new LANBEREX.SmartClient.Accounting.Services.SampleBankTransactionReader());
            }   
            
            // The readers and the exporter are placed in RootWorkItem.Items rather than Services,
            // so they are reached through the item collection and not by a service lookup.
            WorkItem.RootWorkItem.Items.Add(new FileBasedBankTransactionReader());

            WorkItem.RootWorkItem.Items.Add(new QIFTxFileReader());

            WorkItem.RootWorkItem.Items.Add(new ABAFileExporter());

            // ModuleActions is registered as a service by its concrete type. Nothing else in this
            // class refers to it.
            WorkItem.RootWorkItem.Services.AddNew<LANBEREX.SmartClient.Accounting.ModuleActions>();

            // Kept in a local variable so that RegisterScheduledReports, further down, fills the
            // same registry instance that is published under IScheduledReportRegistry.
            ScheduledReportRegistry reg = WorkItem.RootWorkItem.Services.AddNew<ScheduledReportRegistry, IScheduledReportRegistry>();

            // The helpers from here on are independent of one another, except that
            // RegisterScheduledReports receives reg from above.
            RegisterTranslators();
            RegisterFormatProviders();
            RegisterNotifications();
            RegisterApprovals();
            RegisterScheduledReports(reg);
            // Get with false returns null instead of throwing when no document generator service
            // is registered. RegisterDocumentGenerators handles that case by doing nothing.
            RegisterDocumentGenerators(WorkItem.Services.Get<IUIDocumentGeneratorService>(false));
            // Must run before any ItemList extension event arrives, because both list handlers
            // dereference the fields set here.
            RegisterViewExtensions();
            RegisterReports();
            RegisterScheduledJobHandlers();
            // Dashboards are registered last, and the whole step is skipped for users without
            // DashboardPermission.
            RegisterDashboards();
        }

        /// <summary>
        /// Runs only on the UI path and after AddServices, because it resolves the
        /// IAccountingClientService registered there. The configuration is cached as a root item
        /// under the literal key text "WorkItemItemNames.AccountingConfig", so anything that reads
        /// it must use exactly that text.
        /// </summary>
        private void InitModules()
        {
            // One service call at start-up. Nothing in this class fetches the configuration again.
            AccountingConfig accountingConfig = WorkItem.Services.Get<IAccountingClientService>().GetAccountingConfig();
            WorkItem.RootWorkItem.Items.Add(accountingConfig, "WorkItemItemNames.AccountingConfig");
            // The flyout form is created once here, with a fixed smart part id, but it is not
            // shown at this point.
            WorkItem.SmartParts.AddNew<WorkItemEntryFlyoutForm>("SelbeRa.FlyOutWorkItemEntryForm");
        }

        /// <summary>
        /// Registers a single calculator, DefaultFeeScaleCalculator, on the service instance
        /// created in AddServices.
        /// </summary>
        private void RegisterFeeScaleCalculators(IFeeScaleCalculatorService service)
        {
            service.RegisterCalculator(new DefaultFeeScaleCalculator());
        }

        /// <summary>
        /// Evaluates every permission up front and creates the RibbonContributions item. It then
        /// merges pages into named extension sites and binds buttons to command names, so a click
        /// raises a command handled by a [CommandHandler] method below. Pages are merged and wired
        /// only when their rights hold, and a final pass sets visibility. Example: a user with
        /// trust posting rights but no office posting rights gets the trust page merged and shown,
        /// while the office page and its groups stay hidden and unwired.
        /// </summary>
        private void ExtendMenu()
        {
            // The same posting permission name is checked three ways for office and three ways for
            // trust: plain posting, with PrepareDeposit, and with BankReconciliation. Each flag
            // drives one specific page or button below.
            bool printOffice = new PostingPermission("P:Accounting.OfficePosting", false).IsGranted();
            bool prepareOfficeDepositPermission = (new PostingPermission("P:Accounting.OfficePosting", false) { PrepareDeposit = true }).IsGranted();
            bool officeBankReconciliationPermission = new PostingPermission("P:Accounting.OfficePosting", false) { BankReconciliation = true }.IsGranted();
            bool printTrust = new PostingPermission("P:Accounting.TrustPosting", false).IsGranted();
            bool prepareTrustDepositPermission = (new PostingPermission("P:Accounting.TrustPosting", false) { PrepareDeposit = true }).IsGranted();
            bool trustBankReconciliationPermission = new PostingPermission("P:Accounting.TrustPosting", false) { BankReconciliation = true }.IsGranted();
            // Four invoicing checks. Any one of them makes the billing group visible, but only
            // CanDraft enables the issue-invoice button. Example: a user with only
            // CanViewWhenActing sees the group with the issue button disabled.
            bool manageInvoicesPermission = (new InvoicingPermission() { CanView = true }).IsGranted();
            bool issueInvoicesPermission = (new InvoicingPermission() { CanDraft = true }).IsGranted();
            bool viewWhenActingPermission = (new InvoicingPermission() { CanViewWhenActing = true }).IsGranted();
            bool viewWhenResponsiblePermission = (new InvoicingPermission() { CanViewWhenResponsible = true }).IsGranted();
            bool managementFunctions = new AccountingPermission().IsGranted();
            // CanRequest controls only the request button. The plain permission object, with no
            // flags set, decides whether the whole requisition group is shown.
            bool chequeRequisitionRequestPermission = (new ChequeRequisitionPermission() { CanRequest = true }).IsGranted();
            ChequeRequisitionPermission chequeRequisitionViewPermission = new ChequeRequisitionPermission();
            bool chequeRequisitionViewGranted = chequeRequisitionViewPermission.IsGranted();
            // Journal rights, approval-setup rights and general accounting rights together decide
            // whether the management page is merged.
            bool journalAccess = new NamedAccountingPermission("P:Accounting.ManageJournals").IsGranted();
            bool approvalSetupPermission = (new ApprovalsPermission() { CanSetupApproval = true }).IsGranted();
            WorkItemEntryPermission workItemEntryPermission = new WorkItemEntryPermission();
            bool workItemEntryGranted = workItemEntryPermission.IsGranted();
            
            bool lodgementGranted = new LodgementPermission().IsGranted();
            // AddNew creates the contributions through this work item. Every page, group and
            // button referenced below belongs to this one instance, which is also passed to
            // OnMenuExtended at the end.
            RibbonContributions contrib = WorkItem.Items.AddNew<RibbonContributions>();

            // The billing page is merged for every user. Access inside the page is controlled by
            // the enabled and visibility flags set later in this method.
            ModuleController.RegisterAndExtendMenu(WorkItem.RootWorkItem, "Accounting.BillingPayments.PageGroups", contrib.billingPaymentRibbonPage); 
            // Disabled rather than hidden, so users without draft rights still see the
            // issue-invoice button.
            contrib.issueInvoicesBarButtonItem.Enabled = issueInvoicesPermission;
            // AddInvoker hooks the bar item's ItemClick event to the named command. The command
            // name must match a [CommandHandler] attribute in this class for a click to reach a
            // handler.
            WorkItem.Commands["O:ManageInvoices"].AddInvoker(contrib.manageInvoicesBarButtonItem, "ItemClick");
            WorkItem.Commands["O:IssueInvoice"].AddInvoker(contrib.issueInvoicesBarButtonItem, "ItemClick");
            WorkItem.Commands["O:ApplyInterest"].AddInvoker(contrib.applyInterestBarButton, "ItemClick");
            // Both requisition buttons are wired regardless of rights. The visibility of the group
            // and of the request button is set near the end of this method.
            WorkItem.Commands["O:CreateChequeRequisition"].AddInvoker(contrib.requestChequeBarButton, "ItemClick");
            WorkItem.Commands["O:ChequeRequisitionList"].AddInvoker(contrib.requisitionListBarButton, "ItemClick");
            // Lodgement is the only group whose visibility is set and whose wiring is skipped in
            // the same step when the right is missing.
            contrib.lodgementPageGroup.Visible = lodgementGranted;
            if (lodgementGranted)
            {
                // Without the lodgement right, these two buttons get no invoker, so a click on
                // them reaches no command.
                WorkItem.Commands["O:CreateLodgement"].AddInvoker(contrib.newLodgementbarButton, "ItemClick");
                WorkItem.Commands["O:LodgementList"].AddInvoker(contrib.manageLodgementBarButton, "ItemClick");
            }

            // The client report button is wired for every user, with no permission check around
            // it.
            WorkItem.Commands["O:IssueClientReport"].AddInvoker(contrib.clientReportsBarButton, "ItemClick");

            // Each office group is hidden individually, and the whole office page is hidden again
            // at the end. Both levels follow printOffice.
            foreach (RibbonPageGroup g in contrib.officeRibbonPage.Groups.Cast<RibbonPageGroup>())
                g.Visible = printOffice;
            if (printOffice)
            {
                // Merges the office page into the OfficeRibbon_Groups site. Merging and all office
                // command wiring happen only for users who hold office posting rights.
                ModuleController.RegisterAndExtendMenu(WorkItem.RootWorkItem, "OfficeRibbon_Groups", contrib.officeRibbonPage);
                WorkItem.Commands["O:PrintOfficeCheque"].AddInvoker(contrib.prepareOfficeChequesBarButton, "ItemClick");
                WorkItem.Commands["O:PrepareOfficeBankDeposit"].AddInvoker(contrib.prepareOfficeDepositsBarButtonItem, "ItemClick");
                // Preparing a deposit needs the extra PrepareDeposit flag, so a user can see the
                // office page without this button.
                contrib.prepareOfficeDepositsBarButtonItem.Visibility = (prepareOfficeDepositPermission) ? BarItemVisibility.Always : BarItemVisibility.Never;
                WorkItem.Commands["O:RecordOfficePayment"].AddInvoker(contrib.recordOfficePaymentBarButtonItem, "ItemClick");
                WorkItem.Commands["O:RecordOfficeReceipt"].AddInvoker(contrib.recordOfficeReceiptBarButtonItem, "ItemClick");
                WorkItem.Commands["O:RecordPurchase"].AddInvoker(contrib.recordPurchaseBarButtonItem, "ItemClick");
                WorkItem.Commands["O:PayPurchase"].AddInvoker(contrib.payPurchaseBarButtonItem, "ItemClick");
                WorkItem.Commands["O:RecordOfficeMatterMatterTransfer"].AddInvoker(contrib.officeMatterMatterTransferBarButtonItem, "ItemClick");
                WorkItem.Commands["O:ImportOfficeBankTransactions"].AddInvoker(contrib.importOfficeBankTxsBarButtonItem, "ItemClick");
                WorkItem.Commands["O:RunOfficeReconciliation"].AddInvoker(contrib.officeBankReconciliationBarButtonItem, "ItemClick");
                // Reconciliation likewise needs BankReconciliation on top of office posting. Its
                // command is still wired even when the button is set to Never.
                contrib.officeBankReconciliationBarButtonItem.Visibility = officeBankReconciliationPermission ? BarItemVisibility.Always : BarItemVisibility.Never;
                WorkItem.Commands["O:ViewOfficeJournal"].AddInvoker(contrib.viewOfficeJournalBarButtonItem, "ItemClick");
                WorkItem.Commands["O:ManageDisbursements"].AddInvoker(contrib.manageDisbursementsBarButton, "ItemClick");
                WorkItem.Commands["O:RecordSupplierCredit"].AddInvoker(contrib.supplierCreditNoteBarButtonItem, "ItemClick");               
                WorkItem.Commands["O:ManageSuppliers"].AddInvoker(contrib.manageSuppliersBarButtonItem, "ItemClick");
                WorkItem.Commands["O:AddSuppliers"].AddInvoker(contrib.createSupplierBarButtonItem, "ItemClick");
            }

            // Mirrors the office block: the trust groups follow printTrust, and merging plus
            // wiring happen only when that right holds.
            foreach (RibbonPageGroup g in contrib.trustRibbonPage.Groups.Cast<RibbonPageGroup>())
                g.Visible = printTrust;
            if (printTrust)
            {
                ModuleController.RegisterAndExtendMenu(WorkItem.RootWorkItem, "TrustRibbon_Groups", contrib.trustRibbonPage);
                WorkItem.Commands["O:PrintTrustCheques"].AddInvoker(contrib.prepareTrustChequesBarButton, "ItemClick");
                WorkItem.Commands["O:PrepareTrustBankDeposit"].AddInvoker(contrib.prepareTrustDepositsBarButtonItem, "ItemClick");
                // Follows the same rule as the office deposit button, keyed on the trust
                // PrepareDeposit check.
                contrib.prepareTrustDepositsBarButtonItem.Visibility = (prepareTrustDepositPermission) ? BarItemVisibility.Always : BarItemVisibility.Never;
                WorkItem.Commands["O:RecordTrustPayment"].AddInvoker(contrib.recordTrustPaymentBarButtonItem, "ItemClick");
                WorkItem.Commands["O:RecordTrustReceipt"].AddInvoker(contrib.recordTrustReceiptBarButtonItem, "ItemClick");
                WorkItem.Commands["O:RunTrustReconciliation"].AddInvoker(contrib.trustBankReconciliationBarButtonItem, "ItemClick");
                WorkItem.Commands["O:ImportTrustBankTransactions"].AddInvoker(contrib.importTrustBankTxsBarButtonItem, "ItemClick");
                // Trust reconciliation stays wired but is hidden unless the trust
                // BankReconciliation check passed.
                contrib.trustBankReconciliationBarButtonItem.Visibility = (trustBankReconciliationPermission) ? BarItemVisibility.Always : BarItemVisibility.Never;
                WorkItem.Commands["O:RecordTrustOfficeTransfer"].AddInvoker(contrib.trustOfficeTransferBarButtonItem, "ItemClick");
                WorkItem.Commands["O:ViewTrustJournal"].AddInvoker(contrib.viewTrustJournalBarButtonItem, "ItemClick");
                WorkItem.Commands["O:RecordTrustMatterMatterTransfer"].AddInvoker(contrib.trustMatterMatterTransferBarButtonItem, "ItemClick");
                WorkItem.Commands["O:MakeStatutoryTransfer"].AddInvoker(contrib.statutoryDepositsBarButtonItem, "ItemClick");
            }

            // The management page is merged when any of the three rights holds, but each button is
            // wired only under its own right. Example: journal rights alone merge the page and
            // wire ManageJournals, while opening balances and approval setup get no invoker.
            if (managementFunctions || journalAccess || approvalSetupPermission)
            {
                ModuleController.RegisterAndExtendMenu(WorkItem.RootWorkItem, "ManagementRibbonGroups", contrib.managementRibbonPage);
                if (journalAccess)
                {
                    WorkItem.Commands["O:ManageJournals"].AddInvoker(contrib.manageJournalsBarButtonItem, "ItemClick");
                }
                if (managementFunctions)
                {
                    WorkItem.Commands["O:SetOpeningBalances"].AddInvoker(contrib.openingBalanceButton, "ItemClick");
                }
                if (approvalSetupPermission)
                {
                    WorkItem.Commands["O:SetupApproval"].AddInvoker(contrib.approvalSetupBarButtonItem, "ItemClick");
                }
            }

            // Lawyer home groups are merged for every user. The work item entry button inside them
            // is hidden two lines below unless WorkItemEntryPermission is granted.
            ModuleController.RegisterAndExtendMenu(WorkItem.RootWorkItem, "LawyerHomeGroups", contrib.lawyersRibbonPage);
           
            // Wired for every user; the next line hides the button instead of skipping the wiring.
            WorkItem.Commands["O:ManageWorkItemEntries"].AddInvoker(contrib.workItemEntryBarButtonItem, "ItemClick");
            contrib.workItemEntryBarButtonItem.Visibility = (workItemEntryGranted) ? BarItemVisibility.Always : BarItemVisibility.Never;
            
            WorkItem.Commands["O:OpenDashboard"].AddInvoker(contrib.dashboardBarButton, "ItemClick");
            // The dashboard, test-exception and approval review buttons are wired without any
            // permission check in this method.
            WorkItem.Commands["O:ThrowException"].AddInvoker(contrib.testExceptionBarButton, "ItemClick");            
            WorkItem.Commands["O:ReviewApproval"].AddInvoker(contrib.approvalBarButtonItem, "ItemClick");
            
            // Final visibility pass. Each page follows its posting right, and the billing group is
            // shown when any of the four invoicing checks passed.
            contrib.officeRibbonPage.Visible = printOffice;
            contrib.trustRibbonPage.Visible = printTrust;
            contrib.billingRibbonPageGroup.Visible = manageInvoicesPermission || viewWhenActingPermission || viewWhenResponsiblePermission || issueInvoicesPermission;            
            // Uses the permission object created without flags, so the group can show even when
            // the request button below is hidden.
            contrib.chequeRequisitionRibbonPageGroup.Visible = chequeRequisitionViewGranted;
            // Hidden rather than disabled when the user cannot request cheques.
            contrib.requestChequeBarButton.Visibility = (chequeRequisitionRequestPermission) ? BarItemVisibility.Always : BarItemVisibility.Never;
            // This visibility uses the same three rights as the merge, so a user with only journal
            // or approval-setup rights gets the page merged and shown.
            contrib.managementRibbonPage.Visible = managementFunctions || journalAccess || approvalSetupPermission;            
            // These two buttons follow office posting rights even though they are set outside the
            // printOffice block. Apply interest was wired above for every user.
            contrib.applyInterestBarButton.Visibility = (printOffice ? BarItemVisibility.Always : BarItemVisibility.Never);
            contrib.recordOfficeReceiptBarButtonItem.Visibility = (printOffice ? BarItemVisibility.Always : BarItemVisibility.Never);

            // Runs last, so an override sees every permission flag already applied and can change
            // any of them.
            OnMenuExtended(contrib);
        }

        /// <summary>
        /// Called after all menus registration. Allows subclasses to extend or overrride menus.
        /// </summary>
        /// <param name="contrib">the menu collection</param>
        protected virtual void OnMenuExtended(RibbonContributions contrib)
        {
        }

        private void ExtendToolStrip()
        {            
        }

        private void AddViews()
        {            
        }

        /// <summary>
        /// Registers every entity translator with the shared IEntityTranslatorService, mixing
        /// library translators with client-side formatted ones. Each translator is created with
        /// new, except FormattedInvoiceTranslator.
        /// </summary>
        private void RegisterTranslators()
        {
            // Resolved without a null check, so the translator service must already be registered.
            // If it is missing, this method fails before registering anything.
            IEntityTranslatorService service = WorkItem.Services.Get<IEntityTranslatorService>();
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.WorkItemEntryTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.WorkItemTagTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.SupplierTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.SupplierPropertyValueTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.InvoiceTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.InvoiceItemTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.DisbursementTranslator());
            service.RegisterEntityTranslator(new LANBEREX.SmartClient.Accounting.EntityTranslators.FormattedDisbursementSetTranslator());
            service.RegisterEntityTranslator(new LANBEREX.SmartClient.Accounting.EntityTranslators.ClientAccountSummaryTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.JournalEntryTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.TransactionTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.LedgerEntryTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.LedgerTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.ReconciliationTranslator());
            // Built with WorkItem.Items.AddNew instead of new, so it goes through the work item's
            // object builder and receives its injected dependencies. It also remains in this work
            // item's Items.
            service.RegisterEntityTranslator(WorkItem.Items.AddNew<LANBEREX.SmartClient.Accounting.EntityTranslators.FormattedInvoiceTranslator>());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.JournalTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.PaymentTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.DepositSlipTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.AccountingMatterTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.AccountingDivisionTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.ControlledMoneyLedgerTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.ControlledMoneyTransactionTranslator());
            service.RegisterEntityTranslator(new LANBEREX.SmartClient.Accounting.EntityTranslators.FormattedReconciliationAggregateTranslator());            
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.ChequeRequisitionTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.PaymentSlipTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.AccountingEventTranslator());
            service.RegisterEntityTranslator(new LANBEREX.SmartClient.Accounting.EntityTranslators.ApplyInterestTargetTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.DebtorPlanTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.BillingPlanTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.UnallocatedEntryTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.LodgementTranslator());
            service.RegisterEntityTranslator(new LANBEREX.SmartClient.Accounting.EntityTranslators.MatterBillingPlanSummaryTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.ApprovalStreamTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.ApprovalJobTranslator());
            service.RegisterEntityTranslator(new LANBEREX.Accounting.Library.EntityTranslators.ApprovalTaskTranslator());
        }

        protected virtual void RegisterReports()
        {
            // Resolved without a null check, so IReportRegistryService must be present before this
            // runs; otherwise the method fails before registering anything.
            IReportRegistryService service = WorkItem.Services.Get<IReportRegistryService>();
            // The journal report is listed only under Office, whereas most shared reports below
            // list both Office and the trust category display name.
            service.RegisterReport<JournalReport>(new ReportInfo("report://LANBEREX.SmartClient.Accounting/JournalReport")
            {
                DisplayName = "Transaction Journal",
                ShowInReportBrowser = true,
                IsCustomisable = true,
                Categories = new string[] { "Office" },
                Controller = typeof(JournalReportController)
            });
            // "Office" is a literal, while the trust category comes from the ReportCategoryNames
            // display name. Changing that display text therefore changes the category heading
            // these reports appear under.
            service.RegisterReport<GeneralLedgerReport>(new ReportInfo("report://Accounting/Report/GeneralLedgerReport")
            {
                DisplayName = "General Ledger Report",
                ShowInReportBrowser = true,
                IsCustomisable = true,
                Categories = new string[] { "Office", EnumUtils.GetDisplayName<ReportCategoryNames>("Trust") },
                Controller = typeof(GeneralLedgerReportController)
            });
            service.RegisterReport<FileNoteReport>(new ReportInfo("report://LANBEREX.SmartClient.Accounting/FileNoteReport")
            {
                DisplayName = "File Note",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });
            // The invoice layout is registered by key here, and ReportPreloader also instantiates
            // it directly at the end of this method.
            service.RegisterReport<InvoiceReport>(new ReportInfo("report://LANBEREX.SmartClient.Accounting/InvoiceReport")
            {
                DisplayName = "Invoice",
                ShowInReportBrowser = false,
                IsCustomisable = true,
                Controller = typeof(SmartClient.Accounting.Controllers.InvoiceReportController)
            });
            // The only conditional registration. If the key is already registered it is left
            // untouched; every other call in this method registers unconditionally.
            if (!service.ContainsReport("report://Accounting/PaymentSignatureReport", null))
            {
                service.RegisterReport<PaymentSignatureReport>(new ReportInfo("report://Accounting/PaymentSignatureReport")
                {
                    DisplayName = "Payment Signature",
                    ShowInReportBrowser = false,
                    IsCustomisable = true,
                    Controller = typeof(PaymentSignatureReportController)

                });
            }
            // The client statement key is also bound to PrintStatementViewPresenter in
            // RegisterScheduledReports.
            service.RegisterReport<StatementReport>(new ReportInfo("report://LANBEREX.SmartClient.Accounting/ClientStatement")
            {
                DisplayName = "Statement",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });
            service.RegisterReport<BankReconciliationReport>(new ReportInfo("report://LANBEREX.SmartClient.Accounting/BankReconciliationReport")
            {
                DisplayName = "Bank Reconciliation",
                ShowInReportBrowser = true,
                IsCustomisable = true,
                Categories = new string[] { EnumUtils.GetDisplayName<ReportCategoryNames>("Trust"), "Office" },
                Controller = typeof(BankReconciliationReportController)
            });
            // Not listed in the browser, not flagged as customisable, and given no controller.
            service.RegisterReport<UnpresentedChequesReport>(new ReportInfo("report://Accounting/UnpresentedChequesReport")
            {
                DisplayName = "Unpresented Cheques",
                ShowInReportBrowser = false,
            });
            service.RegisterReport<DepositSlipReport>(new ReportInfo("report://LANBEREX.SmartClient.Accounting/DepositSlip")
            {
                DisplayName = "Deposit Slip",
                IsCustomisable = true,
                ShowInReportBrowser = false
            });
            service.RegisterReport<ReceiptReport>(new ReportInfo("report://LANBEREX.SmartClient.Accounting/OfficeReceiptReport")
            {
                DisplayName = "Receipt",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });
            service.RegisterReport<CashPaymentReport>(new ReportInfo("report://Accounting/Report/CashPaymentsReport") 
            {
                DisplayName = "Cash Payments Report", 
                ShowInReportBrowser = true,
                IsCustomisable = true,
                Categories = new string[] { "Office", EnumUtils.GetDisplayName<ReportCategoryNames>("Trust") },
                Controller = typeof(CashPaymentsReportController)
            });
            service.RegisterReport<CashReceiptsReport>(new ReportInfo("report://Accounting/Report/CashReceiptsReport")
            {
                DisplayName = "Cash Receipts Report",
                ShowInReportBrowser = true,
                IsCustomisable = true,
                Categories = new string[] { "Office", EnumUtils.GetDisplayName<ReportCategoryNames>("Trust") },
                Controller = typeof(CashReceiptsReportController)
            });
            // Unlike the neighbouring cash reports, this one sets no IsCustomisable flag, so it
            // keeps the ReportInfo default.
            service.RegisterReport<CashbookReport>(new ReportInfo("report://Accounting/Report/CashbookReport")
            {
                DisplayName = "Cashbook Report",
                ShowInReportBrowser = true,
                Categories = new string[] { "Office", EnumUtils.GetDisplayName<ReportCategoryNames>("Trust") },
                Controller = typeof(CashbookReportController)
            });
            service.RegisterReport<LedgerTransferReport>(new ReportInfo("report://Accounting/Report/LedgerTransferReport")
            {
                DisplayName = "Ledger Transfer Report",
                ShowInReportBrowser = true,
                IsCustomisable = true,
                Categories = new string[] { "Office", EnumUtils.GetDisplayName<ReportCategoryNames>("Trust") },
                Controller = typeof(LedgerTransferReportController)
            });
            // Several trust report display names come from UIResources rather than literals, so
            // they follow that resource file's text.
            service.RegisterReport<DormantTrustLedgersReport>(new ReportInfo("report://Accounting/Report/DormantTrustLedgersReport")
            {
                DisplayName = UIResources.DormantTrustLedgersReport,
                ShowInReportBrowser = true,
                IsCustomisable = true,
                Categories = new string[] { EnumUtils.GetDisplayName<ReportCategoryNames>("Trust") },
                Controller = typeof(DormantTrustReportController)
            });
            service.RegisterReport<ControlledMoneyReceiptReport>(new ReportInfo("report://Accounting/ControlledMoneyReceiptReport")
            {
                DisplayName = "Investment/Controlled Money Receipt",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });
            service.RegisterReport<MatterBillingPlanReport>(new ReportInfo("report://Accounting/MatterBillingPlanReport")
            {
                DisplayName = "Matter Billing Plan Report",
                ShowInReportBrowser = false,
                IsCustomisable = true,
            });
            service.RegisterReport<LedgerReport>(new ReportInfo("report://Accounting/LedgerReport")
            {
                DisplayName = "Ledger Report",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });
            service.RegisterReport<TrustLedgerStatement>(new ReportInfo("report://Accounting/TrustLedgerStatement")
            {
                DisplayName = "Trust Ledger Report",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });
            service.RegisterReport<PaymentNoteReport>(new ReportInfo("report://Accounting/PaymentNoteReport")
            {
                DisplayName = "Payment Advice",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });
            service.RegisterReport<ControlledMoneyPaymentReport>(new ReportInfo("report://Accounting/ControlledMoneyPaymentReport")
            {
                DisplayName = "Controlled Money Payment Record",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });
            service.RegisterReport<PurchasePaymentNoteReport>(new ReportInfo("report://Accounting/PurchasePaymentNote")
            {
                DisplayName = "Purchase Payment Advice",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });
            service.RegisterReport<MatterAccountingReport>(new ReportInfo("report://Accounting/MatterAccountingReport")
            {
                DisplayName = "Matter Details Report",
                ShowInReportBrowser = false,
                IsCustomisable = true,
                Controller = typeof(SmartClient.Accounting.Controllers.MatterAccountingReportController)
            });
            // Same report type and controller as the Matter Details entry, but under a second key.
            // RegisterScheduledReports binds PrintPreBillViewPresenter to this key.
            service.RegisterReport<MatterAccountingReport>(new ReportInfo("report://Accounting/MatterPreBillReport")
            {
                DisplayName = "Matter Pre-Bill Report",
                ShowInReportBrowser = false,
                IsCustomisable = true,
                Controller = typeof(SmartClient.Accounting.Controllers.MatterAccountingReportController)
            });

            service.RegisterReport<CombinedMatterLedgerReport>(new ReportInfo("report://Accounting/CombinedMatterLedgerReport")
            {
                DisplayName = "Combined Matter Ledger Report",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });

            service.RegisterReport<TrustLedgersReport>(new ReportInfo("Trust Ledger Summary")
            {
                DisplayName = UIResources.TrustTrialBalance,
                ShowInReportBrowser = true,
                IsCustomisable = true,
                Categories = new string[] { EnumUtils.GetDisplayName<ReportCategoryNames>("Trust") },
                Controller = typeof(TrustLedgersReportController)
            });

            service.RegisterReport<TrustOverdrawReport>(new ReportInfo("report://Accounting/TrustOverdrawReport")
            {
                DisplayName = UIResources.TrustOverdrawReport,
                ShowInReportBrowser = true,
                Categories = new string[] { EnumUtils.GetDisplayName<ReportCategoryNames>("Trust") },
                Controller = typeof(TrustOverdrawReportController)
            });

            // Reuses BankReconciliationReport, this time with a trust-only category and
            // TrustAuditReportController.
            service.RegisterReport<BankReconciliationReport>(new ReportInfo("report://Accounting/TrustAuditReport")
            {
                DisplayName = UIResources.TrustAuditReport,
                ShowInReportBrowser = true,
                Categories = new string[] { EnumUtils.GetDisplayName<ReportCategoryNames>("Trust") },
                Controller = typeof(TrustAuditReportController)
            });

            service.RegisterReport<ControlledMoneyLedgerReport>(new ReportInfo("Controlled Money Ledger")
            {
                DisplayName = "Controlled Money Ledger",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });

            // This key and the next one share ControlledMoneyListingReport and differ only in name
            // and controller.
            service.RegisterReport<ControlledMoneyListingReport>(new ReportInfo("Controlled Money Listing")
            {
                DisplayName = "Controlled Money Listing",
                ShowInReportBrowser = true,
                IsCustomisable = true,
                Categories = new string[] { EnumUtils.GetDisplayName<ReportCategoryNames>("Trust") },
                Controller = typeof(ControlledMoneyListingReportController)
            });
            service.RegisterReport<ControlledMoneyListingReport>(new ReportInfo("Investment Money Listing")
            {
                DisplayName = "Investment Money Listing",
                ShowInReportBrowser = true,
                IsCustomisable = true,
                Categories = new string[] { EnumUtils.GetDisplayName<ReportCategoryNames>("Trust") },
                Controller = typeof(InvestmentMoneyListingReportController)
            });

            service.RegisterReport<InvestmentControlReport>(new ReportInfo("report://Accounting/InvestmentControlReport")
            {
                DisplayName = "Investment Money Control Report",
                ShowInReportBrowser = true,
                IsCustomisable = true,
                Categories = new string[] { EnumUtils.GetDisplayName<ReportCategoryNames>("Trust") },
                Controller = typeof(InvestmentControlReportController)
            });

            service.RegisterReport<TrustTransferListReport>(new ReportInfo("report://Accounting/TrustTransferListReport")
            {
                DisplayName = UIResources.TrustToOfficeTransferList,
                ShowInReportBrowser = false,
                IsCustomisable = true
            });
            service.RegisterReport<CreditNoteReport>(new ReportInfo("report://Accounting/CreditNoteReport")
            {
                DisplayName = "Credit Note Report",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });
            service.RegisterReport<MatterLedgerTransferReport>(new ReportInfo("report://Accounting/Report/MatterLedgerTransferReport")
            {
                DisplayName = "Matter Ledger Transfer Report",
                ShowInReportBrowser = false,
                IsCustomisable = true,                
            });

            // The only report placed in the Purchase category.
            service.RegisterReport<SupplierListReport>(new ReportInfo("report://Accounting/SupplierListReport")
            {
                DisplayName = "Supplier List Report",
                ShowInReportBrowser = true,
                Categories = new string[] { "Purchase" },
                Controller = typeof(SupplierListReportController)
            });
            service.RegisterReport<ChequeReport>(new ReportInfo("report://Accounting/ChequeReport")
            {
                DisplayName = "Cheque Template",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });

            service.RegisterReport<ChequeRequisitionFormReport>(new ReportInfo("report://Accounting/ChequeRequisitionForm")
            {
                DisplayName = "Payment Requisition Form",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });
            service.RegisterReport<LodgementFormReport>(new ReportInfo("report://Accounting/LodgementForm")
            {
                DisplayName = "Receipt Lodgement Form",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });
            service.RegisterReport<ChequeRequisitionListReport>(new ReportInfo("report://Accounting/ChequeRequisitionList")
            {
                DisplayName = "Payment Requisition List",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });

            service.RegisterReport<EmployeeTimeEntryReport>(new ReportInfo("report://Accounting/EmployeeTimeEntryReport")
            {
                DisplayName = "Employee Time Entry Report",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });

            service.RegisterReport<CreditNoteIssuedReport>(new ReportInfo("report://Accounting/CreditNoteIssuedReport")
            {
                DisplayName = "Credit Note Issued Report",
                ShowInReportBrowser = false,
                IsCustomisable = true
            });

            // preloads the pdf engine so that invoices are shown quickly
            Thread reportPreloader;
            // Runs on its own thread, so this method returns without waiting for the render.
            // Nothing joins or tracks the thread afterwards.
            reportPreloader = new Thread(ReportPreloader.PreLoad);
            reportPreloader.Start();
        }

        /// <summary>
        /// Holds the single static method used as the preload thread's entry point.
        /// </summary>
        public class ReportPreloader
        {
            /// <summary>
            /// Builds one InvoiceReport document. The output is thrown away when the report is
            /// disposed at the end of the using block.
            /// </summary>
            public static void PreLoad()
            {
                using (var report = new InvoiceReport())
                {
                    try
                    {
                        report.CreateDocument();
                    }
                    catch
                    {
                        // swallow errors
                    }
                }
            }
        }

        /// <summary>
        /// Maps scheduled job type names to UI handler types. Four names (OfficePayment, Purchase,
        /// GeneralJournal and SupplierCreditNote) share AccountingEventJobUIHandler, and two share
        /// ScheduledReportJobUIHandler. Only the type is passed to the registration; no handler
        /// instance is created here.
        /// </summary>
        private void RegisterScheduledJobHandlers()
        {
            JobSchedulerUIService.RegisterJobHandler<AccountingEventJobUIHandler>("OfficePayment");
            JobSchedulerUIService.RegisterJobHandler<AccountingEventJobUIHandler>("Purchase");
            JobSchedulerUIService.RegisterJobHandler<AccountingEventJobUIHandler>("GeneralJournal");
            JobSchedulerUIService.RegisterJobHandler<ScheduledReportJobUIHandler>("ScheduledReport");
            JobSchedulerUIService.RegisterJobHandler<EmailBudgetAlertJobUIHandler>("EmailBudgetAlert");
            JobSchedulerUIService.RegisterJobHandler<AccountingEventJobUIHandler>("SupplierCreditNote");
            JobSchedulerUIService.RegisterJobHandler<ScheduledReportJobUIHandler>("AutoBillingSchedule");
        }

        /// <summary>
        /// Both dashboard sets depend on a single DashboardPermission check. Without it, neither
        /// the lawyer module, the partner module nor any widget is registered.
        /// </summary>
        private void RegisterDashboards()
        {
            // The registry is resolved before the permission check, so it is fetched even for
            // users who get no dashboards.
            IDashboardRegistry registry = WorkItem.Services.Get<IDashboardRegistry>();

            bool grantDashboard = new DashboardPermission().IsGranted();
            if (grantDashboard)
            {
                RegisterPersonalDashboardWidgets(registry);
                RegisterPartnerDashboardWidgets(registry);
            }
        }

        /// <summary>
        /// Registers the lawyer dashboard module under its type's full name, plus five personal
        /// widgets. Each provider is supplied as a lambda, so every invocation by the registry
        /// yields a new provider instead of one shared instance.
        /// </summary>
        private void RegisterPersonalDashboardWidgets(IDashboardRegistry registry)
        {
            registry.RegisterModule(() => new LawyerDashboard(), typeof(LawyerDashboard).FullName);

            registry.RegisterWidget<BillingSnapshotWidget>("Billing Stats").UsingDataProvider(()=> new BillingSnapshotsDataProvider());
            // One widget type serves several entries, and the key in the first argument tells them
            // apart. The provider's Scope and Stats values choose the data. Example: Personal with
            // Chargeable gives the Chargeable History entry.
            registry.RegisterWidget<MonthlyActualTargetWidget>("BillingHistory.Personal", "Billing History (Personal)").UsingDataProvider(() => new MonthlyActualTargetDataProvider(MonthlyActualTargetDataProvider.Scope.Personal, MonthlyActualTargetDataProvider.Stats.Billing));
            registry.RegisterWidget<MonthlyActualTargetWidget>("ChargeableHistory.Personal", "Chargeable History (Personal)").UsingDataProvider(() => new MonthlyActualTargetDataProvider(MonthlyActualTargetDataProvider.Scope.Personal, MonthlyActualTargetDataProvider.Stats.Chargeable));
            // PeriodActualBudgetWBCDataProvider takes only a Stats value, borrowed from the
            // MonthlyActualTargetDataProvider enum, and no scope.
            registry.RegisterWidget<PeriodActualTargetWidget>("Chargeable.Personal", "Chargeable (Personal)").UsingDataProvider(() => new PeriodActualBudgetWBCDataProvider(MonthlyActualTargetDataProvider.Stats.Chargeable));
            registry.RegisterWidget<PeriodActualTargetWidget>("Billing.Personal", "Billed (Personal)").UsingDataProvider(() => new PeriodActualBudgetWBCDataProvider(MonthlyActualTargetDataProvider.Stats.Billing));
        }

        private void RegisterPartnerDashboardWidgets(IDashboardRegistry registry)
        {
            // The partner dashboard adds firm and department scopes; department scope appears only
            // for billing history.
            registry.RegisterModule(() => new PartnerDashboard(), typeof(PartnerDashboard).FullName);

            registry.RegisterWidget<FirmSnapshotWidget>("Firm Snapshot").UsingDataProvider(() => new FirmSnapshotDataProvider());
            registry.RegisterWidget<FeesAnalysisWidget>("Fees Analysis drill-down (Firm)").UsingDataProvider(() => new FeesAnalysisWidgetDataProvider());
            registry.RegisterWidget<MonthlyActualTargetWidget>("BillingHistory.Department", "Billing History (Department)").UsingDataProvider(() => new MonthlyActualTargetDataProvider(MonthlyActualTargetDataProvider.Scope.Department, MonthlyActualTargetDataProvider.Stats.Billing));
            registry.RegisterWidget<MonthlyActualTargetWidget>("BillingHistory.Firm", "Billing History (Firm)").UsingDataProvider(() => new MonthlyActualTargetDataProvider(MonthlyActualTargetDataProvider.Scope.Firm, MonthlyActualTargetDataProvider.Stats.Billing));
            // The pie chart widgets split fees by department or by matter category. The staged
            // billing tracker splits by matter category.
            registry.RegisterWidget<FeesPieChartWidget>("FeesByDepartment.Firm", "Fees by Department (Firm)").UsingDataProvider(() => new FeesPieChartDataProvider(SegmentationMethod.Department));
            registry.RegisterWidget<FeesPieChartWidget>("FeesByCategory.Firm", "Fees by Category (Firm)").UsingDataProvider(() => new FeesPieChartDataProvider(SegmentationMethod.MatterCategory));
            registry.RegisterWidget<ActualProjectionBillingWidget>("StagedBillingTracker.Firm", "Staged Billing Tracker (Firm)").UsingDataProvider(() => new StagedBillingDataProvider(SegmentationMethod.MatterCategory));
        }

        /// <summary>
        /// Custom formatters for Invoice and TaskType values, registered by type in
        /// IFormatProviderRegistry.
        /// </summary>
        private void RegisterFormatProviders()
        {
            IFormatProviderRegistry registry = WorkItem.Services.Get<IFormatProviderRegistry>();
            registry.RegisterFormatProvider(typeof(Invoice), new LANBEREX.SmartClient.Accounting.Formatters.InvoiceFormatter());
            registry.RegisterFormatProvider(typeof(TaskType), new LANBEREX.SmartClient.Accounting.Formatters.TaskTypeFormatter());
        }

        /// <summary>
        /// Registers four notification types, each pairing a TypeName string with the factory type
        /// given as the generic argument, a display name and an icon. NotificationClient is the
        /// property injected further down.
        /// </summary>
        private void RegisterNotifications()
        {
            NotificationClient.RegisterType(new NotificationType<LANBEREX.SmartClient.Accounting.Controllers.ChequeRequisitionNotificationUIControllerFactory>()
            {
                DisplayName = "Payment Requisition",
                Icon = LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Manage_32,
                TypeName = "ChequeRequisition"
            });
            NotificationClient.RegisterType(new NotificationType<LANBEREX.SmartClient.Accounting.Controllers.InvoiceNotificationUIControllerFactory>()
            {
                DisplayName = "Invoice",
                Icon = IconResources.Invoice_16,
                TypeName = "Invoice"
            });
            NotificationClient.RegisterType(new NotificationType<LANBEREX.SmartClient.Accounting.Controllers.MatterApproachingEstimateNotificationUIControllerFactory>()
            {
                DisplayName = "Matter Approaching Estimate Threshold",
                Icon = LANBEREX.SmartClient.Accounting.Properties.Resources.currency_dollar,
                TypeName = "MatterApproachingEstimateNotification"
            });
            NotificationClient.RegisterType(new NotificationType<LANBEREX.SmartClient.Accounting.Controllers.ApprovalNotificationUIControllerFactory>()
            {
                DisplayName = "Approval",
                Icon = IconResources.Approvable_Open_16,
                TypeName = "Approval"
            });
        }

        /// <summary>
        /// The approval UI controller is stored as a root item keyed by its class name.
        /// </summary>
        private void RegisterApprovals()
        {
            WorkItem.RootWorkItem.Items.Add(new InvoiceApprovalUIController(), typeof(InvoiceApprovalUIController).Name);
        }

        /// <summary>
        /// Binds presenters to scheduled report keys. Four keys are the same text used in
        /// RegisterReports: Controlled Money Ledger, the pre-bill URI, the client statement URI and
        /// Trust Ledger Summary. Keep both sides identical when renaming a key. The debtor notice
        /// uses its presenter's assembly-qualified name instead.
        /// </summary>
        private void RegisterScheduledReports(IScheduledReportRegistry registry)
        {
            registry.Register<DebtorNoticeViewPresenter>(typeof(DebtorNoticeViewPresenter).AssemblyQualifiedName);            
            registry.Register<PrintControlledMoneyLedgerViewPresenter>("Controlled Money Ledger");            
            registry.Register<PrintPreBillViewPresenter>("report://Accounting/MatterPreBillReport");           
            registry.Register<PrintStatementViewPresenter>("report://LANBEREX.SmartClient.Accounting/ClientStatement");
            registry.Register<PrintTrustLedgerViewPresenter>("Trust Ledger Summary");
        }

        /// <summary>
        /// Accepts null because AddServices fetches the service with Get(false). The invoice
        /// generator is built through Items.AddNew so that its dependencies are injected.
        /// </summary>
        private void RegisterDocumentGenerators(IUIDocumentGeneratorService service)
        {
            if (service == null)
            {
                return;
            }
            service.Register(WorkItem.Items.AddNew<SmartClient.Accounting.DocumentGenerators.InvoiceDocumentGenerator>());
        }

        /// <summary>
        /// Re-runs the service registration when the shell reports an endpoint change.
        /// RegisterServices skips any interface already present, so proxies already in the root
        /// work item stay as they are; only missing proxies are created.
        /// </summary>
        [EventSubscription("event://LANBEREX.SmartClient.Infrastructure/ServiceEndPointUpdated")]
        public void OnServiceEndPointChanged(object sender, ServiceEndPointEventArgs e)
        {
            RegisterServices();
        }

        /// <summary>
        /// Each proxy is registered only when its interface is absent from the root services, so
        /// repeated calls from AddServices and OnServiceEndPointChanged never register an interface
        /// twice.
        /// </summary>
        private void RegisterServices()
        {
            // The URIs are relative; no base address is supplied in this class.
            if (!WorkItem.RootWorkItem.Services.Contains(typeof(IAccountingService)))
                SpringServiceUtils.RegisterService<IAccountingService>(new Uri("3.2.9/accounting", UriKind.Relative), WorkItem.RootWorkItem);
            if (!WorkItem.RootWorkItem.Services.Contains(typeof(IBankFeedService)))
                SpringServiceUtils.RegisterService<IBankFeedService>(new Uri("3.2.9/bank-feed", UriKind.Relative), WorkItem.RootWorkItem);
        }

        [EventSubscription("MatterStatusQueried")]
        public void OnMatterStatusQueried(object sender, MatterStatusQueriedEventArgs e)
        {
        }

        /// <summary>
        /// Creates both matter list extensions once, through the work item, and keeps them in
        /// fields for the column and value handlers.
        /// </summary>
        private void RegisterViewExtensions()
        {
            _matterListViewExtension = WorkItem.Items.AddNew<MatterListViewExtension>();
            _matterListCombinedLedgerViewExtension = WorkItem.Items.AddNew<MatterListCombinedLedgerViewExtension>();
        }
        /// <summary>
        /// Answers column requests by list name. The two matter lists get columns from their
        /// matching extension, and the employee list gets an import-budget ribbon button instead of
        /// columns. Any other list name is ignored.
        /// </summary>
        [EventSubscription("ItemListExtensionColumnsRequested")]
        public void OnItemListExtensionColumnsRequested(object sender, ItemListExtensionColumnsEventArgs e)
        {
            // List names are compared with exact, case-sensitive string equality.
            if (e.ListViewName == "MatterList")
            {
                foreach (ExtensionColumnInfo col in _matterListViewExtension.GetExtensionColumns())
                    e.Columns.Add(col);
            }
            else if (e.ListViewName == "MatterListWithCombinedLedger")
            {
                foreach (ExtensionColumnInfo col in _matterListCombinedLedgerViewExtension.GetExtensionColumns())
                    e.Columns.Add(col);
            }
            else if (e.ListViewName == "EmployeeList")
            {
                // Requires both ManagementPermission and an extension site named
                // EmployeeListViewRibbonBar in the requesting work item. If either is missing,
                // nothing is added.
                if (new ManagementPermission().IsGranted() && e.WorkItem.UIExtensionSites.Contains("EmployeeListViewRibbonBar"))
                {
                    // Lazy creation: the first qualifying request builds the button and its
                    // tooltip, and later requests reuse the field.
                    if (_employeeImportBudgetBarButtonItem == null)
                    {
                        SuperToolTip superToolTip2 = new SuperToolTip();
                        ToolTipTitleItem toolTipTitleItem2 = new ToolTipTitleItem();
                        ToolTipItem toolTipItem2 = new ToolTipItem();
                        _employeeImportBudgetBarButtonItem = new BarButtonItem();
                        // The click handler is attached only once, when the button is created, so
                        // reusing the button across sites does not stack handlers.
                        _employeeImportBudgetBarButtonItem.ItemClick += new ItemClickEventHandler(EmployeeImportBudgetBarButtonItem_ItemClick);
                        this._employeeImportBudgetBarButtonItem.Caption = "Import Budgets";
                        this._employeeImportBudgetBarButtonItem.Glyph = IconResources.BillingTarget_16;
                        // Id and Name are fixed values, so every site receives the same single
                        // item.
                        this._employeeImportBudgetBarButtonItem.Id = 1;
                        this._employeeImportBudgetBarButtonItem.LargeGlyph = IconResources.BillingTarget_32;
                        this._employeeImportBudgetBarButtonItem.Name = "importBarButtonItem";
                        toolTipTitleItem2.Text = "Import Budgets";
                        toolTipItem2.LeftIndent = 6;
                        toolTipItem2.Text = "Import employee budgets by CSV file";
                        superToolTip2.Items.Add(toolTipTitleItem2);
                        superToolTip2.Items.Add(toolTipItem2);
                        this._employeeImportBudgetBarButtonItem.SuperTip = superToolTip2;
                    }
                    // The indexer lookup follows the Contains check in the enclosing condition, so
                    // the site exists at this point.
                    var extensionSite = e.WorkItem.UIExtensionSites["EmployeeListViewRibbonBar"];
                    // This check stops a repeated column request for the same list from adding the
                    // button a second time.
                    if (!extensionSite.Contains(_employeeImportBudgetBarButtonItem))
                        extensionSite.Add<BarButtonItem>(_employeeImportBudgetBarButtonItem);
                }
            }
        }

        /// <summary>
        /// Opens the budget import view in a new child work item, shown with Modal set to true in
        /// the ModalWindows workspace. The using block disposes that child work item once Show
        /// returns.
        /// </summary>
        void EmployeeImportBudgetBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (WorkItem work = WorkItem.WorkItems.AddNew<WorkItem>())
            {
                EmployeeBudgetImportView view = work.SmartParts.AddNew<EmployeeBudgetImportView>();
                // The application icon is resized to 16 by 16 and converted through a handle into
                // the window's caption icon.
                Icon icon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.ApplicationIcon_16, 16, 16).GetHicon());
                work.Workspaces["ModalWindows"].Show(view, new RibbonWindowSmartPartInfo()
                 {
                     Modal = true,
                     Title = "Import Budget",
                     MaximizeBox = false,
                     MinimizeBox = false,
                     Icon = icon
                 });
            }
        }

        /// <summary>
        /// Fills values for the matter list only. It shares its name with the column handler but
        /// takes value arguments, and its attribute binds it to a different event topic.
        /// </summary>
        [EventSubscription("ItemListExtensionValuesRequested")]
        public void OnItemListExtensionColumnsRequested(object sender, ItemListExtensionValuesEventArgs e)
        {
            if (e.ListViewName == "MatterList")
            {
                // Users without CanViewFinancials get no values filled in at all.
                if (!new AccountingGeneralPermission { CanViewFinancials = true }.IsGranted())
                    return; 

                IDictionary<long, ConcurrentDictionary<string, object>> values;
                // Read on every request, so changing the global setting switches extensions
                // without a restart. The entities are cast to long, so the event must carry boxed
                // long matter ids; any other boxed type makes Cast throw InvalidCastException.
                if (CombinedLedgerViewConfig)
                {
                    values = _matterListCombinedLedgerViewExtension.GetExtensionValues(e.Entities.Cast<long>().ToList(), e.Columns);
                }
                else
                {
                    values = _matterListViewExtension.GetExtensionValues(e.Entities.Cast<long>().ToList(), e.Columns);
                }
                // Copies the nested result into the event one cell at a time. Example: a result of
                // {42: {"colA": 10.5}} becomes SetValue(42, "colA", 10.5).
                foreach (KeyValuePair<long, ConcurrentDictionary<string, object>> kv in values)
                {
                    foreach (KeyValuePair<string, object> kv2 in kv.Value)
                        e.SetValue(kv.Key, kv2.Key, kv2.Value);
                }
            }
        }

        /// <summary>
        /// Global configuration flag that counts as false when the setting is missing. ConfigData
        /// goes through bool.Parse, so "True" or "false" parse regardless of case, other text
        /// throws FormatException, and a null ConfigData throws ArgumentNullException.
        /// </summary>
        private bool CombinedLedgerViewConfig
        {
            get
            {                
                ConfigurationSetting setting = ConfigurationService.GetConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/CombinedLedgerViewConfig");
                if (setting == null)
                {
                    return false;
                }
                else
                {
                    return bool.Parse(setting.ConfigData);
                }
            }
        }
        /// <summary>
        /// Injected by CompositeUI when this controller is built; RegisterNotifications reads it.
        /// </summary>
        [ServiceDependency]
        public INotificationClientService NotificationClient { get; set; }

        /// <summary>
        /// Injected in the same way; RegisterScheduledJobHandlers reads it.
        /// </summary>
        [ServiceDependency]
        public IJobSchedulerUIService JobSchedulerUIService { get; set; }

        /// <summary>
        /// Most handlers from here on forward to an ActionCatalogService action, passing this work
        /// item, this controller as caller and an optional argument. Command names and action names
        /// differ, so both must be kept in step with the ribbon wiring.
        /// </summary>
        [CommandHandler("O:ManageWorkItemEntries")]
        public void OnManageTimedActivities(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.ManageWorkItemEntries", WorkItem, this, null);
        }

        /// <summary>
        /// Creates a fresh child work item on each click, builds the dashboard view with a fee
        /// earner part and a profit and loss part, and shows it in MainWorkspace. Repeated clicks
        /// therefore open separate dashboards.
        /// </summary>
        [CommandHandler("O:OpenDashboard")]
        public void OnOpenDashboard(object sender, EventArgs e)
        {
            // Not disposed here; the child work item stays under this module's work item after the
            // window opens.
            WorkItem work = WorkItem.WorkItems.AddNew<WorkItem>();
            DashboardView view = work.SmartParts.AddNew<DashboardView>();

            view.RegisterPart(work.SmartParts.AddNew<FeeEarnerDashboardPart>());
            view.RegisterPart(work.SmartParts.AddNew<ProfitLossDashboardPart>());

            Icon icon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.ApplicationIcon_16, 16, 16).GetHicon());
            work.Workspaces["MainWorkspace"].Show(
                view,
                new RibbonWindowSmartPartInfo { Title = "Dashboard", Icon = icon }
            );
        }
        #region Handlers for Trust
        [CommandHandler("O:RecordTrustReceipt")]
        public void OnRecordTrustReceipt(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.RecordTrustReceipt", WorkItem, this, null);
        }

        [CommandHandler("O:PrepareTrustBankDeposit")]
        public void OnPrepareTrustBankDeposit(object sender, EventArgs e)
        {
            // Trust and office deposits share one action. The JournalType argument (Trust here,
            // Office in the office handler) selects the journal.
            ActionCatalogService.Execute("O:Accounting.PrepareBankDeposit", WorkItem, this, JournalType.Trust);
        }

        [CommandHandler("O:MakeStatutoryTransfer")]
        public void OnMakeStatutoryTransfer(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.MakeStatutoryTransfer", WorkItem, this, null);
        }

        [CommandHandler("O:RecordTrustPayment")]
        public void OnRecordTrustPayment(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.RecordTrustPayment", WorkItem, this, null);
        }

        [CommandHandler("O:ViewTrustJournal")]
        public void OnViewTrustJournal(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.OpenTrustJournalViewer", WorkItem, this, null);
        }

        [CommandHandler("O:ViewOfficeJournal")]
        public void OnViewOfficeJournal(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.OpenOfficeJournalViewer", WorkItem, this, null);
        }

        [CommandHandler("O:RecordTrustOfficeTransfer")]
        public void OnRecordTrustOfficeTransfer(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.RecordTrustOfficeTransfer", WorkItem, this, null);
        }

        [CommandHandler("O:PrintTrustCheques")]
        public void OnIssueTrustCheques(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.PrintTrustCheques", WorkItem, this, null);
        }

        [CommandHandler("O:RunTrustReconciliation")]
        public void OnRunTrustReconciliation(object sender, EventArgs e)
        {
            // Trust reconciliation uses the generic RunBankReconciliation action, while the office
            // handler uses RunOfficeReconciliation.
            ActionCatalogService.Execute("O:Accounting.RunBankReconciliation", WorkItem, this, null);
        }

        [CommandHandler("O:ImportTrustBankTransactions")]
        public void OnImportTrustBankTransactions(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.ImportTrustBankTransactions", WorkItem, this, null);
        }

        [CommandHandler("O:RecordTrustMatterMatterTransfer")]
        public void OnTrustMatterMatterTransfer(object sender, EventArgs e)
        {
            // Bypasses the action catalog: it starts a ControlledWorkItem with
            // TrustWorkItemController and calls the transfer method directly on that controller.
            WorkItem.WorkItems.AddNew<ControlledWorkItem<TrustWorkItemController>>().Controller.RunRecordMatterMatterTransfer();
        }
        #endregion

        #region Billing and Payment

        [CommandHandler("O:ManageInvoices")]
        public void OnManageInvoices(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.ManageInvoices", WorkItem, this, null);
        }

        [CommandHandler("O:IssueInvoice")]
        public void OnIssueInvoice(object sender, EventArgs e)
        {
            // Issuing an invoice runs its own work item type directly rather than going through
            // the action catalog.
            WorkItem.WorkItems.AddNew<IssueInvoiceWorkItem>().Run();
        }

        [CommandHandler("O:IssueClientReport")]
        public void OnIssueClientReport(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.IssueStatement", WorkItem, this, null);
        }

        [CommandHandler("O:ApplyInterest")]
        public void OnApplyInterest(object sender, EventArgs e)
        {
            Icon bmp = Icon.FromHandle(IconResources.ApplyInterest_16.GetHicon());
            // A new child work item per click, so each invocation opens its own Apply Interest
            // window in MainWorkspace.
            var work = WorkItem.WorkItems.AddNew<WorkItem>();
            ApplyInterestView view = work.SmartParts.AddNew<ApplyInterestView>();
            work.Workspaces["MainWorkspace"].Show(
               view, new RibbonWindowSmartPartInfo { Title = "Apply Interest", Icon = bmp }
            );
            bmp.Dispose();
        }
        #endregion

        #region Cheque Requisition
        [CommandHandler("O:CreateChequeRequisition")]
        public void OnCreateChequeRequisition(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.CreateChequeRequisition", WorkItem, this, null);
        }

        [CommandHandler("O:ChequeRequisitionList")]
        public void OnListChequeRequisitions(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.ListChequeRequisition", WorkItem, this, null);
        }
        #endregion

        #region Lodgement
        [CommandHandler("O:CreateLodgement")]
        public void OnCreateLodgement(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.CreateLodgement", WorkItem, this, null);
        }

        [CommandHandler("O:LodgementList")]
        public void OnListLodgement(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.ListLodgement", WorkItem, this, null);
        }
        #endregion

        #region Handlers for Office
        [CommandHandler("O:PrepareOfficeBankDeposit")]
        public void OnPrepareOfficeBankDeposit(object sender, EventArgs e)
        {
            // Office variant of the shared deposit action, selected by JournalType.Office.
            ActionCatalogService.Execute("O:Accounting.PrepareBankDeposit", WorkItem, this, JournalType.Office);
        }

        [CommandHandler("O:RecordOfficeReceipt")]
        public void OnRecordOfficeReceipt(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.RecordOfficeReceipt", WorkItem, this, null);
        }

        [CommandHandler("O:RecordOfficePayment")]
        public void OnRecordOfficePayment(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.RecordOfficePayment", WorkItem, this, null);
        }

        [CommandHandler("O:PrintOfficeCheque")]
        public void OnPrintOfficeCheques(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.PrintOfficeCheques", WorkItem, this, null);
        }

        [CommandHandler("O:PayPurchase")]
        public void OnPayPurchase(object sender, EventArgs e)
        {
            // Ribbon entry into the office controller's pay-purchases flow, called with all three
            // arguments null.
            WorkItem.WorkItems.AddNew<ControlledWorkItem<OfficeWorkItemController>>().Controller.RunPayPurchases(null, null , null);
        }

        [CommandHandler("O:RecordPurchase")]
        public void OnRecordPurchase(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.RecordPurchase", WorkItem, this, null);
        }

        [CommandHandler("O:AnticipateDisbursement")]
        public void OnAnticipateDisbursement(object sender, EventArgs e)
        {
            // Goes straight to OfficeWorkItemController with a null argument, without using the
            // action catalog.
            WorkItem.WorkItems.AddNew<ControlledWorkItem<OfficeWorkItemController>>().Controller.RunAnticipateDisbursement(null);
        }

        [CommandHandler("O:RecordOfficeMatterMatterTransfer")]
        public void OnOfficeMatterMatterTransfer(object sender, EventArgs e)
        {
            // Office counterpart of the trust matter-to-matter transfer, run through
            // OfficeWorkItemController instead.
            WorkItem.WorkItems.AddNew<ControlledWorkItem<OfficeWorkItemController>>().Controller.RunRecordMatterMatterTransfer();
        }

        [CommandHandler("O:ManageDisbursements")]
        public void OnManageDisbursements(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.ManageDisbursements", WorkItem, this, null);
        }

        [CommandHandler("O:ImportOfficeBankTransactions")]
        public void OnImportBankTransactions(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.ImportOfficeBankTransactions", WorkItem, this, null);
        }

        [CommandHandler("O:RunOfficeReconciliation")]
        public void OnRunOfficeReconciliation(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.RunOfficeReconciliation", WorkItem, this, null);
        }

        [CommandHandler("O:ManageSuppliers")]
        public void OnManageSuppliers(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.ManageSupplier", WorkItem, this, null);
        }

        [CommandHandler("O:AddSuppliers")]
        public void OnAddSuppliers(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.CreateSupplier", WorkItem, this, null);
        }
        
        [CommandHandler("O:RecordSupplierCredit")]
        public void OnRecordSupplierCredit(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.RecordSupplierCredit", WorkItem, this, null);
        }
        #endregion

        #region Handlers for Management
        [CommandHandler("O:ThrowException")]
        public void OnThrowException(object sender, EventArgs e)
        {
            // Resolves the accounting service from the Spring context by the object name
            // "accountingService" rather than from the work item, then calls TestException.
            // Nothing here catches what it raises, so any exception leaves the command handler.
            var pservice = (IAccountingService)ContextRegistry.GetContext().GetObject("accountingService");
            pservice.TestException();
        }

        [CommandHandler("O:ManageJournals")]
        public void OnManageJournals(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.ManageJournals", WorkItem, this, null);
        }

        [CommandHandler("O:SetOpeningBalances")]
        public void OnSetOpeningBalances(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.RecordOpeningBalances", WorkItem, this, null);
        }

        [CommandHandler("O:SetupApproval")]
        public void OnSetupApproval(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.SetupApproval", WorkItem, this, null);
        }

        [CommandHandler("O:ReviewApproval")]
        public void OnManageApproval(object sender, EventArgs e)
        {
            ActionCatalogService.Execute("O:Accounting.ReviewApproval", WorkItem, this, null);
        } 
        #endregion

        /// <summary>
        /// Runs on the UI thread for each matter details view. Each event adds a new
        /// AccountingMatterWorkItem under the event's work item, gives it this module's
        /// IAccountingClientService instance and runs it.
        /// </summary>
        [EventSubscription("BusinessCore.MatterDetailsOpened", ThreadOption.UserInterface)]
        public virtual void OnOpenMatterDetails(object sender, ViewExtensionEventArgs args)
        {
            // The workspace comes from the event arguments, not from this module's work item.
            AccountingMatterWorkItem w = new AccountingMatterWorkItem(args.Workspace);
            args.WorkItem.WorkItems.Add(w);
            w.Services.Add<IAccountingClientService>(WorkItem.Services.Get<IAccountingClientService>());
            w.Run();
        }

        [EventSubscription("BusinessCore.ClientEditViewOpened", ThreadOption.UserInterface)]
        public virtual void OnOpenClientEditView(object sender, ViewExtensionEventArgs args)
        {
            // The guard checks that args.WorkItem has no child work items at all, so the
            // accounting sub work item is added only once. Any existing child, accounting or not,
            // also blocks it.
            string workItemName = "ClientAccountingWorkItem";
            if (args.WorkItem.WorkItems.Count == 0)
            {
                ClientAccountingWorkItem w = new ClientAccountingWorkItem(args.Workspace);
                // Added under the fixed name ClientAccountingWorkItem before its services are
                // filled and it is run.
                args.WorkItem.WorkItems.Add(w, workItemName);
                w.Services.Add<IAccountingClientService>(WorkItem.Services.Get<IAccountingClientService>());
                w.Run();
            }
        }

        /// <summary>
        /// Employee edit views get an EmployeeEditWorkItem. Unlike the matter and client cases, no
        /// IAccountingClientService is copied into it.
        /// </summary>
        [EventSubscription("BusinessCore.EmployeeEditViewOpened", ThreadOption.UserInterface)]
        public void OnOpenEmployeeEditView(object sender, ViewExtensionEventArgs args)
        {
            EmployeeEditWorkItem w = new EmployeeEditWorkItem(args.Workspace);
            args.WorkItem.WorkItems.Add(w);
            w.Run();
        }

        /// <summary>
        /// Builds or extends the accounting node in the shell's settings tree. Any of three rights
        /// adds the General page; full config adds nineteen sub pages plus cheque and trust pages
        /// under General, and billing rates adds its own page. User config and task type pages are
        /// added for everyone. Example: a user with only ManageTaskTypes sees General, user config
        /// and task types.
        /// </summary>
        [EventSubscription("E:Infrastructure.Interface.SettingsViewOpened", ThreadOption.UserInterface)]
        public virtual void OnOpenSettingsView(object sender, SettingsViewOpenedEventArgs args)
        {
            // The constructor argument true distinguishes this first check from the two flag-based
            // checks that follow.
            var grantConfig = new AccountingConfigPermission(true).IsGranted();
            var grantTaskTypes = (new AccountingConfigPermission() { ManageTaskTypes = true }).IsGranted();
            var grantBillingRates = (new AccountingConfigPermission() { ManageBillingRates = true }).IsGranted();
            var grantConfigOrTaskType = grantConfig || grantTaskTypes || grantBillingRates;
            WorkItem item = args.WorkItem;
            // Gives the settings work item this module's client service, so the config views
            // created below can resolve it.
            item.Services.Add<IAccountingClientService>(WorkItem.Services.Get<IAccountingClientService>());

            // Reuses an existing accounting node, matched by its resource title text, if another
            // handler added one already; otherwise a fresh node is created.
            SettingsViewItem accountSettings = args.SettingsViewItems.Where(sv => sv.Name == LANBEREX.SmartClient.Accounting.Properties.Resources.AccountingSettingsView_Title).FirstOrDefault();
            if (accountSettings == null)
            {
                accountSettings = new SettingsViewItem
                {
                    Name = LANBEREX.SmartClient.Accounting.Properties.Resources.AccountingSettingsView_Title,
                    Description = "Select a subsection to view or change details",
                    Glyph = IconResources.Accounting_Options_32
                };
            }

            if (grantConfigOrTaskType)
            {
                // Kept in a local variable because the cheque and trust pages are nested under it
                // after the billing rates step.
                SettingsViewItem accountsConfigSettings = new SettingsViewItem
                {
                    Name = LANBEREX.SmartClient.Accounting.Properties.Resources.AccountingSettingsView_General_Title,
                    SmartPart = item.SmartParts.AddNew<AccountingConfigView>()
                };
                accountSettings.ChildItems.Add(accountsConfigSettings);

                // Full configuration adds nineteen pages directly under the accounting node, in
                // the order listed. Each one creates its view smart part immediately, so all of
                // them are built as soon as the settings view opens.
                if (grantConfig)
                {
                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = "Auto Text",
                        SmartPart = item.SmartParts.AddNew<AutoTextConfigView>()
                    });
                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = "Billing",
                        SmartPart = item.SmartParts.AddNew<BillingConfigView>()
                    });
                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = "Billing Plans",
                        SmartPart = item.SmartParts.AddNew<BillingPlanConfigView>()
                    });
                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = "Billing Grades",
                        SmartPart = item.SmartParts.AddNew<BillingGradeConfigView>()
                    });

                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = "Costings",
                        SmartPart = item.SmartParts.AddNew<CostingConfigView>()
                    });

                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = "Cost Centres",
                        SmartPart = item.SmartParts.AddNew<CostCentreConfigView>()
                    });

                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = "Debtor Plans",
                        SmartPart = item.SmartParts.AddNew<DebtorPlanConfigView>()
                    });
                    SettingsViewItem disbursementConfigSettings = new SettingsViewItem
                    {
                        Name = LANBEREX.SmartClient.Accounting.Properties.Resources.DisbursementConfigView_Title,
                        SmartPart = item.SmartParts.AddNew<DisbursementCategoryConfigView>()
                    };
                    accountSettings.ChildItems.Add(disbursementConfigSettings);
                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = "Discounts",
                        SmartPart = item.SmartParts.AddNew<DiscountsConfigView>()
                    });
                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = "Divisions",
                        SmartPart = item.SmartParts.AddNew<AccountingDivisionConfigView>()
                    });
                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = "Interest Rates",
                        SmartPart = item.SmartParts.AddNew<InterestConfigView>()
                    });

                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = "Labels",
                        SmartPart = item.SmartParts.AddNew<Views.LabelConfigView>()
                    });

                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = "Messaging",
                        SmartPart = item.SmartParts.AddNew<Views.MessagingConfigView>()
                    });

                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = "Payment Methods",
                        SmartPart = item.SmartParts.AddNew<PaymentMethodConfigView>()
                    });

                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = "Public Holidays",
                        SmartPart = item.SmartParts.AddNew<PublicHolidayConfigView>()
                    });

                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = "Report Templates",
                        SmartPart = item.SmartParts.AddNew<ReportConfigView>()
                    });
                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = "Tax Codes",
                        SmartPart = item.SmartParts.AddNew<TaxCodeDefinitionConfigView>()
                    });
                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = "Credit Controllers",
                        SmartPart = item.SmartParts.AddNew<CreditControllersConfigView>()
                    });
                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = "Auto Billing Schedule",
                        SmartPart = item.SmartParts.AddNew<AutoBillingScheduleConfigView>()
                    });
                }

                // Billing rates sits at the accounting level, not under General, and is the only
                // page gated by ManageBillingRates.
                if (grantBillingRates)
                {
                    accountSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = LANBEREX.SmartClient.Accounting.Properties.Resources.BillingRateConfigView_Title,
                        SmartPart = item.SmartParts.AddNew<BillingRateConfigView>()
                    });
                }

                // The cheque and trust pages nest under the General item rather than under the top
                // accounting node.
                if (grantConfig)
                {
                    accountsConfigSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = LANBEREX.SmartClient.Accounting.Properties.Resources.AccountingChequeConfig_Title,
                        SmartPart = item.SmartParts.AddNew<AccountingChequeConfigView>()
                    });
                    accountsConfigSettings.ChildItems.Add(new SettingsViewItem
                    {
                        Name = LANBEREX.SmartClient.Accounting.Properties.Resources.AccountingTrustConfig_Title,
                        SmartPart = item.SmartParts.AddNew<AccountingTrustConfigView>()
                    });
                }
            }

            // Added for every user, whatever their configuration rights.
            SettingsViewItem userConfigSettings = new SettingsViewItem
            {
                Name = LANBEREX.SmartClient.Accounting.Properties.Resources.AccountingUserConfig_Title,
                SmartPart = item.SmartParts.AddNew<AccountingUserConfigView>()
            };
            accountSettings.ChildItems.Add(userConfigSettings);

            SettingsViewItem timeActivitySettings = new SettingsViewItem
            {
                Name = LANBEREX.SmartClient.Accounting.Properties.Resources.TaskTypeConfigView_Title,
                SmartPart = item.SmartParts.AddNew<TaskTypeConfigView>()
            };
            accountSettings.ChildItems.Add(timeActivitySettings);

            if (accountSettings.ChildItems.Count > 0)
            {
                // Adds the node only when it was newly created above. A reused node is already in
                // the list and has been extended in place.
                if (args.SettingsViewItems.Where(sv => sv.Name == LANBEREX.SmartClient.Accounting.Properties.Resources.AccountingSettingsView_Title).FirstOrDefault() == null)
                {
                    args.SettingsViewItems.Add(accountSettings);
                }
            }
        }

        /// <summary>
        /// Adds the disbursement interest view to the list that the interest rates settings view
        /// passes in. The list is changed in place and nothing is returned.
        /// </summary>
        [EventSubscription("Accounting.InterestRatesSettingsViewOpened", ThreadOption.UserInterface)]
        public void OnOpenInterestConfigSettingsView(object sender, EventArgs<IList<IInterestRateSettings>> args)
        {
            args.Data.Add(new DisbursementInterestConfigView());
        }

        /// <summary>
        /// Returns the workspace registered as MainWorkspace, the same name the dashboard and apply
        /// interest handlers show their views into.
        /// </summary>
        private IWorkspace ActivateMultitaskingView()
        {
            return WorkItem.Workspaces.Get("MainWorkspace");
        }
    }
}
