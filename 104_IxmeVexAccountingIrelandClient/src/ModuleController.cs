/*
 * Extends the shared accounting module controller with Irish-specific setup. Run registers the
 * Irish accounting service and reads its module configuration, adds ribbon commands, rebinds some
 * actions to barrister handlers when the configuration asks for it, hooks list view extensions,
 * and adds bank file readers, an exporter and distribution item types. Reports are registered
 * through the RegisterReports override, and one block of outsource reports is gated by a
 * configuration flag. The other members answer event broker topics and commands at runtime:
 * building the settings view, adding interest rate views, creating matter details work items,
 * starting trust interest transfers, and supplying extra columns and values for supplier and
 * entity lists. Later calls read the configuration and list extension fields, so the order of
 * Run's setup steps matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using LANBEREX.WebService.ServiceContracts;
using CMS.Config;
using SelbeRa.Accounting.Resources;
using DevExpress.XtraBars;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using IxmeVex.Accounting.Ireland.Client.Controllers;
using IxmeVex.Accounting.Ireland.Client.Reports;
using IxmeVex.Accounting.Ireland.Client.Views;
using IxmeVex.Accounting.Ireland.Client.Views.Interest;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;
using IxmeVex.Jalravel.Interface.Constants;

namespace IxmeVex.Accounting.Ireland.Client
{
    /// <summary>
    /// Subclasses the shared accounting module controller. It overrides Run, RegisterReports,
    /// OnMenuExtended and OnOpenMatterDetails, and adds its own subscriptions and command handler
    /// alongside them.
    /// </summary>
    public class ModuleController : LANBEREX.SmartClient.Accounting.ModuleController
    {
        /// <summary>
        /// Irish module configuration fetched from the service in RegisterServices. It is null
        /// until then, and RegisterModuleActions dereferences it, so it has to be loaded first.
        /// </summary>
        private IrelandAccountingConfig _config;
        /// <summary>
        /// Service proxy created by RegisterServices, which also uses it to fetch _config.
        /// </summary>
        private IIrishAccountingService irishAccountingService;

        /// <summary>
        /// List extensions set by RegisterViewExtensions and read by the two ItemList event
        /// handlers. Those handlers dereference them without a null check, so the events must not
        /// arrive before Run has set them.
        /// </summary>
        private EntityListViewExtension _entityListViewExtension;
        private SupplierListViewExtension _supplierListViewExtension;

        /// <summary>
        /// Order matters here. Base setup runs first, then RegisterServices loads _config, which
        /// RegisterModuleActions reads. Swapping those two calls would dereference a null
        /// configuration.
        /// </summary>
        public override void Run()
        {
            base.Run();

            RegisterServices();
            ExtendMenu();
            RegisterModuleActions();
            // RegisterServices has already called RegisterViewExtensions. This second call adds
            // fresh extension items and overwrites both fields, so the list handlers use the
            // instances created here.
            RegisterViewExtensions();
            //register file reader work items
            WorkItem.RootWorkItem.Items.Add(new AibTxFileReader());
            // The readers and the exporter go into the root work item rather than this module's,
            // so any work item in the application can reach them.
            WorkItem.RootWorkItem.Items.Add(new HsbcTxFileReader()); 
            WorkItem.RootWorkItem.Items.Add(new HsbcBacsFileExporter());
            //Register items to distributor
            var distributor = WorkItem.RootWorkItem.Services.Get<Jalravel.Interface.Services.IFileToDistributor>();
            // Each call maps a display name to a type name string and, for most, a Word document
            // context. Invoice Statement below uses the overload without a context argument.
            distributor.RegisterItemType("Invoice", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.Invoice", DistributionItemContext.WordDocument);
            //File notes must be distributed as a word document
            distributor.RegisterItemType("File Note", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.FileNote", DistributionItemContext.WordDocument, true);
            // These two take their display names from UIResources, so the shown text follows the
            // resource file rather than a literal.
            distributor.RegisterItemType(UIResources.TrustStatement, "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.TrustStatement", DistributionItemContext.WordDocument);
            distributor.RegisterItemType(UIResources.ControlledMoniesStatement, "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.ControlledMoneyStatement", DistributionItemContext.WordDocument);
            distributor.RegisterItemType("Invoice Statement", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.InvoiceStatement");
            distributor.RegisterItemType("Pre-Bill Report", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.PreBillReport", DistributionItemContext.WordDocument);
            distributor.RegisterItemType("Combined Ledger Report", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.CombinedLedgerReport", DistributionItemContext.WordDocument);
            distributor.RegisterItemType("Controlled Money Transaction", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.ControlledMoney", DistributionItemContext.WordDocument);
            distributor.RegisterItemType("Payment Requisition", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.ChequeRequisition", DistributionItemContext.WordDocument);
            distributor.RegisterItemType("Receipt Lodgment", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.ReceiptLodgementForm", DistributionItemContext.WordDocument);
            distributor.RegisterItemType("File Cover Sheet", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.FileCoverSheet", DistributionItemContext.WordDocument);
            distributor.RegisterItemType("Matter Details Report", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.MatterDetailsReport", DistributionItemContext.WordDocument);
            
        }

        /// <summary>
        /// Builds up to three ribbon contributions: a right-aligned help button wired to the
        /// AccountingHelp command, the trust interest page merged into the trust ribbon groups,
        /// and, when permissions allow, the security template page.
        /// </summary>
        private void ExtendMenu()
        {
            #region Accounting Help Button
            BarButtonItem btnAccountingHelp = new BarButtonItem();
            btnAccountingHelp.Alignment = BarItemLinkAlignment.Right;
            btnAccountingHelp.Caption = "Accounting Help";
            btnAccountingHelp.Description = "Get help on accounting tasks.";
            btnAccountingHelp.Glyph = LANBEREX.Infrastructure.Resources.IconResources.Information_32;
            btnAccountingHelp.Id = 1;
            btnAccountingHelp.Name = "accountingHelpBarButtonItem";
            btnAccountingHelp.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // AddInvoker makes the button's ItemClick fire the AccountingHelp command, so the
            // click is handled wherever that command has a handler, not here.
            WorkItem.Commands["AccountingHelp"].AddInvoker(btnAccountingHelp, "ItemClick");
            #endregion
            #region Trust Interest Options Button
            TrustInterestTransferRibbonContribution trustInterestTransfer = new TrustInterestTransferRibbonContribution();
            // MergeOrder places this page among the others merged into TrustRibbon_Groups. It is
            // set before registration so the merge uses it.
            trustInterestTransfer.officeRibbonPage.MergeOrder = 300;
            RegisterAndExtendMenu(WorkItem.RootWorkItem, "TrustRibbon_Groups", trustInterestTransfer.officeRibbonPage);
            // The page's button fires TrustInterestTransfer, which OnRecordTrustInterestTransfer
            // handles further down.
            WorkItem.Commands["TrustInterestTransfer"].AddInvoker(trustInterestTransfer.calculateAllMatterInterestButtonItem, "ItemClick");
            #endregion
            #region Security Template Manager (MANAGE SECURITY PERMISSION)
            // All three permission checks run up front, each building a new permission object and
            // calling IsGranted.
            var canManageSecurity = new LANBEREX.Infrastructure.Security.Permissions.ManageSecurityPermission().IsGranted();
            var canManageSecurityTemplates = new LANBEREX.Accounting.Interface.Security.SecurityTemplatePermission() { CanModifyAll = true }.IsGranted();
            var canViewSecurityTemplates = new LANBEREX.Accounting.Interface.Security.SecurityTemplatePermission() { CanView = true }.IsGranted();

            // Only users granted manage security get the page at all; the template group inside it
            // is shown if either template permission holds. For example, if manage security is
            // granted but both template permissions are denied, the page is registered with its
            // group hidden.
            if (canManageSecurity)
            {
                // Created through SmartParts, so this work item holds the control.
                SecurityTemplateRibbonControl securityTemplateContribution = WorkItem.SmartParts.AddNew<SecurityTemplateRibbonControl>();
                securityTemplateContribution.securityTemplateRibbonPageGroup.Visible = canManageSecurityTemplates || canViewSecurityTemplates;
                securityTemplateContribution.securityTemplateRibbonPageGroup.MergeOrder = 4;
                RegisterAndExtendMenu(WorkItem.RootWorkItem, "ManagementRibbonGroups", securityTemplateContribution.securityTemplateRibbonPage);
            }
            #endregion
        }

        /// <summary>
        /// Called by the base class with the shared ribbon contributions. Here it hides the
        /// statutory deposits button for this module, whatever else the base contributed.
        /// </summary>
        protected override void OnMenuExtended(RibbonContributions contrib)
        {
            contrib.statutoryDepositsBarButtonItem.Visibility = BarItemVisibility.Never;
        }

        /// <summary>
        /// Must run before RegisterModuleActions because this is where _config is loaded. It also
        /// adds the module action and time source items and, through RegisterViewExtensions, the
        /// list extensions.
        /// </summary>
        private void RegisterServices()
        {
            // Creates the Irish service proxy at a relative address on the root work item with the
            // default WCF binding, then calls it straight away. An exception from GetModuleConfig
            // propagates out of Run before menus or actions are set up.
            this.irishAccountingService = SpringServiceUtils.RegisterService<IIrishAccountingService>(new Uri("3.0.0/accounting/irish", UriKind.Relative), this.WorkItem.RootWorkItem, LANBEREX.Infrastructure.Library.WCF.ServiceUtils.GetDefaultBinding());
            this._config = irishAccountingService.GetModuleConfig();
            // ModuleActions is added to this work item, while the time source goes to the root
            // work item.
            this.WorkItem.Items.AddNew<ModuleActions>();
            this.WorkItem.RootWorkItem.Items.Add(new IxmeVex.Accounting.Client.WorkItems.JalravelTimeSource());
            RegisterViewExtensions();
        }

        /// <summary>
        /// Acts only when the Irish configuration enables barrister mode. In that case it replaces
        /// the catalog bindings for two actions with BarristerModuleActions handlers; otherwise the
        /// existing bindings stay as they were.
        /// </summary>
        private void RegisterModuleActions()
        {
            if (this._config.EnableBarristerMode)
            {
                // Added under an explicit name, so it can be looked up by that key among the work
                // item's items.
                BarristerModuleActions actions = WorkItem.Items.AddNew<BarristerModuleActions>("Ireland.Accounting.BarristerModuleActions");

                // Each action is removed before it is registered again, so the lambda that calls
                // the barrister actions object becomes the implementation bound to that action
                // name.
                ActionCatalogService.RemoveActionImplementation("O:Accounting.ManageInvoices");
                ActionCatalogService.RegisterActionImplementation("O:Accounting.ManageInvoices", (s, t) => actions.ManageInvoices(s, t));

                ActionCatalogService.RemoveActionImplementation("O:Accounting.RecordOfficeReceipt");
                ActionCatalogService.RegisterActionImplementation("O:Accounting.RecordOfficeReceipt", (s, t) => actions.RecordOfficeReceipt(s, t));
            }
        }

        protected override void RegisterReports()
        {
            // Base method is required to be called
            base.RegisterReports();

            // Shared category name used by the control reports group below.
            var controlReports = "Control Reports";

            IReportRegistryService registry = WorkItem.Services.Get<IReportRegistryService>();

            registry.RegisterReport<AdvancedMatterSummaryReport>(
            new ReportInfo("report://Accounting/Ireland/AdvancedMatterSummaryReport")
            {
                DisplayName = "Detailed Matter Listing Report (Excel)",
                ShowInReportBrowser = true,
                Categories = new[] { controlReports },
                Controller = typeof(AdvancedMatterSummaryReportController)
            });

            registry.RegisterReport<InvoiceAllocationReport>(
            new ReportInfo("report://Accounting/Ireland/InvoicesAllocationReport")
            {
                DisplayName = "Invoice Allocation Report",
                ShowInReportBrowser = true,
                Categories = new[] { "Sales" },
                Controller = typeof(InvoiceAllocationReportController)
            });

            // Same report class as the first registration, but with a different URI and
            // controller, giving a second listing variant.
            registry.RegisterReport<AdvancedMatterSummaryReport>(
            new ReportInfo("report://Accounting/Ireland/AdvancedMatterSummaryReport2")
            {
                DisplayName = "Detailed Matter Listing Report (Excel- Basic)",
                ShowInReportBrowser = true,
                Categories = new[] { controlReports },
                Controller = typeof(AdvancedMatterSummaryReportControllerWithoutProfitability)
            });

            registry.RegisterReport<SystemVerificationReport>(
            new ReportInfo("report://Accounting/Ireland/SystemVerificationReport")
            {
                DisplayName = "System Verification Report",
                ShowInReportBrowser = true,
                Categories = new[] { controlReports },
                Controller = typeof(SystemVerificationReportController)
            });

            // OfficeClientControlReport is registered three times, for office, client and
            // controlled monies. The registrations differ only in URI, display name and
            // controller.
            registry.RegisterReport<IxmeVex.Accounting.Ireland.Client.Reports.OfficeClientControlReport>(
            new ReportInfo("report://Accounting/Ireland/OfficeControlReport")
            {
                DisplayName = "Office Control Report",
                ShowInReportBrowser = true,
                Categories = new[] { controlReports },
                Controller = typeof(OfficeControlReportController)
            });

            registry.RegisterReport<IxmeVex.Accounting.Ireland.Client.Reports.OfficeClientControlReport>(
            new ReportInfo("report://Accounting/Ireland/ClientControlReport")
            {
                DisplayName = "Client Control Report",
                ShowInReportBrowser = true,
                Categories = new[] { controlReports },
                Controller = typeof(ClientControlReportController)
            });

            registry.RegisterReport<IxmeVex.Accounting.Ireland.Client.Reports.OfficeClientControlReport>(
            new ReportInfo("report://Accounting/Ireland/ControlledMoniesControlReport")
            {
                DisplayName = "Controlled Monies Control Report",
                ShowInReportBrowser = true,
                Categories = new[] { controlReports },
                Controller = typeof(InvestmentControlReportController)
            });

            //Matter ledger custmised report
            registry.RegisterReport<IxmeVex.Accounting.Client.Ireland.Reports.ConsolidatedLedgerReport>(
               new ReportInfo("report://Accounting/Ireland/ConsolidatedLedgerReport")
               {
                   DisplayName = "Consolidated Matter Ledger Report",
                   IsCustomisable = true,
                   ShowInReportBrowser = false,
               }
               );

            //Consolidated Matter Ledger Report without Available Balance
            registry.RegisterReport<IxmeVex.Accounting.Client.Ireland.Reports.ConsolidatedLedgerReportCreditDebitCombined>(
              new ReportInfo("report://Accounting/Ireland/ConsolidatedLedgerReportCreditDebitCombined")
              {
                  DisplayName = "Consolidated Matter Ledger Report Credit Debit Combined",
                  IsCustomisable = true,
                  ShowInReportBrowser = false,
              }
              );

            // Reads cms.reports.outsource.enabled and defaults to false when it is not configured.
            // The outsource block below is therefore registered only when the setting is
            // explicitly true.
            bool liveAccountReportingEnabled = CMSConfigurationSettings.GetConfigBoolean("cms.reports.outsource.enabled", false);

            // This listing report and the high volume one are registered whatever the flag says.
            registry.RegisterReport<OutsourceMatterListingReport>(
                new ReportInfo("report://Accounting/Ireland/OutsourceMatterListingReport")
                {
                    DisplayName = "Matter Listing Report",
                    ShowInReportBrowser = true,
                    IsCustomisable = true,
                    Categories = new[] { controlReports },
                    Controller = typeof(OutsourceMatterListingReportController)
                });

            registry.RegisterReport<HighVolumeMatterListingReport>(
               new ReportInfo("report://Accounting/Ireland/HighVolumeMatterListingReport")
               {
                   DisplayName = "High Volume Matter Listing Report",
                   ShowInReportBrowser = true,
                   IsCustomisable = true,
                   Categories = new[] { controlReports },
                   Controller = typeof(HighVolumeMatterListingReportController)
               });

            // Everything in this block is skipped unless the outsource flag is on, so by default
            // none of these reports appear in the report browser.
            if (liveAccountReportingEnabled)
            {
                // The credit and debit balance reports reuse OutsourceMatterListingReport and
                // differ only by controller.
                registry.RegisterReport<OutsourceMatterListingReport>(
                    new ReportInfo("report://Accounting/Ireland/OutsourceCreditBalancesOnTheOffice")
                    {
                        DisplayName = "Credit Balances on the Office",
                        ShowInReportBrowser = true,
                        Categories = new[] { controlReports },
                        Controller = typeof(OutsourceCreditBalancesOnOfficeReportController)
                    });

                registry.RegisterReport<OutsourceMatterListingReport>(
                    new ReportInfo("report://Accounting/Ireland/ClientDebitBalancesReport")
                    {
                        DisplayName = "Debit Balances on the Client",
                        ShowInReportBrowser = true,
                        Categories = new[] { controlReports },
                        Controller = typeof(OutsourceClientDebitBalancesReport)
                    });

                // Reports from here on use literal category names such as Purchase, Sales, Office,
                // Performance and Clients & Matters, not the controlReports variable.
                registry.RegisterReport<OutsourceSupplierCreditorInvoicedReport>(
                    new ReportInfo("report://Accounting/Ireland/SupplierCreditorInvoicedReport")
                    {
                        DisplayName = "Supplier/Creditor Invoiced Report",
                        ShowInReportBrowser = true,
                        Categories = new[] { "Purchase" },
                        Controller = typeof(SupplierCreditorInvoicedReportController)
                    });

                registry.RegisterReport<OutsourceSupplierCreditorPaidReport>(
                    new ReportInfo("report://Accounting/Ireland/SupplierCreditorPaidReport")
                    {
                        DisplayName = "Supplier/Creditor Paid Report",
                        ShowInReportBrowser = true,
                        Categories = new[] { "Purchase" },
                        Controller = typeof(SupplierCreditorPaidReportController)
                    });
                
                registry.RegisterReport<VATReport>(
                    new ReportInfo("report://Accounting/Ireland/VATControlReport")
                    {
                        DisplayName = "VAT Control Report",
                        ShowInReportBrowser = true,
                        Categories = new[] { "Office" },
                        Controller = typeof(VATReportController)
                    });

                registry.RegisterReport<OutsourceAgedDebtorsReport>(
                    new ReportInfo("report://Accounting/Ireland/OutsourceAgedDebtorsReport")
                    {
                        DisplayName = "Outstanding Invoices Report",
                        ShowInReportBrowser = true,
                        Categories = new[] { "Sales" },
                        Controller = typeof(OutsourceAgedDebtorsReportController)
                    });

                registry.RegisterReport<OutcourceAgedCreditorsReport>(
                    new ReportInfo("report://Accounting/Ireland/OutsourceAgedCreditorsReport")
                    {
                        DisplayName = "Aged Creditors Report (Excel)",
                        ShowInReportBrowser = true,
                        Categories = new[] { "Purchase" },
                        Controller = typeof(OutsourceAgedCreditorsReportController)
                    });

                registry.RegisterReport<FeesReceivedReport>(
                    new ReportInfo("report://Accounting/Ireland/FeesReceivedReport")
                    {
                        DisplayName = "Fees received by Invoice Breakdown Report",
                        ShowInReportBrowser = true,
                        Categories = new[] { "Sales" },
                        Controller = typeof(FeesReceivedReportController)
                    });

                registry.RegisterReport<NewMattersOpenedReport>(
                    new ReportInfo("report://Accounting/Ireland/NewMattersOpened")
                    {
                        DisplayName = "New Matters Opened Report",
                        ShowInReportBrowser = true,
                        Categories = new[] { "Clients & Matters" },
                        Controller = typeof(NewMattersOpenedReportController)
                    });

                registry.RegisterReport<MattersClosedReport>(
                    new ReportInfo("report://Accounting/Ireland/MattersClosedReport")
                    {
                        DisplayName = "Matters Closed Report",
                        ShowInReportBrowser = true,
                        Categories = new[] { "Clients & Matters" },
                        Controller = typeof(MattersClosedReportController)
                    });

                registry.RegisterReport<FeeEarnerProfitabilityReport>(
                    new ReportInfo("report://Accounting/Ireland/FeesInvoicedTimeRecorded")
                    {
                        DisplayName = "Fees Invoiced Compared To Time Recorded Report",
                        ShowInReportBrowser = true,
                        Categories = new[] { "Performance" },
                        Controller = typeof(FeeEarnerProfitabilityReportController)
                    });


                registry.RegisterReport<TimeNoMovementReport>(
                        new ReportInfo("report://Accounting/Ireland/TimeNoMovementReport")
                        {
                            DisplayName = "Time No Movement Report",
                            ShowInReportBrowser = true,
                            Categories = new[] { controlReports },
                            Controller = typeof(TimeNoMovementReportController)
                        });

                registry.RegisterReport<DraftInvoicesReport>(
                       new ReportInfo("report://Accounting/Ireland/DraftInvoiceReport")
                       {
                           DisplayName = "Draft Invoices Report",
                           ShowInReportBrowser = true,
                           Categories = new[] { "Sales" },
                           Controller = typeof(DraftInvoicesReportController)
                       });

                registry.RegisterReport<FeesInvoicedWrittenOffReport>(
                       new ReportInfo("report://Accounting/Ireland/FeesInvoicedWrittenOffReport")
                       {
                           DisplayName = "Fees Invoiced Written Off Report",
                           ShowInReportBrowser = true,
                           Categories = new[] { "Performance" },
                           Controller = typeof(OutsourceFeesInvoicedWrittenOffReportController)
                       });
                registry.RegisterReport<OutsourceAgedDisbursementsReport>(
                    new ReportInfo("report://Accounting/Ireland/OutsourceAgedDisbursementsReport")
                    {
                        DisplayName = "Aged Disbursements Tabular Report",
                        ShowInReportBrowser = true,
                        Categories = new[] { "Purchase" },
                        Controller = typeof(OutsourceAgedDisbursementsReportController)
                    });

                registry.RegisterReport<AnticipatedDisbursementsReport>(
                    new ReportInfo("report://Accounting/Ireland/OutsourceAnticipatedDisbursementsReport")
                    {
                        DisplayName = "Anticipated Disbursements Report",
                        ShowInReportBrowser = true,
                        Categories = new[] { "Purchase" },
                        Controller = typeof(AnticipatedDisbursementsReportController)
                    });

                registry.RegisterReport<OutsourceCashReceiptsReport>(
                    new ReportInfo("report://Accounting/Ireland/OutsourceCashReceiptsReport")
                    {
                        DisplayName = "Cash Receipts Tabular Report",
                        ShowInReportBrowser = true,
                        Categories = new[] { "Office" },
                        Controller = typeof(OutourceCashReceiptsReportController)
                    });

                registry.RegisterReport<OutsourceCashPaymentsReport>(
                    new ReportInfo("report://Accounting/Ireland/OutsourceCashPaymentsReport")
                    {
                        DisplayName = "Cash Payments Tabular Report",
                        ShowInReportBrowser = true,
                        Categories = new[] { "Office" },
                        Controller = typeof(OutsourceCashPaymentsReportController)
                    });

                registry.RegisterReport<OutsourceInvoiceIssuedReport>(
                    new ReportInfo("report://Accounting/Ireland/OutsourceInvoiceIssuedReport")
                    {
                        DisplayName = "Fees Invoiced Report",
                        ShowInReportBrowser = true,
                        Categories = new[] { "Sales" },
                        Controller = typeof(OutsourceInvoiceIssuedReportController)
                    });


                registry.RegisterReport<OustandingInvoicesReport>(
                    new ReportInfo("report://Accounting/Ireland/OutstandingInvoicesReport")
                    {
                        DisplayName = "Outstanding Invoices Breakdown Report",
                        ShowInReportBrowser = true,
                        Categories = new[] { "Sales" },
                        Controller = typeof(OutstandingInvoicesReportController)
                    });

                // The browser lists this as Nominal Analysis Report, while its URI keeps the
                // AuditTrailReport path, which is what lookups by address must use.
                registry.RegisterReport<OutsourceAuditTrailReport>(
                    new ReportInfo("report://Accounting/Ireland/AuditTrailReport")
                    {
                        DisplayName = "Nominal Analysis Report",
                        ShowInReportBrowser = true,
                        Categories = new[] { "Office" },
                        Controller = typeof(OutsourceAuditTrailReportController)
                    });
            }
        }

        /// <summary>
        /// Runs on the UI thread whenever the settings view opens. It looks for an existing
        /// accounting settings item by title and builds one if none exists. The item is added to
        /// the event's list only when it has child items and no item with that title is listed yet.
        /// </summary>
        [EventSubscription("E:Infrastructure.Interface.SettingsViewOpened", ThreadOption.UserInterface)]
        public void OnOpenIrishSettingsView(object sender, SettingsViewOpenedEventArgs args)
        {
            // Matching uses the localized title string, so an item another subscriber has already
            // listed under that title is found and reused.
            SettingsViewItem settingsView = args.SettingsViewItems.FirstOrDefault(sv => sv.Name == LANBEREX.SmartClient.Accounting.Properties.Resources.AccountingSettingsView_Title);
            //See if Core mode has already started.
            if (settingsView == null)
            {
                settingsView = new SettingsViewItem
                {
                    Name = LANBEREX.SmartClient.Accounting.Properties.Resources.AccountingSettingsView_Title,
                    Description = "Select a subsection to view or change details",
                    Glyph = LANBEREX.SmartClient.Accounting.IconResources.Accounting_Options_32
                };
            }            

            // An item found in the list already satisfies the Any check below, so only a newly
            // built item can be added here, and only once it has children.
            if (settingsView.ChildItems.Count > 0)
            {
                if (!args.SettingsViewItems.Any(sv => sv.Name == LANBEREX.SmartClient.Accounting.Properties.Resources.AccountingSettingsView_Title))
                {
                    args.SettingsViewItems.Add(settingsView);
                }
            }
        }

        /// <summary>
        /// Adds the Irish interest rate band view to the list the event carries. Each publish
        /// appends one new view instance.
        /// </summary>
        [EventSubscription("Accounting.InterestRatesSettingsViewOpened", ThreadOption.UserInterface)]
        public void OnOpenInterestConfigSettingsIrishView(object sender, EventArgs<IList<IInterestRateSettings>> args)
        {
            args.Data.Add(new InterestRateBandConfigView());
        }

        /// <summary>
        /// Overrides the base matter details handler and runs on the UI thread each time matter
        /// details open.
        /// </summary>
        [EventSubscription("BusinessCore.MatterDetailsOpened", ThreadOption.UserInterface)]
        public override void OnOpenMatterDetails(object sender, ViewExtensionEventArgs args)
        {
            // The new work item receives the matter view's workspace and becomes a child of the
            // event's work item under a fixed name.
            var accountWorkItem = new IxmeVex.Accounting.Ireland.Client.WorkItems.AccountingMatterWorkItem(args.Workspace);
            args.WorkItem.WorkItems.Add(accountWorkItem, "IxmeVex.Accounting.Ireland.Client.WorkItems.AccountingMatterWorkItem");

            // The accounting client service from this module's work item is added before Run, so
            // the child can resolve it while running.
            accountWorkItem.Services.Add(WorkItem.Services.Get<LANBEREX.SmartClient.Accounting.Interface.Services.IAccountingClientService>());
            accountWorkItem.Run();
        }

        /// <summary>
        /// Handles the command raised by the trust interest ribbon button wired in ExtendMenu.
        /// </summary>
        [CommandHandler("TrustInterestTransfer")]
        public void OnRecordTrustInterestTransfer(object sender, EventArgs e)
        {
            // Each invocation adds a new controlled work item as a child of this work item and
            // calls its controller to start recording the transfer.
            var contrib = WorkItem.WorkItems.AddNew<ControlledWorkItem<TrustInterestWorkItemController>>().Controller;
            contrib.RecordTrustInterestTransfer();
        }

        /// <summary>
        /// Resolves the integration and business core services from this work item and passes them
        /// to a newly created ModuleController from the general accounting client namespace. Its
        /// result is returned directly.
        /// </summary>
        public List<int> GetAllowedEntities(List<int> jalravelEntityIds)
        {
            Jalravel.Interface.Services.IIntegrationService jalravelIntegration = WorkItem.Services.Get<Jalravel.Interface.Services.IIntegrationService>();
            IBusinessCoreService bc = WorkItem.Services.Get<IBusinessCoreService>();
            return new IxmeVex.Accounting.Client.ModuleController().GetAllowedEntities(jalravelEntityIds, jalravelIntegration, bc);
        }

        /// <summary>
        /// Same delegation as GetAllowedEntities, with the profile service passed as well for
        /// employee filtering.
        /// </summary>
        public List<int> GetAllowedEmployees(List<int> jalravelUserIds)
        {
            Jalravel.Interface.Services.IIntegrationService jalravelIntegration = WorkItem.Services.Get<Jalravel.Interface.Services.IIntegrationService>();
            IBusinessCoreService bc = WorkItem.Services.Get<IBusinessCoreService>();
            IProfileService profileService = WorkItem.Services.Get<IProfileService>();

            return new IxmeVex.Accounting.Client.ModuleController().GetAllowedEmployees(jalravelUserIds, jalravelIntegration, bc, profileService);
        }

        #region view extensions

        /// <summary>
        /// Creates both list extensions as items of this work item and stores them for the ItemList
        /// handlers. Each call replaces the previous instances held in the fields.
        /// </summary>
        private void RegisterViewExtensions()
        {
            _supplierListViewExtension =
                this.WorkItem.Items.AddNew<IxmeVex.Accounting.Ireland.Client.Views.SupplierListViewExtension>();

            _entityListViewExtension =
                this.WorkItem.Items.AddNew<IxmeVex.Accounting.Ireland.Client.Views.EntityListViewExtension>();
        }

        /// <summary>
        /// Answers column requests for two list views, chosen by name. Any other list name is left
        /// untouched, so views not named here get no extra columns from this module.
        /// </summary>
        [EventSubscription("ItemListExtensionColumnsRequested")]
        public void OnIEItemListExtensionColumnsRequested(object sender, LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities.ItemListExtensionColumnsEventArgs e)
        {
            switch (e.ListViewName)
            {
                case "SupplierList":
                    // Columns are appended to e.Columns after whatever other subscribers have
                    // already added.
                    foreach (var extensionColumn in this._supplierListViewExtension.GetExtensionColumns())
                    {
                        e.Columns.Add(extensionColumn);
                    }
                    break;
                case "EntityList":
                    foreach (var extensionColumn in this._entityListViewExtension.GetExtensionColumns())
                    {
                        e.Columns.Add(extensionColumn);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fills in values for the columns added above. The extension returns a mapping from entity
        /// to a mapping from column to value, and each pair is written back through e.SetValue.
        /// </summary>
        [EventSubscription("ItemListExtensionValuesRequested")]
        public void OnIEItemListExtensionValuesRequested(object sender, LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities.ItemListExtensionValuesEventArgs e)
        {
            switch (e.ListViewName)
            {
                case "SupplierList":
                    // Cast requires every entity in the list to be a FormattedSupplier. An element
                    // of another type throws InvalidCastException when ToList enumerates it.
                    var supplierValues = 
                        this._supplierListViewExtension.GetExtensionValues(e.Entities.Cast<LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedSupplier>().ToList(), e.Columns);

                    // Example: two suppliers with three extension columns each lead to six
                    // SetValue calls, one per supplier and column.
                    foreach (var supplierValue in supplierValues)
                    {
                        foreach (var columnValue in supplierValue.Value)
                        {
                            e.SetValue(supplierValue.Key, columnValue.Key, columnValue.Value);
                        }
                    }

                    break;
                case "EntityList":
                    // Same pattern as the supplier case, with the entities cast to FormattedEntity
                    // instead.
                    var entityValues =
                    _entityListViewExtension.GetExtensionValues(e.Entities.Cast<LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEntity>().ToList(), e.Columns);

                    foreach (var entityValue in entityValues)
                    {
                        foreach (var columnValue in entityValue.Value)
                        {
                            e.SetValue(entityValue.Key, columnValue.Key, columnValue.Value);
                        }
                    }

                    break;
                default:
                    break;
            }
        }
        #endregion
    }

}
