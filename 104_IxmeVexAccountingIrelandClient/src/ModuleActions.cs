/*
 * Provides handlers for the supplier create and edit actions and for the security template window,
 * all on the injected WorkItem. The constructor first removes whatever the action catalog holds
 * for the two supplier action ids, and this class then declares its own handlers under those ids.
 * Edit and template windows are keyed work items: a second request brings the open one to the
 * front instead of opening a duplicate.
 */
namespace IxmeVex.Accounting.Ireland.Client
{
    using LANBEREX.SmartClient.Accounting;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.SmartClient.Infrastructure.Interface;
    using LANBEREX.SmartClient.Infrastructure.Library.UI;
    using Microsoft.Practices.ObjectBuilder;
    using LANBEREX.BusinessCore.Interface;
    using IxmeVex.Accounting.Ireland.Client.WorkItems;
    using IxmeVex.Accounting.Ireland.Client.Views;
    using Microsoft.Practices.CompositeUI;
    using LANBEREX.SmartClient.Infrastructure.Interface.Services;
    using System;
    using System.Drawing;

    public class ModuleActions
    {
        [InjectionConstructor]
        public ModuleActions([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;

            //Fix Action that regsitered twice
            var actionCatalog = workItem.Services.Get<IActionCatalogService>();
            actionCatalog.RemoveActionImplementation("O:Accounting.CreateSupplier");
            actionCatalog.RemoveActionImplementation("O:Accounting.EditSupplier");
        }

        private WorkItem workItem { get; set; }

        [Action("O:Accounting.CreateSupplier")]
        public void CreateSupplier(object caller, object target)
        {
            // Each call opens a new, unkeyed supplier editor, so several create windows can be
            // open at once.
            var editWorkItem = new SupplierEditWorkItem();
            workItem.WorkItems.Add(editWorkItem);
            editWorkItem.Run();
            editWorkItem.CreateSupplier();
        }

        [Action("O:Accounting.EditSupplier")]
        public void EditSupplier(object caller, object target)
        {
            // The target must be a boxed long; any other type throws InvalidCastException.
            long supplierId = (long)target;
            // The key includes the supplier id, so each supplier gets at most one editor at a
            // time.
            string itemKey = $"workitem://Accounting/OpenSupplier/{supplierId}";

            if (!workItem.WorkItems.Contains(itemKey))
            {
                var editWorkItem = new SupplierEditWorkItem();
                workItem.WorkItems.Add(editWorkItem, itemKey);
                editWorkItem.Run();
                editWorkItem.EditSupplier(supplierId);
            }
            else
            {
                workItem.WorkItems[itemKey].Activate();
            }
        }
        [Action("O:BusinessCore.ManageSecurityTemplates")]
        public void ManageSecurityTemplates(object caller, object target)
        {
            // Only one template window can exist, because it is looked up by a fixed key.
            if (!this.workItem.WorkItems.Contains("workitem://BusinessCore/ManageSecurityTemplates"))
            {
                var wi = this.workItem.WorkItems.AddNew<WorkItem>("workitem://BusinessCore/ManageSecurityTemplates");
                var view = wi.SmartParts.AddNew<SecurityTemplateView>();
                // Disposing the view also disposes its work item, which frees the key so the
                // window can be opened again.
                view.Disposed += (s, e) => wi.Dispose();
                var icon = Icon.FromHandle(LANBEREX.SmartClient.Accounting.IconResources.Security_16.GetHicon());
                var info = new RibbonWindowSmartPartInfo
                {
                    Title = "Manage Security Templates (Plop)",
                    Icon = icon
                };

                wi.Workspaces["MainWorkspace"].Show(view, info);
                wi.Run();
                icon.Dispose();
            }
            else
            {
                this.workItem.WorkItems["workitem://BusinessCore/ManageSecurityTemplates"].Activate();
            }
        }
    }
}
