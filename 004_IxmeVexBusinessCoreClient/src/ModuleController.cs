/*
 * Plugs this module into the smart client shell. It registers five dashboard widgets, adds a
 * ModuleActions item to the services, and builds the ribbon in ExtendMenu. ExtendMenu merges this
 * module's ribbon contributions and the base BusinessCore ones into the shell, builds link buttons
 * from a service-supplied URL list, and wires named commands to ribbon buttons. It then shows or
 * hides management groups according to permission checks made once, at menu build time.
 */
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.BusinessCore.Interface.Security;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.Infrastructure.Security;
using LANBEREX.Infrastructure.Security.Permissions;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.Interface;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts;
using CMS.Business.Exceptions;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Ui.Util;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using IxmeVex.Accounting.Client.Views;
using IxmeVex.Accounting.Ireland.Client.Views;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;
using System;
using System.IO;
using System.Linq;

namespace IxmeVex.BusinessCore.Client
{
    public class ModuleController : LANBEREX.SmartClient.BusinessCore.ModuleController
    {
        /// <summary>
        /// Set in ExtendMenu from ManageSecurityPermission. In this code it is read only there, to
        /// gate the employee, data management and bulk permission groups.
        /// </summary>
        private bool allowAdministration;

        protected override void AddViews()
        {
            // Adds the DashBoard Tile.
            RegisterDashboard();
        }

        /// <summary>
        /// Registers the associated dashboard tile.
        /// </summary>
        private void RegisterDashboard()
        {
            // Each RegisterWidget call takes a display title. UsingDataProvider receives a factory
            // lambda, so each call to the factory builds a new provider rather than sharing one
            // instance.
            var dashboardRegistry = WorkItem.Services.Get<IDashboardRegistry>();

            dashboardRegistry.RegisterWidget<Dashboard.GeneralReportsWidget>("General Reports").UsingDataProvider(() => new Dashboard.GeneralReportsWidgetDataProvider());
            dashboardRegistry.RegisterWidget<Dashboard.HyperlinksWidget>("Hyperlink Reports").UsingDataProvider(() => new Dashboard.HyperlinksWidgetDataProvider());
            dashboardRegistry.RegisterWidget<Dashboard.TaskWidget>("My Tasks").UsingDataProvider(() => new Dashboard.TaskWidgetDataProvider());
            dashboardRegistry.RegisterWidget<Dashboard.CallLogsWidget>("My Call Logs").UsingDataProvider(() => new Dashboard.CallLogWidgetDataProvider());
            dashboardRegistry.RegisterWidget<Dashboard.AppointmentsWidget>("My Appointments").UsingDataProvider(() => new Dashboard.AppointmentWidgetDataProvider());
        }

        protected override void AddServices()
        {
            // The base services are added first, and then the ModuleActions item is created in
            // this WorkItem.
            base.AddServices();
            WorkItem.Items.AddNew<ModuleActions>();
        }

        /// <summary>
        /// Runs the role check again on every read. Check signals denial by throwing
        /// NotAuthorizedException, which becomes false; any other exception propagates to the
        /// caller.
        /// </summary>
        private bool CanCreateJalravelClient
        {
            get
            {
                try
                {
                    // Needs a logged-on user, because its ID is passed to the check.
                    RoleController.Instance.Check("Clients", new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
                    return true;
                }
                catch (NotAuthorizedException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Only delegates to the base Run.
        /// </summary>
        public override void Run()
        {
            base.Run();
        }

        protected override void ExtendMenu()
        {
            // Two separate smart parts: this module's ribbon contributions and the shared
            // BusinessCore ones, whose groups are reused and recaptioned below.
            var ribbonContributions = WorkItem.SmartParts.AddNew<RibbonContributions>();
            var businessCoreRibbonContributions = WorkItem.SmartParts.AddNew<LANBEREX.SmartClient.BusinessCore.RibbonContributions>();

            // Registers the home ribbon page as the "LawyerHomeGroups" extension site, which the
            // reports group is added to further down.
            LANBEREX.SmartClient.Infrastructure.Library.ModuleController.RegisterAndExtendMenu(WorkItem.RootWorkItem, "LawyerHomeGroups", ribbonContributions.homeRibbonPage);

            // Set up Links
            UrlButtonsConfig urlButtonsConfig = WorkItem.Services.Get<IBusinessCoreService>().GetUrlButtonsConfig();
            // A null config or an empty link list leaves the links group at its designer
            // visibility.
            if (urlButtonsConfig != null && urlButtonsConfig.Links.Count > 0)
            {
                ribbonContributions.linksRibbonPageGroup.Visible = true;
                for (int i = 0; i < urlButtonsConfig.Links.Count; i++)
                {
                    BarButtonItem buttonItem;
                    // With three links, link 0 reuses the existing linkBarButtonItem. At i == 1
                    // that button turns into a drop-down whose popup menu is cleared, and links 1
                    // and 2 become new items in the popup. With a single link, the button stays a
                    // plain button.
                    if (i == 0)
                    {
                        buttonItem = ribbonContributions.linkBarButtonItem;
                    }
                    else
                    {
                        if (i == 1)
                        {
                            ribbonContributions.linkBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
                            ribbonContributions.linkBarButtonItem.DropDownControl = ribbonContributions.linkPopupMenu;
                            ribbonContributions.linkPopupMenu.ItemLinks.Clear();
                        }
                        buttonItem = new BarButtonItem();
                        ribbonContributions.linkPopupMenu.ItemLinks.Add(buttonItem);
                    }

                    // Icon bytes are decoded as an image. Any decoding failure is swallowed, so a
                    // bad icon leaves the button without a glyph but keeps its caption and click
                    // handler.
                    if (urlButtonsConfig.Links[i].Icon != null && urlButtonsConfig.Links[i].Icon.Length > 0)
                    {
                        try
                        {
                            buttonItem.Glyph = System.Drawing.Image.FromStream(new MemoryStream(urlButtonsConfig.Links[i].Icon));
                        }
                        catch
                        {
                        }
                    }

                    buttonItem.Caption = urlButtonsConfig.Links[i].Name;
                    // Copying the URL into a variable declared inside the loop body gives each
                    // click handler its own link's URL.
                    var localUrl = urlButtonsConfig.Links[i].Url;

                    buttonItem.ItemClick += (s, e) =>
                    {
                        // Process.Start hands the URL to the shell, which opens it with the
                        // default handler.
                        System.Diagnostics.Process.Start(localUrl);
                    };

                }
            }

            // MergeOrder sets where the reports group falls among the other groups when it is
            // merged into the home page.
            businessCoreRibbonContributions.reportsRibbonPageGroup.MergeOrder = 900;
            businessCoreRibbonContributions.reportListBarButtonItem.Caption = "Accounting Reports";
            WorkItem.UIExtensionSites["LawyerHomeGroups"].Add(businessCoreRibbonContributions.reportsRibbonPageGroup);

            // This command is taken from the root WorkItem's command collection, while the other
            // commands use this module's WorkItem.
            WorkItem.RootWorkItem.Commands["CreateJalravelClient"].AddInvoker(ribbonContributions.createClientBarButtonItem, "ItemClick");
            // Visibility is decided once, when the menu is built, so a later change of role does
            // not update the button.
            ribbonContributions.createClientBarButtonItem.Visibility = CanCreateJalravelClient ? BarItemVisibility.Always : BarItemVisibility.Never;
            WorkItem.Commands["command://IxmeVex.OnManageMatters"].AddInvoker(ribbonContributions.manageMattersBarButton, "ItemClick");
            WorkItem.Commands["O:BusinessCore.ClientList"].AddInvoker(ribbonContributions.manageClientsBarButton, "ItemClick");
            WorkItem.Commands["O:BusinessCore.ReportBrowser"].AddInvoker(businessCoreRibbonContributions.reportListBarButtonItem, "ItemClick");

            // These three permissions are each checked once, and their results drive the
            // visibility decisions below.
            this.allowAdministration = new ManageSecurityPermission().IsGranted();
            var allowSafeCustody = new SafeCustodyPermission().IsGranted();
            var allowJournals = new LANBEREX.Accounting.Interface.Security.NamedAccountingPermission("P:Accounting.ManageJournals").IsGranted();

            businessCoreRibbonContributions.employeeRibbonPageGroup.Visible = allowAdministration;

            // The management page is registered if any one of the three permissions is granted.
            // Inside it, the employee group shows only for administrators and the safe custody
            // group only with that permission, so the journals permission alone yields the page
            // without either group.
            if (allowAdministration || allowSafeCustody || allowJournals)
            {
                LANBEREX.SmartClient.Infrastructure.Library.ModuleController.RegisterAndExtendMenu(WorkItem.RootWorkItem, "ManagementRibbonGroups", businessCoreRibbonContributions.managementRibbonPage);
            }

            WorkItem.Commands["O:BusinessCore.EmployeeList"].AddInvoker(businessCoreRibbonContributions.manageEmployeesBarButtonItem, "ItemClick");
            WorkItem.Commands["O:BusinessCore.CreateNewEmployee"].AddInvoker(businessCoreRibbonContributions.createEmployeeBarButtonItem, "ItemClick");
            WorkItem.Commands["O:BusinessCore.ManageSafeCustodies"].AddInvoker(businessCoreRibbonContributions.manageSafeCustodiesButton, "ItemClick");
            businessCoreRibbonContributions.safeCustodiesPageGroup.Visible = allowSafeCustody;

            // The data management and bulk permission groups are added only for administrators,
            // with merge orders 2 and 3.
            if (allowAdministration)
            {
                DataManagementRibbonControl control1 = WorkItem.SmartParts.AddNew<DataManagementRibbonControl>();
                control1.dataManagementRibbonPageGroup.MergeOrder = 2;
                LANBEREX.SmartClient.Infrastructure.Library.ModuleController.RegisterAndExtendMenu(WorkItem.RootWorkItem, "ManagementRibbonGroups", control1.dataManagementRibbonPage);

                BulkPermissionsRibbonControl control2 = WorkItem.SmartParts.AddNew<BulkPermissionsRibbonControl>();
                control2.bulkPermissionsRibbonPageGroup.MergeOrder = 3;
                LANBEREX.SmartClient.Infrastructure.Library.ModuleController.RegisterAndExtendMenu(WorkItem.RootWorkItem, "ManagementRibbonGroups", control2.bulkPermissionsRibbonPage);
            }

            // Searches the ribbon that owns the home page for a page captioned "Home" and selects
            // it. If none is found, the current selection is left unchanged.
            RibbonPage defaultHomeRibbonPage = ribbonContributions.homeRibbonPage.Ribbon.Pages
                                                .Cast<RibbonPage>()
                                                .FirstOrDefault(rp => rp.Text == "Home");

            if (defaultHomeRibbonPage != null)
                defaultHomeRibbonPage.Ribbon.SelectedPage = defaultHomeRibbonPage;
        }

        /// <summary>
        /// The subscription is delivered on a background thread, and the handler body is empty.
        /// </summary>
        [EventSubscription("BusinessCore.MatterDetailsOpened", ThreadOption = ThreadOption.Background)]
        public void OnOpenMatterDetails(Object sender, ViewExtensionEventArgs args)
        {

        }

        [CommandHandler("command://IxmeVex.OnManageMatters")]
        public void OnManageMatters(object sender, EventArgs e)
        {
            // Runs the ManageMatters action with creation disabled in its target.
            ActionCatalogService.Execute("O:BusinessCore.ManageMatters", WorkItem, this, new ManageMattersActionTarget() { AllowCreate = false });
        }
    }
}
