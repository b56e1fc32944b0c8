/*
 * Plugs an accounting client module into a composite UI host. On load it creates a controlled work
 * item for the controller, binds the controller's employee and entity filters to the directory
 * search manager, then runs the controller. The controller's run adds a time source to the root
 * work item and registers document item types with the file-to-distributor service. On the
 * matter-details-opened event it builds an accounting matter work item and shares the accounting
 * client service with it. The filters map Jalravel ids through the integration service and keep
 * those that pass business-core and profile checks.
 */
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using CMS.Config;
using CMS.Ui.DataDriven.Render;
using SelbeRa.Accounting.Resources;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using IxmeVex.Jalravel.Interface.Constants;
using IxmeVex.Jalravel.Interface.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxmeVex.Accounting.Client
{

    public class Module : LANBEREX.SmartClient.Accounting.Module
    {
        /// <summary>
        /// Kept for Load; the same work item is also handed to the base constructor.
        /// </summary>
        private WorkItem rootWorkItem;

        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
            : base(rootWorkItem)
        {
            this.rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            // The controller is created with the work item, so Controller can be used immediately
            // for the delegate bindings below.
            ControlledWorkItem<ModuleController> workItem = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>("IxmeVex.MainModuleController");

            // Binds the singleton's filters to the one-argument overloads, which resolve their
            // services from this controller's work item on every call.
            DirectorySearchActionManager.Instance.EmployeePermissionFunc = workItem.Controller.GetAllowedEmployees;
            DirectorySearchActionManager.Instance.EntityPermissionFunc = workItem.Controller.GetAllowedEntities;

            // Runs only after both filter delegates are set.
            workItem.Controller.Run();
        }
    }      
  

    public class ModuleController : LANBEREX.SmartClient.Accounting.ModuleController
    {
        public override void Run()
        {
            // Base setup runs first; the service fetched below is used without a null check.
            base.Run();

            // Jalravel time source
            WorkItem.RootWorkItem.Items.Add(new IxmeVex.Accounting.Client.WorkItems.JalravelTimeSource());

            // File to distributor
            IFileToDistributor fileToDistributorService = WorkItem.RootWorkItem.Services.Get<IFileToDistributor>();
            // Each call passes a display name, a type key string, a context and a flag; only "File
            // Note" passes true, and only "Invoice Statement" uses the Client context.
            fileToDistributorService.RegisterItemType("Invoice", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.Invoice", DistributionItemContext.Matter, false);
            fileToDistributorService.RegisterItemType("File Note", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.FileNote", DistributionItemContext.Matter, true);
            // These two display names come from UIResources rather than literals.
            fileToDistributorService.RegisterItemType(UIResources.TrustStatement, "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.TrustStatement", DistributionItemContext.Matter, false);
            fileToDistributorService.RegisterItemType(UIResources.ControlledMoniesStatement, "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.ControlledMoneyStatement", DistributionItemContext.Matter, false);
            fileToDistributorService.RegisterItemType("Invoice Statement", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.InvoiceStatement", DistributionItemContext.Client, false);
            fileToDistributorService.RegisterItemType("Pre-Bill Report", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.PreBillReport", DistributionItemContext.Matter, false);
            fileToDistributorService.RegisterItemType("Combined Ledger Report", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.CombinedLedgerReport", DistributionItemContext.Matter, false);
            fileToDistributorService.RegisterItemType("Controlled Money Transaction", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.ControlledMoney", DistributionItemContext.Matter, false);
            fileToDistributorService.RegisterItemType("Payment Requisition", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.ChequeRequisition", DistributionItemContext.Matter, false);
            fileToDistributorService.RegisterItemType("Receipt Lodgment", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.ReceiptLodgementForm", DistributionItemContext.Matter, false);
            fileToDistributorService.RegisterItemType("File Cover Sheet", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.FileCoverSheet", DistributionItemContext.Matter, false);
            fileToDistributorService.RegisterItemType("Matter Details Report", "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.MatterDetailsReport", DistributionItemContext.Matter, false);
        }

        /// <summary>
        /// Handled on the user interface thread.
        /// </summary>
        [EventSubscription("BusinessCore.MatterDetailsOpened", ThreadOption.UserInterface)]
        public override void OnOpenMatterDetails(object sender, ViewExtensionEventArgs args)
        {
            // The matter work item is added under the event's work item, not under this
            // controller's work item.
            IxmeVex.Accounting.Client.WorkItems.AccountingMatterWorkItem matterWorkItem = new IxmeVex.Accounting.Client.WorkItems.AccountingMatterWorkItem(args.Workspace);
            args.WorkItem.WorkItems.Add(matterWorkItem);

            // The service is added before Run so the matter work item can resolve it while
            // running.
            matterWorkItem.Services.Add<IAccountingClientService>(WorkItem.Services.Get<IAccountingClientService>());
            matterWorkItem.Run();

        }

        /// <summary>
        /// Resolves the three services on each call and forwards to the overload below.
        /// </summary>
        public List<int> GetAllowedEmployees(List<int> jalravelUserIds)
        {
            var integrationService = WorkItem.Services.Get<IIntegrationService>();
            var businessCoreService = WorkItem.Services.Get<IBusinessCoreService>();
            var profileService = WorkItem.Services.Get<IProfileService>();

            return this.GetAllowedEmployees(jalravelUserIds, integrationService, businessCoreService, profileService);
        }

        /// <summary>
        /// Returns the subset of Jalravel user ids whose mapped employee the current profile may
        /// access. The services are passed in, so the filter can run without a work item.
        /// </summary>
        public List<int> GetAllowedEmployees(List<int> jalravelUserIds, IIntegrationService integrationService, IBusinessCoreService businessCoreService, IProfileService profileService)
        {
            // Ids without a mapping are absent from the dictionary and so are dropped. For
            // example, input [1,2,3] with mappings {1:10,3:30} only checks 1 and 3.
            Dictionary<int,long> emplMapping = integrationService.GetEvlaLinIDs("Employee", jalravelUserIds);

            var filteredJalravelIds = new List<int>();

            foreach (var mapping in emplMapping)
            {
                // An id whose mapped employee is not found is excluded.
                EmployeeAggregate employee = businessCoreService.GetEmployeeByID(mapping.Value);
                if(employee != null)
                {
                    // The access check uses the employee's own ID from the returned aggregate, not
                    // the mapped value.
                    if (profileService.CheckAccessToEmployee(employee.Employee.EmployeeID))
                    {
                        filteredJalravelIds.Add(mapping.Key);
                    }
                }
            }

            // The order follows the dictionary's enumeration.
            return filteredJalravelIds;
        }

        /// <summary>
        /// Resolves two services on each call and forwards to the overload below.
        /// </summary>
        public List<int> GetAllowedEntities(List<int> jalravelEntityIds)
        {
            var integrationService = WorkItem.Services.Get<IIntegrationService>();
            var businessCoreService = WorkItem.Services.Get<IBusinessCoreService>();

            return this.GetAllowedEntities(jalravelEntityIds, integrationService, businessCoreService);
        }

        /// <summary>
        /// Returns the Jalravel entity ids the user may see. When the check is enabled, this is
        /// the mapped ids whose entities pass the lookup plus every id that has no mapping.
        /// </summary>
        public List<int> GetAllowedEntities(List<int> jalravelEntityIds, IIntegrationService integrationService, IBusinessCoreService businessCoreService)
        {
            List<int> filteredJalravelIds;

            // The setting defaults to false; when it is off, the input list instance itself is
            // returned unfiltered.
            if(!CMSConfigurationSettings.GetConfigBoolean("cms.security.check.entities.enabled", false))
            {
                // Security for entities not enabled, return all jalravel ids
                return jalravelEntityIds;
            }

            Dictionary<int, long> entityIdMappings = integrationService.GetEvlaLinIDs("Entity", jalravelEntityIds);

            // The HashSet gives constant-time lookups for the filter below; the second argument to
            // GetEntitiesByID is passed as true.
            var filteredEvlalinEntityIDs = new HashSet<long>(businessCoreService.GetEntitiesByID(entityIdMappings.Values.ToList(), true).Select(e => e.Entity.EntityID));

            // A Jalravel id is kept only when the entity it maps to came back from the lookup.
            // The result follows the mapping's order, not the input order.
            filteredJalravelIds = entityIdMappings
                                        .Where(mapping => filteredEvlalinEntityIDs.Contains(mapping.Value))
                                        .Select(mapping => mapping.Key).ToList();

            // Unmapped ids are appended after the kept mapped ones, in input order. For example,
            // input [5,6,7] with mappings {5:50,6:60} and a lookup that returns only 60 gives
            // [6,7].
            filteredJalravelIds.AddRange(jalravelEntityIds.Where(id => !entityIdMappings.ContainsKey(id)));

            return filteredJalravelIds;
        }
    }
}
