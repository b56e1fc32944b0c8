/*
 * Sets up a document-management module inside the smart client shell and adds its views to screens
 * opened by other modules. Run first registers command handlers, permissions, remote services, a
 * document distributor and module actions. It then builds application menu groups: Find (behind a
 * setting), Tools, Reports (only when report plugins exist) and Help. A single counter in
 * ExtendMenu gives every bar item its Id and, through GetBarButton, its Name. Event subscriptions
 * add tabs to matter, client, employee and supplier edit views and a Filing page to the settings
 * view, and re-run service registration when a service endpoint changes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI.Workspaces;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using CMS.Business.Domain;
using CMS.Business.Feature.Shared;
using CMS.Business.Plugin;
using CMS.Config;
using CMS.EvlaLin.UI.ConfigView;
using CMS.EvlaLin.UI.Properties;
using CMS.EvlaLin.UI.Services;
using CMS.EvlaLin.UI.Views;
using CMS.Ui.Forms.Document;
using CMS.Ui.MenuCommands;
using CMS.Ui.Plugin;
using CMS.Ui.Util;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using IxmeVex.BusinessCore.Client;
using IxmeVex.CloudServices.OnRamp.LocalServices.Client.Views;
using IxmeVex.Jalravel.Client.Services;
using IxmeVex.Jalravel.Client.Views.Security;
using IxmeVex.Jalravel.Interface.Security;
using IxmeVex.Jalravel.Interface.Services;


namespace CMS.EvlaLin.UI
{
    public class ModuleController : LANBEREX.SmartClient.Infrastructure.Library.ModuleController
    {

        /// <summary>
        /// AddServices runs before ExtendMenu, so the command handlers, permissions and services
        /// are already on the work items when the menu binds its buttons to commands by name.
        /// </summary>
        public override void Run()
        {
            this.AddServices();
            this.ExtendMenu();
        }

        /// <summary>
        /// Command handlers go on the root work item, while ModuleActions is added to this module's
        /// own work item. The distributor is registered through the IDistributionService taken from
        /// the root services.
        /// </summary>
        private void AddServices()
        {
            //This registers the commands 
            this.WorkItem.RootWorkItem.Items.AddNew<JalravelUI.CommandHandlers>();
            // Permissions are registered before services. Both come before ModuleActions is
            // created.
            this.RegisterPermissions();
            this.RegisterServices();

            //this adds the FileToDistributor to handle distributing documents.
            this.WorkItem.RootWorkItem.Services.Get<IDistributionService>().RegisterDistributor<FileToDistributor>();


            //this creates all the top level menu item actions.
            this.WorkItem.Items.AddNew<ModuleActions>();
        }

        /// <summary>
        /// Builds the menu groups in a fixed order, so their ids increase from left to right.
        /// Because some groups and buttons are optional, the ids of every later item depend on
        /// which ones were added earlier.
        /// </summary>
        private void ExtendMenu()
        {

            // Each item takes the current value and then increments it. With the Find menu
            // enabled, Find gets 2, its twelve buttons get 3 to 14, and Tools gets 15. With it
            // disabled, Tools gets 2.
            int i = 2; //menu items need to have a unique id
            // The setting defaults to false, so the Find menu appears only when the configuration
            // turns it on.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.find.legacy.menus.enabled", false))
            {
                var findBarMenu = new DevExpress.XtraBars.BarSubItem
                {
                    Caption = "Find",
                    Glyph = IxmeVex.BusinessCore.Client.IconResources.Find_32,
                    Description = "Find " + CMS.Business.Domain.DomainManager.Instance.Domain + " Documents and " + CMS.Business.Domain.DomainManager.Instance.CasePlural + ".",
                    Id = i++
                };

                // The submenu is placed on the "ApplicationMenu" extension site before its buttons
                // are added, and that site name must already be registered on the work item.
                WorkItem.UIExtensionSites["ApplicationMenu"].Add(findBarMenu);

                // Captions and descriptions come from DomainManager's CasePlural text, so the
                // wording follows the configured domain. Each button is bound to the command whose
                // name is passed as the third argument.
                findBarMenu.AddItem(GetBarButton(i++, CMS.Business.Domain.DomainManager.Instance.CasePlural + " by Name", "OnPreformOEFindCasesByName", "Find " + CMS.Business.Domain.DomainManager.Instance.CasePlural + " by their Name."));
                findBarMenu.AddItem(GetBarButton(i++, CMS.Business.Domain.DomainManager.Instance.CasePlural + " by Date", "OnPreformOEFindCasesByDate", "Find " + CMS.Business.Domain.DomainManager.Instance.CasePlural + " by their Date."));
                findBarMenu.AddItem(GetBarButton(i++, CMS.Business.Domain.DomainManager.Instance.CasePlural + " by Reference", "OnPreformOEFindCasesByReference", "Find " + CMS.Business.Domain.DomainManager.Instance.CasePlural + " by their Reference."));
                findBarMenu.AddItem(GetBarButton(i++, CMS.Business.Domain.DomainManager.Instance.CasePlural + " by Inactivity", "OnPreformOEFindCasesByInactivity", "Find " + CMS.Business.Domain.DomainManager.Instance.CasePlural + " by their Name."));

                // The document searches use fixed captions and each binds to its own named
                // command, as the case searches above do.
                findBarMenu.AddItem(GetBarButton(i++, "Documents by Name", "OnPreformOEFindDocumentsByName", "Find Documents by their Name."));
                findBarMenu.AddItem(GetBarButton(i++, "Documents by Owner", "OnPreformOEFindDocumentsByOwner", "Find Documents by the checked out user."));
                findBarMenu.AddItem(GetBarButton(i++, "Documents by Status", "OnPreformOEFindDocumentsByStatus", "Find Documents by their Name."));
                findBarMenu.AddItem(GetBarButton(i++, "Documents by Contents", "OnPreformOEFindDocumentsByContents", "Find Documents by their internal contents."));
                findBarMenu.AddItem(GetBarButton(i++, "Documents by Create Date", "OnPreformOEFindDocumentsByCreateDate", "Find Documents by the date it was created."));
                findBarMenu.AddItem(GetBarButton(i++, "Documents by Modify Date", "OnPreformOEFindDocumentsModifyDate", "Find Documents by the date it was modified."));
                findBarMenu.AddItem(GetBarButton(i++, "Documents by User by Date", "OnPreformOEFindDocumentsByOwnerByDay", "Find Documents by the date a user created it."));
                findBarMenu.AddItem(GetBarButton(i++, "Documents by Tag", "OnPreformOEFindDocumentsByFindByTag", "Find Documents by their Name."));
            }


            /////////////////////////
            // Tools Menu option //
            ///////////////////////
            var BarMenu = new DevExpress.XtraBars.BarSubItem
            {
                Caption = "Tools",
                Description = "Tools menu options.",
                Glyph = LANBEREX.Infrastructure.Resources.IconResources.Information_32,
                Id = i++
            };
            
            WorkItem.UIExtensionSites["ApplicationMenu"].Add(BarMenu);
            // The options caption is the domain name followed by " Options". It binds to the
            // command that opens the settings view.
            BarMenu.AddItem(GetBarButton(i++, CMS.Business.Domain.DomainManager.Instance.Domain + " Options", "OnOpenTalneViaSettingsView", "View and modify documents and workflow settings."));
            // The role check uses the logged-on user from Authentication, not the thread principal
            // that OnOpenSettingsView checks. For a non-administrator no id is used here, so every
            // later id is one lower.
            if (Ui.Util.Authentication.Instance.LoggedOnUser.HasRole("Administrator"))
            {
                BarMenu.AddItem(GetBarButton(i++, "Administration", "OnOpenAdminOptions", "Run administration utilities."));
            }
            BarMenu.AddItem(GetBarButton(i++, "Show Summary Page...", "OnOpenSummaryPage", "Open the " + CMS.Business.Domain.DomainManager.Instance.Domain + " Summary Page."));
            BarMenu.AddItem(GetBarButton(i++, "Submit a Problem Report", "OnPreformSubmitAProblemReport", "Report an issue to the helpdesk."));

            // ReportPluginManager returns an untyped ArrayList, and the foreach below casts each
            // element to IReportPlugin. An element of another type throws InvalidCastException
            // while the menu is being built.
            ArrayList reports = new ReportPluginManager().GetPlugins();
            // With no plugins, no Reports group is created and no ids are used for it.
            if (reports.Count > 0)
            {
                var reportBarMenu = new DevExpress.XtraBars.BarSubItem
                {
                    Caption = "Reports",
                    Description = "Reports menu options.",
                    Glyph = LANBEREX.Infrastructure.Resources.IconResources.Reports_32,
                    Id = i++
                };
                WorkItem.UIExtensionSites["ApplicationMenu"].Add(reportBarMenu);
                foreach (IReportPlugin reportPlugin in reports)
                {
                    // Each plugin supplies its own menu command, and that command's text becomes
                    // the button caption.
                    CMSMenuCommand command = reportPlugin.Menu;
                    // Report buttons share the one command name "OnRunReportPlugin" and have an
                    // empty description. Each plugin's own command travels in the button's Tag.
                    reportBarMenu.AddItem(GetReportBarButton(i++, command, "OnRunReportPlugin",""));
                }
            }
            ///Help menu
            var helpMenu = new DevExpress.XtraBars.BarSubItem
            {
                Caption = CMS.Business.Domain.DomainManager.Instance.Domain + " Help",
                Description = CMS.Business.Domain.DomainManager.Instance.Domain + " Help options.",
                Glyph = LANBEREX.Infrastructure.Resources.IconResources.Document_Info_32,
                Id = i++
            };
            WorkItem.UIExtensionSites["ApplicationMenu"].Add(helpMenu);
            helpMenu.AddItem(GetBarButton(i++, "User Manual", "OnPreformUserManual", "View the " + CMS.Business.Domain.DomainManager.Instance.Domain + " user manual."));
            helpMenu.AddItem(GetBarButton(i++, "About", "OnPreformAbout", "Get information about the current installation."));
        }



        /// <summary>
        /// Registers the root "P:Jalravel" permission, then one child per feature in FeatureCache,
        /// shown under "Documents/" plus the feature name. Only the children get
        /// JalravelPermissionConfigView as their configuration view. If the cache has no features,
        /// only the root is registered.
        /// </summary>
        private void RegisterPermissions()
        {
            IPermissionsRegistryService perm = WorkItem.Services.Get<IPermissionsRegistryService>();
            perm.RegisterPermission(new UIPermissionInfo("P:Jalravel", "~All Documents Permission", typeof(JalravelPermission)));
            // Each feature's permission id is nested under the root, for example "P:Jalravel/" +
            // "7" gives "P:Jalravel/7".
            string rootId = "P:Jalravel/";
            foreach (IFeature feat in FeatureCache.Instance.Features)
            {
                perm.RegisterPermission(new UIPermissionInfo(rootId + feat.Id.ToString(), "Documents/" + feat.Name, typeof(JalravelPermission)) { ConfigView = typeof(JalravelPermissionConfigView) });
            }
        }

        /// <summary>
        /// Name is "barButtonItem" plus the id, so names stay distinct only while ids do.
        /// AddInvoker ties the button's ItemClick event to the named command, which raises that
        /// command on each click.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem GetBarButton(int id, string caption, string commandName, string description)
        {
            var barButtonItem = new DevExpress.XtraBars.BarButtonItem
            {
                Caption = caption,
                Id = id,
                Name = "barButtonItem" + id,
                Description = description
            };
            
            WorkItem.Commands[commandName].AddInvoker(barButtonItem, "ItemClick");
            return barButtonItem;
        }


        /// <summary>
        /// Unlike GetBarButton, this stores the plugin's CMSMenuCommand in Tag and subscribes
        /// reportItemClick directly. It also adds the shared "OnRunReportPlugin" invoker, so one
        /// click reaches both the plugin's own command and the shared command.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem GetReportBarButton(int id, CMSMenuCommand command, string commandName, string description)
        {
            var barButtonItem = new DevExpress.XtraBars.BarButtonItem
            {
                Caption = command.Text,
                Id = id,
                Name = "barButtonItem" + id,
                Description = description,
                Tag = command
            };

            // The direct handler is what runs the specific plugin. The shared command receives no
            // plugin from this method.
            barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(reportItemClick);
            WorkItem.Commands[commandName].AddInvoker(barButtonItem, "ItemClick");
            return barButtonItem;
        }

        /// <summary>
        /// Reads the command back from the clicked item's Tag and calls PerformClick on it. Any
        /// exception, whether from the cast or from the plugin, is caught and discarded, so nothing
        /// leaves the click handler.
        /// </summary>
        private void reportItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                CMSMenuCommand command = (CMSMenuCommand)e.Item.Tag;
                command.PerformClick();
            }
            catch (Exception)
            {

            }
        }
    

        /// <summary>
        /// Runs again when the infrastructure reports an updated service endpoint. Because
        /// RegisterServices skips interfaces already present, only missing services are added and
        /// existing registrations stay as they are.
        /// </summary>
        [EventSubscription("event://LANBEREX.SmartClient.Infrastructure/ServiceEndPointUpdated")]
        public void OnServiceEndPointChanged(object sender, ServiceEndPointEventArgs e)
        {
            RegisterServices();
        }


        /// <summary>
        /// Each interface is registered on the root work item only if it is not already there. This
        /// lets AddServices and the endpoint event both call this method without adding a second
        /// instance. The relative URI names the service entry to resolve.
        /// </summary>
        private void RegisterServices()
        {
            if (!WorkItem.RootWorkItem.Services.Contains(typeof(IIntegrationService)))
            {
                //Pass in the name of the webservice that was deployed. This is the 'name=' part of the services.config entry.
                SpringServiceUtils.RegisterService<IIntegrationService>(new Uri("jalravel-integration", UriKind.Relative), WorkItem.RootWorkItem);
            }
            if (!WorkItem.RootWorkItem.Services.Contains(typeof(IDashboardService)))
            {
                //Pass in the name of the webservice that was deployed. This is the 'name=' part of the services.config entry.
                SpringServiceUtils.RegisterService<IDashboardService>(new Uri("dashboard", UriKind.Relative), WorkItem.RootWorkItem);
            }
            if (!WorkItem.RootWorkItem.Services.Contains(typeof(IRulesEngine)))
            {
                //Pass in the name of the webservice that was deployed. This is the 'name=' part of the services.config entry.
                SpringServiceUtils.RegisterService<IRulesEngine>(new Uri("Alert.Service", UriKind.Relative), WorkItem.RootWorkItem);
            }
        }



        /// <summary>
        /// Adds tabs to an opened matter in this order: Dashboard when its setting is on,
        /// Documents, the data-driven properties tab, Tasks, and Activity Explorer when its setting
        /// is on. Each control is added to the event's work item before the event's workspace shows
        /// it.
        /// </summary>
        [EventSubscription("BusinessCore.MatterDetailsOpened", ThreadOption = ThreadOption.UserInterface)]
        public void OnOpenMatterDetails(object sender, ViewExtensionEventArgs args)
        {
            // The same flag decides two things: whether the Dashboard tab exists, and whether it
            // or the Documents tab is activated.
            bool useDashboard = CMSConfigurationSettings.GetConfigBoolean("ixmevex.integration.dashboard.enabled", false);
            if (useDashboard)
            {
                DemandAddPlaceholderControl dashboardView;
                // The placeholder receives only the view type. The dashboard view itself is not
                // constructed here.
                args.WorkItem.SmartParts.Add(dashboardView = new DemandAddPlaceholderControl(typeof(IxmeVex.CloudServices.OnRamp.LocalServices.Client.Views.MatterDashboardView)));
                args.Workspace.Show(dashboardView, new XtraTabSmartPartInfo
                    {
                        Title = "Dashboard",
                        ActivateTab = true,
                        Image = LANBEREX.Infrastructure.Resources.IconResources.Matters_16,
                    });


            }


            CMS.EvlaLin.UI.Views.MatterDocumentControl documentView;
            // The document control is built directly and added as a smart part. Its Explorer, not
            // the control itself, is what the workspace shows.
            args.WorkItem.SmartParts.Add(documentView = new CMS.EvlaLin.UI.Views.MatterDocumentControl());
            // ActivateTab is !useDashboard, so exactly one of Dashboard and Documents opens as the
            // active tab. With the dashboard enabled, Documents is shown but not selected.
            args.Workspace.Show(documentView.Explorer, new XtraTabSmartPartInfo { Title = "Documents" + string.Empty, ActivateTab = !useDashboard, Image = Properties.Resources.Documents_16 });



            DemandAddPlaceholderControl dataDrivenControl;
            args.WorkItem.SmartParts.Add(dataDrivenControl = new DemandAddPlaceholderControl(typeof(MatterDataDrivenControl)));
            args.Workspace.Show(dataDrivenControl, new XtraTabSmartPartInfo { Title = CMS.EvlaLin.UI.Views.MatterDataDrivenControl.TITLE, ActivateTab = false, Image = Properties.Resources.MatterProperties_16 });

            DemandAddPlaceholderControl tasks;
            args.WorkItem.SmartParts.Add(tasks = new DemandAddPlaceholderControl(typeof(TasksControl)));
            args.Workspace.Show(tasks, new XtraTabSmartPartInfo { Title = "Tasks", ActivateTab = false, Image = Properties.Resources.Diary_16 });

            // The matter and client handlers read the same "cms.matter.activity.tab" key, so one
            // setting controls the activity tab on both views.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.matter.activity.tab", false))
            {
                DemandAddPlaceholderControl activity;
                args.WorkItem.SmartParts.Add(activity = new DemandAddPlaceholderControl(typeof(ActivityControl)));
                args.Workspace.Show(activity, new XtraTabSmartPartInfo { Title = "Activity Explorer", ActivateTab = false, Image = Properties.Resources.History_16 });
            }
        }

        /// <summary>
        /// Builds the same tab set as the matter handler, except there is no dashboard and
        /// Documents is always the active tab.
        /// </summary>
        [EventSubscription("BusinessCore.ClientEditViewOpened", ThreadOption = ThreadOption.UserInterface)]
        public void OnOpenClientDetails(object sender, ViewExtensionEventArgs args)
        {
            var documentView = new ClientDocumentControl();
            args.WorkItem.SmartParts.Add(documentView);
            args.Workspace.Show(documentView.Explorer, new XtraTabSmartPartInfo { Title = "Documents", ActivateTab = true, Image = Properties.Resources.Documents_16 });

            DemandAddPlaceholderControl dataDrivenControl;
            args.WorkItem.SmartParts.Add(dataDrivenControl = new DemandAddPlaceholderControl(typeof(ClientDataDrivenControl)));
            args.Workspace.Show(dataDrivenControl, new XtraTabSmartPartInfo { Title = CMS.EvlaLin.UI.Views.ClientDataDrivenControl.TITLE, ActivateTab = false, Image = Properties.Resources.MatterProperties_16 });

            DemandAddPlaceholderControl tasks;
            args.WorkItem.SmartParts.Add(tasks = new DemandAddPlaceholderControl(typeof(TasksControl)));
            args.Workspace.Show(tasks, new XtraTabSmartPartInfo { Title = "Tasks", ActivateTab = false, Image = Properties.Resources.Diary_16 });

            if (CMSConfigurationSettings.GetConfigBoolean("cms.matter.activity.tab", false))
            {
                DemandAddPlaceholderControl activity;
                args.WorkItem.SmartParts.Add(activity = new DemandAddPlaceholderControl(typeof(ActivityControl)));
                args.Workspace.Show(activity, new XtraTabSmartPartInfo { Title = "Activity Explorer", ActivateTab = false, Image = Properties.Resources.History_16 });
            }
        }

        /// <summary>
        /// Employees get only a properties tab. It is activated and has TabIndex 0, so it is placed
        /// first among the view's tabs.
        /// </summary>
        [EventSubscription("BusinessCore.EmployeeEditViewOpened", ThreadOption = ThreadOption.UserInterface)]
        public void OnOpenEmployeeDetails(object sender, ViewExtensionEventArgs args)
        {
            DemandAddPlaceholderControl dataDrivenControl;
            args.WorkItem.SmartParts.Add(dataDrivenControl = new DemandAddPlaceholderControl(typeof(EmployeeDataDrivenControl)));
            args.Workspace.Show(dataDrivenControl, new XtraTabSmartPartInfo { Title = "Properties" + string.Empty, ActivateTab = true, Image = Properties.Resources.MatterProperties_16, TabIndex = 0 });
        }





        /// <summary>
        /// Finds the Accounting options item by its resource title, or creates a new one if none is
        /// in the list. It adds a Filing child for accountants and administrators. The parent is
        /// put into the list only when it has children and is not already present.
        /// </summary>
        [EventSubscription("E:Infrastructure.Interface.SettingsViewOpened", ThreadOption = ThreadOption.UserInterface)]
        public void OnOpenSettingsView(object sender, SettingsViewOpenedEventArgs args)
        {
            // Matching is by display name, so any item carrying that resource title is reused and
            // receives the Filing child.
            var settingsViewItem = args.SettingsViewItems.Where(sv => sv.Name == LANBEREX.SmartClient.Accounting.Properties.Resources.AccountingSettingsView_Title).FirstOrDefault();

            //this adds the Accounting.Options named view if it hasn't already been added.
            if (settingsViewItem == null)
            {
                settingsViewItem = new SettingsViewItem
                {
                    Name = LANBEREX.SmartClient.Accounting.Properties.Resources.AccountingSettingsView_Title,
                    Description = "Select a subsection to view or change details",
                    Glyph = LANBEREX.SmartClient.Accounting.IconResources.Accounting_Options_32
                };
            }

            // Checks roles on the current thread principal. A user with neither role gets no
            // Filing page, and a newly created parent then has no children and is never added.
            if (System.Threading.Thread.CurrentPrincipal.IsInRole("Accountant") ||
                System.Threading.Thread.CurrentPrincipal.IsInRole("Administrator"))
            {
                // The FilingConfigView is created through the event's work item smart parts when
                // the child item is built.
                var filingViewItem = new SettingsViewItem { Name = "Filing", SmartPart = args.WorkItem.SmartParts.AddNew<FilingConfigView>() };
                settingsViewItem.ChildItems.Add(filingViewItem);
            }

            if (settingsViewItem.ChildItems.Count > 0)
            {
                // The list is searched again before adding, so an item that was found earlier and
                // only gained a child is not added a second time.
                if (args.SettingsViewItems.Where(sv => sv.Name == LANBEREX.SmartClient.Accounting.Properties.Resources.AccountingSettingsView_Title).FirstOrDefault() == null)
                { args.SettingsViewItems.Add(settingsViewItem); }
            }
        }


        /// <summary>
        /// Suppliers get only a Documents tab. Unlike on clients, it is not activated, so it does
        /// not take focus from the view's existing tab.
        /// </summary>
        [EventSubscription("Accounting.SupplierEditViewOpened", ThreadOption = ThreadOption.UserInterface)]
        public void OnOpenSupplierDetails(object sender, ViewExtensionEventArgs args)
        {
            var documentView = new SupplierDocumentControl();
            args.WorkItem.SmartParts.Add(documentView);
            args.Workspace.Show(documentView.Explorer, new XtraTabSmartPartInfo { Title = "Documents", ActivateTab = false, Image = Properties.Resources.Documents_16 });
        }
    }
}
