/*
 * Adds a Perfect Portal area to a composite UI shell. The constructor creates a child work item
 * that owns a ModuleController, and Load runs that controller, which may add a ribbon button. The
 * button's ManagePerfectPortal command is handled by OnManageRequests, which shows a cases viewer
 * on the main workspace.
 */
using System;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using IxmeVex.PerfectPortal.Jalravel.Client.Views;
using Microsoft.Practices.CompositeUI.Commands;
using LANBEREX.Infrastructure.Interface.Services;

namespace IxmeVex.PerfectPortal.Jalravel.Client
{
    public class Module : ModuleInit
    {
        public ControlledWorkItem<ModuleController> workItem;

        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            // The work item is created in the constructor so the controller already exists when
            // Load calls Run.
            workItem = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
        }

        public override void AddServices()
        {
            base.AddServices();
        }

        public override void Load()
        {
            base.Load();
            workItem.Controller.Run();
        }

        [CommandHandler("IxmeVex.PerfectPortal.Interface.Constants.ManagePerfectPortal")]
        public void OnManageRequests(Object sender, EventArgs ev)
        {
            WorkItem wi;

            // Each command gets its own child work item, and the Disposed handler below disposes
            // it with its viewer, so repeated opens don't leave work items behind.
            wi = workItem.WorkItems.AddNew<WorkItem>();
            var list = wi.SmartParts.AddNew<PerfectPortalCasesViewer>();

            list.Disposed += delegate (object s, EventArgs e)
            {
                wi.Dispose();
            };

            var nfo = new RibbonWindowSmartPartInfo();
            nfo.Title = "Perfect Portal";

            wi.Workspaces["MainWorkspace"].Show(list, nfo);
            wi.Run();
        }

        [ServiceDependency]
        public IPermissionsRegistryService PermissionRegistry
        {
            get;
            set;
        }

        [ServiceDependency]
        public WorkItem WorkItem
        {
            get;
            set;
        }
    }
}
