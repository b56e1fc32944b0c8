/*
 * Adds a regional layer on top of the BusinessCore client. Module creates a child work item driven
 * by ModuleController and starts it on Load. The controller registers dashboard widgets, adds
 * ModuleActions to its work item and builds ribbon pages whose visibility follows permission
 * checks. ModuleActions removes the existing implementations of seven catalog actions and supplies
 * methods under the same action names. Its edit handlers key each work item by entity ID, so a
 * repeated request for the same matter, client or employee reactivates the open editor instead of
 * creating another.
 */
using System;
using System.Collections.Generic;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using IxmeVex.BusinessCore.Client.WorkItems;
using IxmeVex.BusinessCore.Client;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.WorkItems;
using IxmeVex.Jalravel.Interface.Services;
using CMS.Business.DataDriven;
using CMS.Business.Client;
using IxmeVex.BusinessCore.Client.Interface.DataTypes;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using IxmeVex.BusinessCore.Client.Dashboard;
using ClientEditWorkItem = IxmeVex.BusinessCore.Client.WorkItems.ClientEditWorkItem;
using EmployeeEditWorkItem = IxmeVex.BusinessCore.Client.WorkItems.EmployeeEditWorkItem;
using MatterEditWorkItemArgs = IxmeVex.BusinessCore.Client.Interface.DataTypes.MatterEditWorkItemArgs;

namespace IxmeVex.BusinessCore.Ireland.Client
{
	public class Module : IxmeVex.BusinessCore.Client.Module
	{
		/// <summary>
		/// Child work item owned by this module; it is created in the constructor so that Load can
		/// start its controller.
		/// </summary>
		private ControlledWorkItem<ModuleController> WorkItem;

		[InjectionConstructor]
        public Module([ServiceDependency]WorkItem rootWorkItem)
            : base(rootWorkItem)
		{
			// Created under the root work item passed in by injection, so the controller's work
			// item is a child of the root.
			WorkItem = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
		}

        /// <summary>
        /// Adds nothing of its own; the base module's services are still registered.
        /// </summary>
        public override void AddServices()
        {
            base.AddServices();
        }

		public override void Load()
		{
			// Depends on the constructor having created the child work item; before that the field
			// is null.
			WorkItem.Controller.Run();
		}
	}

	public class ModuleActions
	{
		[InjectionConstructor]
        public ModuleActions([ServiceDependency]WorkItem workItem)
        {
			// Uses the constructor parameter rather than the injected WorkItem property. This
			// constructor runs when ModuleController.AddServices creates the object with AddNew.
			IActionCatalogService actionCatalogService = workItem.Services.Get<IActionCatalogService>();

			// Removing these seven names clears any earlier handlers, so the methods below with
			// the same action names are the ones left for them.
			actionCatalogService.RemoveActionImplementation("O:BusinessCore.CreateNewMatter");
			actionCatalogService.RemoveActionImplementation("O:BusinessCore.EditMatter");
			actionCatalogService.RemoveActionImplementation("O:BusinessCore.CreateNewClient");
			actionCatalogService.RemoveActionImplementation("O:BusinessCore.EditClient");
			actionCatalogService.RemoveActionImplementation("O:BusinessCore.ManageClients");
			actionCatalogService.RemoveActionImplementation("O:BusinessCore.CreateEmployee");
			actionCatalogService.RemoveActionImplementation("O:BusinessCore.EditEmployee");
		}

		[Action("O:BusinessCore.ManageClients")]
        public void ManageClients(object caller, object target)
        {
			// A single client list is kept under a fixed ID. The first call creates and runs it
			// with create and delete turned off, and later calls only activate it.
			if (!WorkItem.WorkItems.Contains("workitem://BusinessCore/ManageClients"))
			{
				ClientListWorkItem clientListWorkItem = WorkItem.WorkItems.AddNew<ClientListWorkItem>("workitem://BusinessCore/ManageClients");
				clientListWorkItem.AllowCreate = false;
				clientListWorkItem.AllowDelete = false;
				clientListWorkItem.Run();
			}
			else
				WorkItem.WorkItems["workitem://BusinessCore/ManageClients"].Activate();
        }

		[Action("O:BusinessCore.CreateNewMatter")]
		public void CreateMatter(object caller, object target)
		{
			// No ID is assigned, so each call opens a separate new-matter editor and several can
			// be open at once.
			WorkItems.MatterEditWorkItem clientEditWorkItem = new WorkItems.MatterEditWorkItem(new MatterEditWorkItemArgs());
			WorkItem.WorkItems.Add(clientEditWorkItem);
			clientEditWorkItem.Run();
		}
		
		[Action("O:BusinessCore.EditMatter")]
		public void EditMatter(object caller, object target)
		{
			MatterEditWorkItemArgs editArgs;
			long matterID;

			// target is either a ready MatterEditWorkItemArgs or a value convertible to a long
			// matter ID; for example 42 or "42" both give 42.
			if (target is MatterEditWorkItemArgs)
			{
				editArgs = (MatterEditWorkItemArgs)target;
				// C1MatterID must have a value; if it is null, Nullable.Value throws
				// InvalidOperationException.
				matterID = editArgs.C1MatterID.Value;
			}
			else
			{
				matterID = Convert.ToInt64(target);

				// Maps the matter ID to the Jalravel ID. If there is no mapping, a
				// MissingDataFault is thrown with the ID in its message, and nothing is opened.
				int? jalravelMatterID = IntegrationService.GetJalravelID("Matter", matterID);
				if (jalravelMatterID == null)
					throw LANBEREX.Infrastructure.Interface.FaultUtils.CreateFaultException(new LANBEREX.Infrastructure.Domain.Exceptions.MissingDataFault(string.Format("I cannot open this Matter: it is not setup in the documents database. (C1MatterID[{0}])", matterID)));

				// Loads the matter descriptor first because its ClientId is needed to fetch the
				// client descriptor on the next line.
				ICaseInfoDescriptor matter = CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseDescriptorById(jalravelMatterID.Value);
				IClientInfoDescriptor client = ClientMgmtSessionSingleton.Session.GetClientDescriptor(matter.ClientId);
				editArgs = new MatterEditWorkItemArgs() { C1MatterID = matterID, OEMatterInfoDesc = matter, OEClientInfoDesc = client };
			}

			// Undertaking status is read on both paths, including for args supplied by the caller.
			// It uses OEMatterInfoDesc.ID, so supplied args must carry a matter descriptor.
			bool undertakingHeld = CMS.Business.Util.SessionResolver.Resolve<CMS.Business.Undertaking.Shared.IUndertakingMgmtSession>("UndertakingMgmtSession").IsUndertakingHeld(editArgs.OEMatterInfoDesc.ID);
			editArgs.OEUndertakingHeld = undertakingHeld; 

			string workItemId = string.Format("workitem://BusinessCore/EditMatter/{0}", matterID);
			WorkItems.MatterEditWorkItem workItem = null;
			if (!WorkItem.WorkItems.Contains(workItemId))
			{
				workItem = new WorkItems.MatterEditWorkItem(editArgs);
                WorkItem.WorkItems.Add(workItem, workItemId);
				workItem.Run();
			}
			else
			{
				// The open editor is reused as it is; the new editArgs, including the fresh
				// undertaking flag, are not applied to it.
				workItem = (WorkItems.MatterEditWorkItem)WorkItem.WorkItems[workItemId];
				workItem.Activate();
				workItem.EnsureVisible();
			}

			// The requested tab is shown for both a new editor and a reused one.
			if(!string.IsNullOrEmpty(editArgs.SelectedTab))
				workItem.DisplayTab(editArgs.SelectedTab);
		}

		[Action("O:BusinessCore.EditClient")]
		public void EditClient(object caller, object target)
		{
			long clientId;
			string selectedTab = string.Empty;

			// Only the args form can carry a selected tab; a bare ID leaves selectedTab empty, so
			// no tab switch happens.
			if (target is ClientEditWorkItemArgs)
			{
				ClientEditWorkItemArgs clientArgs = (ClientEditWorkItemArgs)target;
				clientId = clientArgs.C1ClientID;
				selectedTab = clientArgs.SelectedTab;
			}
			else
			{
				// Goes through Int32, so IDs outside the int range throw OverflowException even
				// though clientId is a long.
				clientId = Convert.ToInt32(target);
			}

			string workitemId = string.Format("workitem://BusinessCore/EditClient/{0}", clientId);
			ClientEditWorkItem workItem = null;
			if (!WorkItem.WorkItems.Contains(workitemId))
			{
				// The Jalravel lookup happens only when a new editor is created. A missing mapping
				// leaves client null and the editor still opens, unlike EditMatter, which throws
				// in that case.
				int? jalravelClientID = IntegrationService.GetJalravelID("Client", clientId);
				IClientInfoDescriptor client = null;
				if (jalravelClientID != null)
				{
					client = ClientMgmtSession.Session.GetClientDescriptor(jalravelClientID.Value);
				}
				workItem = WorkItem.WorkItems.AddNew<ClientEditWorkItem>(workitemId);
				// Run is called before EditClient loads the client into the editor.
				workItem.Run();
				workItem.EditClient(clientId, client);
			}
			else
			{
				workItem = (ClientEditWorkItem)WorkItem.WorkItems[workitemId];
				workItem.Activate();
				workItem.EnsureVisible();
			}

			if (workItem != null && !string.IsNullOrEmpty(selectedTab))
				workItem.DisplayTab(selectedTab);
		}

		[Action("O:BusinessCore.CreateNewClient")]
        public void CreateClient(object caller, object target)
        {
			// Unkeyed, like CreateMatter, so each call opens a separate new-client editor.
			ClientEditWorkItem clientEditWorkItem = WorkItem.WorkItems.AddNew<ClientEditWorkItem>();
			clientEditWorkItem.Run();
			clientEditWorkItem.CreateClient();
        }

		[Action("O:BusinessCore.CreateEmployee")]
		public void CreateEmployee(object caller, object target)
		{
			EmployeeEditWorkItem employeeEditWorkItem = WorkItem.WorkItems.AddNew<EmployeeEditWorkItem>();
			employeeEditWorkItem.Run();
			// Run comes before CreateEmployee, the same order used for client editors.
			employeeEditWorkItem.CreateEmployee();
		}
		
		[Action("O:BusinessCore.EditEmployee")]
		public void EditEmployee(object caller, object target)
		{
			// A direct unboxing cast: target must be a boxed long. A boxed int or a string throws
			// InvalidCastException.
			long employeeID = (long)target;

			string workitemId = string.Format("workitem://BusinessCore/EditEmployee/{0}", employeeID);
			if (!WorkItem.WorkItems.Contains(workitemId))
			{
				EmployeeEditWorkItem workItem = WorkItem.WorkItems.AddNew<EmployeeEditWorkItem>(workitemId);
				workItem.Run();
				workItem.EditEmployee(employeeID);
			}
			else
			{
				// Unlike the matter and client handlers, an existing employee editor is only
				// activated, without EnsureVisible.
				WorkItem.WorkItems[workitemId].Activate();
			}
		}
		
		/// <summary>
		/// Injected properties used by every handler above; IntegrationService is needed only by
		/// the matter and client edit paths.
		/// </summary>
		[ServiceDependency]
		public WorkItem WorkItem { get; set; }

		[ServiceDependency]
        public IIntegrationService IntegrationService { get; set; }
	}

	public class ModuleController : LANBEREX.SmartClient.BusinessCore.ModuleController
    {
        protected override void AddViews()
        {
            // The only view work here is registering the dashboard widgets.
            RegisterDashboard();
        }

        private void RegisterDashboard()
        {
            //Dashboard Widgets
            IDashboardRegistry dashboardRegistry = WorkItem.Services.Get<IDashboardRegistry>();
            // Each registration passes a factory lambda, so a new data provider instance is built
            // whenever the registry invokes it.
            dashboardRegistry.RegisterWidget<GeneralReportsWidget>("General Reports").UsingDataProvider(() => new GeneralReportsWidgetDataProvider());
            dashboardRegistry.RegisterWidget<HyperlinksWidget>("Hyperlink Reports").UsingDataProvider(() => new HyperlinksWidgetDataProvider());
            dashboardRegistry.RegisterWidget<TaskWidget>("My Tasks").UsingDataProvider(() => new TaskWidgetDataProvider());
            dashboardRegistry.RegisterWidget<CallLogsWidget>("My Call Logs").UsingDataProvider(() => new CallLogWidgetDataProvider());
            dashboardRegistry.RegisterWidget<AppointmentsWidget>("My Appointments").UsingDataProvider(() => new AppointmentWidgetDataProvider());
        }

        protected override void AddServices()
        {
            base.AddServices();

            // Creating ModuleActions here runs its constructor, which removes the existing action
            // implementations.
            WorkItem.Items.AddNew<ModuleActions>();
        }

        /// <summary>
        /// RoleController.Check signals denial by throwing NotAuthorizedException, which is turned
        /// into false. Any other exception propagates to the caller.
        /// </summary>
        private bool CanCreateJalravelClient
        {
            get
            {
                try
                {
                    CMS.Business.Security.Shared.RoleController.Instance.Check("Clients", new List<string> { "CREATE" }, CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);
                    return true;
                }
                catch (CMS.Business.Exceptions.NotAuthorizedException)
                {
                    return false;
                }
            }
        }

        protected override void ExtendMenu()
        {
            var ribbonContributions = WorkItem.SmartParts.AddNew<RibbonContributions>();
            var accountingRibbonContributions = WorkItem.SmartParts.AddNew<LANBEREX.SmartClient.BusinessCore.RibbonContributions>();

            // If there is no config or no links, the links group keeps its designed visibility and
            // no link buttons are added.
            var config = WorkItem.Services.Get<LANBEREX.WebService.ServiceContracts.IBusinessCoreService>().GetUrlButtonsConfig();
            if (config != null && config.Links.Count > 0)
            {
                ribbonContributions.linksRibbonPageGroup.Visible = true;
                for (int i = 0; i < config.Links.Count; i++)
                {
                    DevExpress.XtraBars.BarButtonItem btn;
                    // The first link uses the existing button. At the second link that button
                    // becomes a drop-down with a cleared popup, and every later link is appended
                    // to the popup. For example, with three links, link 0 stays on the main button
                    // and links 1 and 2 go into the popup.
                    if (i == 0)
                    {
                        btn = ribbonContributions.linkBarButtonItem;
                    }
                    else
                    {
                        if (i == 1)
                        {
                            ribbonContributions.linkBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
                            ribbonContributions.linkBarButtonItem.DropDownControl = ribbonContributions.linkPopupMenu;
                            ribbonContributions.linkPopupMenu.ItemLinks.Clear();
                        }
                        btn = new DevExpress.XtraBars.BarButtonItem();
                        ribbonContributions.linkPopupMenu.ItemLinks.Add(btn);
                    }
                    // Apply the icon.
                    if (config.Links[i].Icon != null && config.Links[i].Icon.Length > 0)
                    {
                        try
                        {
                            // An icon whose bytes are not a readable image is ignored, and the
                            // button keeps its caption.
                            btn.Glyph = System.Drawing.Image.FromStream(new System.IO.MemoryStream(config.Links[i].Icon));
                        }
                        catch
                        {
                            // Don't apply the icon - it's invalid.
                        }
                    }

                    // When this button has been clicked, go to the URL.
                    btn.Caption = config.Links[i].Name;
                    // Copied into a local inside the loop so each click handler opens its own
                    // link's URL.
                    string url = config.Links[i].Url;
                    btn.ItemClick += (s, e) => System.Diagnostics.Process.Start(url);
                }

            }
            // Sets the merge order before the home page is registered into the shared
            // LawyerHomeGroups site.
            ribbonContributions.homeRibbonPage.MergeOrder = 1;
            ModuleController.RegisterAndExtendMenu(WorkItem.RootWorkItem, "LawyerHomeGroups", ribbonContributions.homeRibbonPage);

            // The create-client command is taken from the root work item. The button is hidden,
            // not disabled, when the role check fails.
            WorkItem.RootWorkItem.Commands["CreateJalravelClient"].AddInvoker(ribbonContributions.createClientBarButtonItem, "ItemClick");
            ribbonContributions.createClientBarButtonItem.Visibility = CanCreateJalravelClient ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;

            WorkItem.Commands["command://IxmeVex.OnManageMatters"].AddInvoker(ribbonContributions.manageMattersBarButton, "ItemClick");
            WorkItem.Commands["O:BusinessCore.ClientList"].AddInvoker(ribbonContributions.manageClientsBarButton, "ItemClick");

            // A merge order of 900 places the reports group after groups with lower merge orders
            // in the home page.
            accountingRibbonContributions.reportsRibbonPageGroup.MergeOrder = 900;
            // Set the name of the Accounting Reports page.
            accountingRibbonContributions.reportListBarButtonItem.Caption = "Accounting Reports";
            // Add the Accounting Reports page.
            WorkItem.UIExtensionSites["LawyerHomeGroups"].Add(accountingRibbonContributions.reportsRibbonPageGroup);

            // Management tab
            bool canManageEmployees = new LANBEREX.Infrastructure.Security.Permissions.ManageSecurityPermission().IsGranted();
            // Each permission is checked once, and the results drive the visibility of the
            // management page groups below.
            bool canManageSafeCustodies = new LANBEREX.BusinessCore.Interface.Security.SafeCustodyPermission().IsGranted();
            bool canManageJournals = new LANBEREX.Accounting.Interface.Security.NamedAccountingPermission("P:Accounting.ManageJournals").IsGranted();
            accountingRibbonContributions.employeeRibbonPageGroup.Visible = canManageEmployees;
            // The management page is registered if any one of the three permissions is granted,
            // while the employee group shows only with the security permission.
            if (canManageEmployees || canManageSafeCustodies || canManageJournals)
                ModuleController.RegisterAndExtendMenu(WorkItem.RootWorkItem, "ManagementRibbonGroups", accountingRibbonContributions.managementRibbonPage);

            WorkItem.Commands["O:BusinessCore.EmployeeList"].AddInvoker(accountingRibbonContributions.manageEmployeesBarButtonItem, "ItemClick");
            WorkItem.Commands["O:BusinessCore.CreateNewEmployee"].AddInvoker(accountingRibbonContributions.createEmployeeBarButtonItem, "ItemClick");

            WorkItem.Commands["O:BusinessCore.ReportBrowser"].AddInvoker(accountingRibbonContributions.reportListBarButtonItem, "ItemClick");

            WorkItem.Commands["O:BusinessCore.ManageSafeCustodies"].AddInvoker(accountingRibbonContributions.manageSafeCustodiesButton, "ItemClick");

            // The data-management and bulk-permissions pages need the same permission as employee
            // management; merge orders 2 and 3 set their order within ManagementRibbonGroups.
            if (canManageEmployees)
            {
                var dataManagementRibbon = WorkItem.SmartParts.AddNew<IxmeVex.Accounting.Client.Views.DataManagementRibbonControl>();
                dataManagementRibbon.dataManagementRibbonPageGroup.MergeOrder = 2;
                ModuleController.RegisterAndExtendMenu(WorkItem.RootWorkItem, "ManagementRibbonGroups", dataManagementRibbon.dataManagementRibbonPage);

                var bulkPermissionsRibbon = WorkItem.SmartParts.AddNew<IxmeVex.Accounting.Ireland.Client.Views.BulkPermissionsRibbonControl>();
                bulkPermissionsRibbon.bulkPermissionsRibbonPageGroup.MergeOrder = 3;
                ModuleController.RegisterAndExtendMenu(WorkItem.RootWorkItem, "ManagementRibbonGroups", bulkPermissionsRibbon.bulkPermissionsRibbonPage);
            }

            // Safe Custodies
            accountingRibbonContributions.safeCustodiesPageGroup.Visible = canManageSafeCustodies;

            // Select Home tab
            ribbonContributions.homeRibbonPage.Ribbon.SelectedPage = accountingRibbonContributions.homeRibbonPage;
        }

        /// <summary>
        /// For every matter-details work item, the matter edit view is made read-only. The change
        /// is deferred until that work item starts running.
        /// </summary>
        [EventSubscription("BusinessCore.MatterDetailsOpened", ThreadOption.UserInterface)]
        public void OnOpenMatterDetails(object sender, ViewExtensionEventArgs args)
        {
            args.WorkItem.RunStarted += (s,e) =>
                {                    
                    args.WorkItem.SmartParts.Get<LANBEREX.SmartClient.BusinessCore.Views.IMatterEditView>(typeof(LANBEREX.SmartClient.BusinessCore.Views.IMatterEditView).FullName).ReadOnly = true;
                };
        }

        [CommandHandler("command://IxmeVex.OnManageMatters")]
        public void OnManageMatters(object sender, EventArgs e)
        {
            // Runs the matter list action with creation turned off, in the same way ManageClients
            // turns off create and delete for the client list.
            ActionCatalogService.Execute("O:BusinessCore.ManageMatters", WorkItem,
                this, new LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities.ManageMattersActionTarget() { AllowCreate = false });
        }
    }
}
