using System;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.WorkItems;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.BusinessCore.Properties;
using LANBEREX.BusinessCore.Interface.Security;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;

using LANBEREX.BusinessCore.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface.Services;

using DevExpress.XtraEditors;
using System.Drawing;
using SelbeRa.Client.BusinessCore.Views;

namespace LANBEREX.SmartClient.BusinessCore
{
    public class ModuleActions
    {
        #region Properties
        /// <summary>
        /// Parent of every child WorkItem that these actions create or look up by key.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }
        
        private readonly string ReportBrowserWorkItem = Guid.NewGuid().ToString();
        
        /// <summary>
        /// Service used to invoke API to be executed on the server.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IActionCatalogService ActionCatalog { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
        #endregion

        #region Public Methods

        [Action("O:BusinessCore.ReportBrowser")]
        public void ReportBrowser(object caller, object target)
        {
            // No key is used, so every call adds a further report browser WorkItem instead of
            // reusing one.
            var rbWorkItem = WorkItem.WorkItems.AddNew<WorkItem>();
            var workSpace = ActivateMultitaskingView();
            
            var fbr = rbWorkItem.SmartParts.AddNew<ReportListView2>();
            // Closing the view disposes the WorkItem that owns it, so the child WorkItem does not
            // outlive its window.
            fbr.Disposed += (s, e) => rbWorkItem.Dispose();
            fbr.Dock = System.Windows.Forms.DockStyle.Fill;

            // GetHicon turns the bitmap resource into an icon handle, which Icon.FromHandle wraps
            // for the window info.
            var icon = System.Drawing.Icon.FromHandle(IconResources.Reports_16.GetHicon());
            var info = new WindowSmartPartInfo
            {
                Icon = icon,
                Title = Properties.Resources.ReportBrowser_Title
            };

            // The view is shown in the workspace before the WorkItem is run.
            workSpace.Show(fbr, info);
            rbWorkItem.Run();

            icon.Dispose();
        }

        [Action("O:BusinessCore.ManageEntities")]
        public void ManageEntities(object caller, object target)
        {
            var workSpace = ActivateMultitaskingView();
            
            
            // The fixed key makes the entity list a single instance; a second call takes the else
            // branch and only activates it.
            if (!WorkItem.WorkItems.Contains("workitem://BusinessCore/ManageEntitiesWorkItem"))
            {
                var manageEntityWorkItem = WorkItem.WorkItems.AddNew<WorkItem>("workitem://BusinessCore/ManageEntitiesWorkItem");
                var view = manageEntityWorkItem.SmartParts.AddNew<EntityListView>();
                view.Dock = System.Windows.Forms.DockStyle.Fill;
                view.Disposed += (sender, e) => manageEntityWorkItem.Dispose();
                // Reactivating this WorkItem later, as the else branch does, brings its view to
                // the front of the workspace.
                manageEntityWorkItem.Activated += (sender, e) => workSpace.Activate(view);
                var info = new WindowSmartPartInfo { Title = Properties.Resources.EntityList_Manage_Title };
                workSpace.Show(view, info);
                manageEntityWorkItem.Run();
            }
            else
                WorkItem.WorkItems["workitem://BusinessCore/ManageEntitiesWorkItem"].Activate();
        }

        [Action("O:BusinessCore.CreateEntity")]
        public void CreateEntity(object caller, object target)
        {
            // The commit handler forwards the commit to the caller's
            // "BusinessCore.EntityEditEntityCommitted" topic, scoped to that WorkItem, only when
            // the caller is a WorkItem; for any other caller the commit is not passed on.
            var wi = new EntityEditWorkItem(new EntityEditWorkItemArgs
            {
                //Make the Create New Entity WorkItem raise a "EntityCommitted" to this action, using the caller (assuming it's a WorkItem)
                EntityCommittedEventHandler = (s, e) =>
                {
                    if (caller is WorkItem)
                        (caller as WorkItem).EventTopics["BusinessCore.EntityEditEntityCommitted"].Fire(this, e, caller as WorkItem, PublicationScope.WorkItem);
                }
            });

            // The WorkItem is added to the parent and run before CreateEntity is called on it.
            WorkItem.WorkItems.Add(wi);

            wi.Run();
            wi.CreateEntity();
        }

        [Action("O:BusinessCore.OpenEntity")]
        public void OpenEntity(object caller, object target)
        {
            // Unboxing requires a boxed long. A boxed int or another type throws
            // InvalidCastException, and null throws NullReferenceException.
            var entityID = (long)target;
            var key = String.Format("workitem://BusinessCore/EditEntity/{0}", entityID);
            if (!WorkItem.WorkItems.Contains(key))
            {
                var wi = new EntityEditWorkItem(new EntityEditWorkItemArgs
                {
                    //Make the edit entity WorkItem raise a "EntityCommitted" to this action, using the caller (assuming it's a WorkItem)
                    EntityCommittedEventHandler = (s, e) =>
                    {
                        if (caller is WorkItem)
                            (caller as WorkItem).EventTopics["BusinessCore.EntityEditEntityCommitted"].Fire(this, e, caller as WorkItem, PublicationScope.WorkItem);
                    }
                });

                WorkItem.WorkItems.Add(wi, key);
                wi.Run();
                wi.EditEntity(entityID);
            }
            else
                WorkItem.WorkItems[key].Activate();
        }

        [Action("O:BusinessCore.CreateNewMatter")]
        public void CreateMatter(object caller, object target)
        {
            FormattedClient client = null;

            // A null target leaves the client null; any non-null target must be a
            // MatterActionTarget, or the cast throws.
            if (target != null) client = ((MatterActionTarget)target).Client;

            var wi = new MatterEditWorkItem(new MatterEditWorkItemArgs()
            {
                Client = client
            });

            WorkItem.WorkItems.Add(wi);

            wi.Run();
        }

        [Action("O:BusinessCore.EditMatter")]
        public void EditMatter(object caller, object target)
        {
            var matterID = (long)target;
            // The same one-editor-per-ID rule as entities, except that the matter ID travels in
            // the args rather than in a call made after Run.
            var key = $"workitem://BusinessCore/EditMatter/{matterID}";
            if (!WorkItem.WorkItems.Contains(key))
            {
                var wi = new MatterEditWorkItem(new MatterEditWorkItemArgs()
                {
                    MatterID = matterID
                });
                WorkItem.WorkItems.Add(wi, key);
                wi.Run();
            }
            else
                WorkItem.WorkItems[key].Activate();

        }

        [Action("O:BusinessCore.DeleteMatter")]
        public void DeleteMatter(object caller, object target)
        {
            var matterID = (long)target;
            // Calls the server service directly with the ID; no WorkItem or view is involved.
            BusinessCoreService.DeleteMatter(matterID);
        }

        [Action("O:BusinessCore.ManageMatters")]
        public void ManageMatters(object caller, object target)
        {
            MatterListWorkItem wi;
            // wi is assigned on both branches, so the AllowCreate step below applies to a newly
            // created list and to an existing one alike.
            if (!WorkItem.WorkItems.Contains("workitem://BusinessCore/ManageMattersWorkItem"))
            {
                wi = WorkItem.WorkItems.AddNew<MatterListWorkItem>("workitem://BusinessCore/ManageMattersWorkItem");
                wi.Run();
            }
            else
            {
                wi = (MatterListWorkItem)WorkItem.WorkItems["workitem://BusinessCore/ManageMattersWorkItem"];
                wi.Activate();
            }

            // A null target leaves the list view's current AllowCreate setting unchanged.
            if (target != null)
            {
                var mmTarget = (ManageMattersActionTarget)target;
                // The list view is found by the smart-part ID that the MatterListWorkItem exposes,
                // and the flag from the target is copied onto it.
                wi.SmartParts.Get<IMatterListView>(wi.ManageMattersListViewID).AllowCreate = mmTarget.AllowCreate;
            }
        }

        [Action("O:BusinessCore.ManageClients")]
        public void ManageClients(object caller, object target)
        {
            // A fixed key keeps the client list to a single instance.
            if (!WorkItem.WorkItems.Contains("workitem://BusinessCore/ManageClients"))
            {
                var wi = WorkItem.WorkItems.AddNew<ClientListWorkItem>("workitem://BusinessCore/ManageClients");
                wi.Run();
            }
            else
                WorkItem.WorkItems["workitem://BusinessCore/ManageClients"].Activate();
        }

        [Action("O:BusinessCore.EditClient")]
        public void EditClient(object caller, object target)
        {
            var clientID = (long)target;
            var key = String.Format("workitem://BusinessCore/EditClient/{0}", clientID);
            // For an existing editor, Activate is followed by EnsureVisible so the already-open
            // client editor comes back into view.
            if (!WorkItem.WorkItems.Contains(key))
            {
                var wi = WorkItem.WorkItems.AddNew<ClientEditWorkItem>(key);
                wi.Run();
                // EditClient is called only after Run, on the newly created editor.
                wi.EditClient(clientID);
            }
            else
            {
                var ceWi = ((ClientEditWorkItem)WorkItem.WorkItems[key]);

                ceWi.Activate();
                ceWi.EnsureVisible();
            }
        }

        [Action("O:BusinessCore.CreateNewClient")]
        public void CreateClient(object caller, object target)
        {
            // Unkeyed, so every call opens a separate new-client editor.
            var wi = WorkItem.WorkItems.AddNew<ClientEditWorkItem>();
            wi.Run();
            wi.CreateClient();
        }

        [Action("O:BusinessCore.CreateEmployee")]
        public void CreateEmployee(object caller, object target)
        {
            // Unkeyed, like CreateClient; the WorkItem is run before CreateEmployee is called.
            var wi = WorkItem.WorkItems.AddNew<EmployeeEditWorkItem>();
            wi.Run();
            wi.CreateEmployee();
        }

        [Action("O:BusinessCore.EditEmployee")]
        public void EditEmployee(object caller, object target)
        {
            var employeeID = (long)target;
            var key = String.Format("workitem://BusinessCore/EditEmployee/{0}", employeeID);
            if (!WorkItem.WorkItems.Contains(key))
            {
                var wi = WorkItem.WorkItems.AddNew<EmployeeEditWorkItem>(key);
                wi.Run();
                wi.EditEmployee(employeeID);
            }
            else
                WorkItem.WorkItems[key].Activate();
        }

        [Action("O:BusinessCore.ManageEmployees")]
        public void ManageEmployee(object caller, object target)
        {
            var ws = ActivateMultitaskingView();

            if (!WorkItem.WorkItems.Contains("workitem://BusinessCore/ManageEmployees"))
            {
                // Unlike the other list actions, this one creates the WorkItem under its key
                // without calling Run on it.
                var manageWorkItem = WorkItem.WorkItems.AddNew<WorkItem>("workitem://BusinessCore/ManageEmployees");
                var view = manageWorkItem.SmartParts.AddNew<EmployeeListView>();
                view.Disposed += (sender, e) => manageWorkItem.Dispose();
                // When the existing WorkItem is activated from the else branch, this handler shows
                // the view again in the main workspace.
                manageWorkItem.Activated += (sender, e) => ws.Show(view);

                var info = new WindowSmartPartInfo { Title = Properties.Resources.EmployeeList_Manage_Title };
                ws.Show(view, info);
            }
            else
                WorkItem.WorkItems["workitem://BusinessCore/ManageEmployees"].Activate();
        }

        [Action("O:BusinessCore.ManageSafeCustodies")]
        public void ManageSafeCustodies(object caller, object target)
        {
            if (!WorkItem.WorkItems.Contains("workitem://BusinessCore/ManageSafeCustodies"))
            {
                // A fixed key keeps the safe custody list to a single instance.
                var wi = WorkItem.WorkItems.AddNew<WorkItem>("workitem://BusinessCore/ManageSafeCustodies");

                var view = wi.SmartParts.AddNew<SafeCustodyListView>();
                view.Disposed += (s, e) => wi.Dispose();

                var icon = System.Drawing.Icon.FromHandle(IconResources.SafeCustody_16.GetHicon());
                var info = new RibbonWindowSmartPartInfo
                {
                    Title = "Manage Safe Custodies",
                    Icon = icon
                };

                // The view is shown through the new WorkItem's own Workspaces collection, using a
                // ribbon window info with a literal title.
                wi.Workspaces["MainWorkspace"].Show(view, info);

                wi.Run();
                // The icon is disposed only after both Show and Run have returned.
                icon.Dispose();
            }
            else
                WorkItem.WorkItems["workitem://BusinessCore/ManageSafeCustodies"].Activate();
        }

        [Action("O:BusinessCore.ManageTasks")]
        public void OnManageTasks(object caller, object target)
        {
            var mtTarget = (ManageTasksActionTarget)target;

            // Each call adds a new unkeyed WorkItem and shows a fresh view in the main workspace;
            // the WorkItem is not run here.
            var wi = WorkItem.WorkItems.AddNew<WorkItem>();
            var view = wi.SmartParts.AddNew<LawyerDesktopView>();

            wi.Workspaces["MainWorkspace"].Show(view, new SmartPartInfo { Title = "Manage Tasks" });
        }

        [Action("O:BusinessCore.ManageAppointments")]
        public void OnManageAppointments(object caller, object target)
        {
            
        }

        #endregion

        #region Private Methods
       
        /// <summary>
        /// Only looks up the workspace registered as "MainWorkspace" on the injected WorkItem;
        /// several actions call this before showing their view.
        /// </summary>
        private IWorkspace ActivateMultitaskingView()
        {
            return WorkItem.Workspaces.Get("MainWorkspace");
        }

        #endregion
    }
}
