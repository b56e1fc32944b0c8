/*
 * Action handlers, each registered under the name in its ActionAttribute, open windows for
 * options, roles, users and groups, permissions, entity and attribute selection, logout and file
 * choice. Most handlers create a child WorkItem under the injected WorkItem, add a view to it as a
 * smart part, and show it in a named workspace. A Disposed handler on the view then disposes that
 * child WorkItem. Target objects carry the caller's inputs and receive the results, written either
 * after a modal Show returns or from a commit event. Each icon is built from a resource bitmap per
 * call and disposed after Show.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Module.Views;
using LANBEREX.SmartClient.Infrastructure.Module.UI;
using System.Linq;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.Infrastructure.Module.Properties;
using LANBEREX.Infrastructure.Interface.EventArgs;

namespace LANBEREX.SmartClient.Infrastructure.Module
{
    /// <summary>
    /// Each handler receives the invoking sender and a target. Most cast the target to a specific
    /// target type, so a target of another type throws InvalidCastException.
    /// </summary>
    public class ModuleActions
    {
        [ServiceDependency]
        public IActionCatalogService ActionCatalog { private get; set; }

        /// <summary>
        /// Parent for the child work items created per action. It also supplies the named
        /// workspaces and the authentication service.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem { private get; set; }

        [ActionAttribute("OpenOptionsView")]
        public void OpenOptionsView(object sender, object target)
        {
            // The child work item scopes the settings view so that both can be torn down together.
            WorkItem settingsWorkItem = WorkItem.WorkItems.AddNew<WorkItem>();
            SettingsView view = settingsWorkItem.SmartParts.AddNew<SettingsView>();

            Icon icon = Icon.FromHandle(IconResources.Options_32.GetHicon());

            // The window is modal, so Show returns only after it closes. Everything below runs
            // once the user is done.
            settingsWorkItem.Workspaces["ModalWindows"].Show(view,
                new WindowSmartPartInfo()
                {
                    Title = "Options",
                    Modal = true,
                    Icon = icon,
                    Location = new Point(100, 100),
                    Height = 700,
                    Width = 900
                });
            icon.Dispose();

            // The handler must be attached before the explicit Dispose below. Otherwise disposing
            // the view would leave the child work item alive.
            view.Disposed += (sender1, e1) => settingsWorkItem.Dispose();
            
            // Disposing the view raises Disposed, which in turn disposes settingsWorkItem.
            view.Dispose();
        }

        [ActionAttribute("O:Infrastructure.ManageRoles")]
        public void OnManageRoles(object sender, object target)
        {
            WorkItem workitem = WorkItem.WorkItems.AddNew<WorkItem>();
            ManageRolesView view = workitem.SmartParts.AddNew<ManageRolesView>();

            Icon icon = Icon.FromHandle(Resources.ManageRoles_16.GetHicon());

            workitem.Workspaces["ModalWindows"].Show(view,
                new WindowSmartPartInfo()
                {
                    Title = "Manage Role",
                    Modal = true,
                    Icon = icon,
                    Location = new Point(100, 100),
                    Height = 700,
                    Width = 1100
                });
            icon.Dispose();

            // The view is not disposed here. The child work item lives until something else
            // disposes the view.
            view.Disposed += (sender1, e1) => workitem.Dispose();
        }

        [ActionAttribute("O:Infrastructure.ManageSecurityEntities")]
        public void OnManageSecurityEntities(object sender, object target)
        {
            WorkItem workitem = WorkItem.WorkItems.AddNew<WorkItem>();
            SecurityEntityListView view = workitem.SmartParts.AddNew<SecurityEntityListView>();
            // ByTree is the browse mode, unlike the ByTreeSelect modes used by
            // SelectSecurityEntity.
            view.ListViewMode = ListViewModes.ByTree;

            Icon icon = Icon.FromHandle(IconResources.Employees_16.GetHicon());

            // No Modal flag is set for the main workspace. The subscription below therefore still
            // applies while the view stays open.
            workitem.Workspaces["MainWorkspace"].Show(view,
                new WindowSmartPartInfo()
                {
                    Title = "Users & Groups",
                    Icon = icon
                });
            icon.Dispose();

            view.Disposed += (sender1, e1) => workitem.Dispose();
        }

        [ActionAttribute("O:Infrastructure.CreateUser")]
        public void CreateUser(object sender, object target)
        {
            // A null target passes the cast, and the null check below skips the write-back in that
            // case.
            var seTarget = (EditSecurityEntityTarget)target;
            
            WorkItem workitem = WorkItem.WorkItems.AddNew<WorkItem>();

            SecurityEntityEditView view = workitem.SmartParts.AddNew<SecurityEntityEditView>();
            // Puts the view into user-creation mode before it is shown.
            view.CreateUser();

            Icon icon = Icon.FromHandle(IconResources.Employees_16.GetHicon());
            workitem.Workspaces["ModalWindows"].Show(view,
                new WindowSmartPartInfo()
                {
                    Title = "Create User",
                    Icon = icon,
                    Modal = true
                });
            icon.Dispose();

            if (seTarget != null)
            {
                // Runs after the modal window closes. If GetEntity returns null, the target's
                // Entity becomes null; otherwise it receives the inner entity.
                seTarget.Entity = view.GetEntity()?.Inner;
            }
            view.Disposed += (s1,s2) => workitem.Dispose();
        }

        [ActionAttribute("O:Infrastructure.CreateGroup")]
        public void CreateGroup(object sender, object target)
        {
            WorkItem workitem = WorkItem.WorkItems.AddNew<WorkItem>();

            SecurityEntityEditView view = workitem.SmartParts.AddNew<SecurityEntityEditView>();
            // Same flow as CreateUser but in group mode. Nothing is written back, since the target
            // is not read.
            view.CreateGroup();

            Icon icon = Icon.FromHandle(IconResources.Employees_16.GetHicon());
            workitem.Workspaces["ModalWindows"].Show(view,
                new WindowSmartPartInfo()
                {
                    Title = "Users & Groups",
                    Icon = icon,
                    Modal = true
                });
            icon.Dispose();

            view.Disposed += (s1, s2) => workitem.Dispose();
        }

        [ActionAttribute("O:Infrastructure.ManageACL")]
        public void ManagePermission(object sender, object target)
        {
            // The target must be a non-null ACLConfigTarget, because its members are read without
            // a null check.
            var aclTarget = (ACLConfigTarget)target;

            var icon = Icon.FromHandle(Resources.ACL_16.GetHicon());

            // The view is added to the injected WorkItem itself, not to a child. No Disposed
            // handler is wired, so its lifetime follows that WorkItem.
            var view = WorkItem.SmartParts.AddNew<ACLConfigView>();
            view.AllowEdit = aclTarget.AllowEdit;
            view.AllowAttributes = aclTarget.AllowAttributes;
            view.Attributes = aclTarget.Attributes;

            // The edit options above are copied from the target before EditResource loads the
            // resource and its operations.
            view.EditResource(aclTarget.Resource, aclTarget.Operations);
            // On commit, the resource's ACL is replaced with the committed inner data. The
            // optional OnCommitted callback then receives the committed data.
            view.ACLCommitted += (s, e) =>
            {
                aclTarget.Resource.ACL = e.Data.Inner;
                aclTarget.OnCommitted?.Invoke(e.Data);
            };

            var info = new WindowSmartPartInfo()
            {
                Title = "Manage Permissions",
                Modal = true,
                Icon = icon
            };
            WorkItem.Workspaces["ModalWindows"].Show(view, info);
            icon.Dispose();
        }

        [ActionAttribute("O:Infrastructure.SelectSecurityEntity")]
        public void SelectSecurityEntity(object sender, object target)
        {
            // The target must be a non-null SelectSecurityEntityTarget, since its flags are read
            // immediately.
            SelectSecurityEntityTarget seTarget = ((SelectSecurityEntityTarget)target);

            WorkItem workitem = WorkItem.WorkItems.AddNew<WorkItem>();
            SecurityEntityListView selectorView = workitem.SmartParts.AddNew<SecurityEntityListView>();
            // For example, MultipleSelect true gives ByTreeMultipleSelect, and false gives single
            // ByTreeSelect.
            selectorView.ListViewMode = seTarget.MultipleSelect ? ListViewModes.ByTreeMultipleSelect : ListViewModes.ByTreeSelect;
            selectorView.SetContextMode(seTarget.EntityTypeFilter);
            selectorView.ACLSelectMode = seTarget.ACLSelectMode;
            selectorView.ShowInactive = seTarget.ShowInactive;
            // An optional search runs before the window opens, so results can be listed on first
            // display.
            if (seTarget.DefaultSearchOnOpen)
            {
                selectorView.RunDefaultSearch();
            }

            // If Cast meets an item that is not a UISecurityEntity it throws. The finally block
            // still disposes the view, which triggers the work item's disposal through the handler
            // below.
            selectorView.ItemSelectionCommit += (s1, e1) =>
            {
                try
                {
                    seTarget.SelectedEntities = e1.SelectedItems.Cast<UISecurityEntity>().ToArray();
                }
                finally
                {
                    selectorView.Dispose();
                }
            };
            // Attached before Show, so a commit during the modal window tears down the child work
            // item.
            selectorView.Disposed += (s1, e1) => workitem.Dispose();

            Icon icon = Icon.FromHandle(IconResources.Employees_16.GetHicon());
            workitem.Workspaces["ModalWindows"].Show(selectorView,
                new WindowSmartPartInfo()
                {
                    Title = "Select Security Entity",
                    Modal = true,
                    Width = 300,
                    Height = 500,
                    Icon = icon
                });
            icon.Dispose();
        }

        [ActionAttribute("O:Infrastructure.EditSecurityEntity")]
        public void EditSecurityEntity(object sender, object target)
        {
            var seTarget = (EditSecurityEntityTarget)target;

            WorkItem usersWorkItem = WorkItem.WorkItems.AddNew<WorkItem>();
            
            var view = usersWorkItem.SmartParts.AddNew<SecurityEntityEditView>();
            // Attached before EditEntity and the modal Show, so the child work item is disposed
            // whenever the view is.
            view.Disposed += (s1, e1) => usersWorkItem.Dispose();
            // Target.Entity must be non-null here, because its SecurityGuid selects the entity to
            // load.
            view.EditEntity(seTarget.Entity.SecurityGuid);
            view.SelfManage = seTarget.SelfManage;
            
            Icon icon = Icon.FromHandle(IconResources.Employees_16.GetHicon());
        
            usersWorkItem.Workspaces["ModalWindows"].Show(view,
                new WindowSmartPartInfo
                {
                    Title = seTarget.Entity.Name,
                    Icon = icon,
                    Modal = true
                });
            icon.Dispose();

            // Replaces the target's entity with the view's result after the modal closes, or with
            // null when GetEntity returns null.
            seTarget.Entity = view.GetEntity()?.Inner;
        }

        [ActionAttribute("O:Infrastructure.SelectAttribute")]
        public void SelectUserAttribute(object sender, object target)
        {
            SelectAttributeTarget seTarget = ((SelectAttributeTarget)target);

            WorkItem workitem = WorkItem.WorkItems.AddNew<WorkItem>();
            AttributeListView selectorView = workitem.SmartParts.AddNew<AttributeListView>();
            // For example, MultipleSelect true gives MultipleSelector, and false gives the single
            // Selector.
            selectorView.ListViewMode = seTarget.MultipleSelect ? ListViewModes.MultipleSelector : ListViewModes.Selector;
            // The target's attribute list is passed on as the set the user chooses from.
            selectorView.Attributes = seTarget.Attributes;

            selectorView.ItemSelectionCommit += (s1, e1) =>
            {
                try
                {
                    // The same try/finally pattern as entity selection: selected items must be
                    // SecurityAttributeEntry, and the view is disposed either way.
                    seTarget.SelectedAttributes = e1.SelectedItems.Cast<SecurityAttributeEntry>().ToArray();
                }
                finally
                {
                    selectorView.Dispose();
                }
            };
            selectorView.Disposed += (s1, e1) => workitem.Dispose();

            Icon icon = Icon.FromHandle(IconResources.Employees_16.GetHicon());
            workitem.Workspaces["ModalWindows"].Show(selectorView,
                new WindowSmartPartInfo()
                {
                    Title = "Select User Attributes",
                    Modal = true,
                    Width = 300,
                    Height = 500,
                    Icon = icon
                });
            icon.Dispose();
        }

        [ActionAttribute("O:Infrastructure.Logout")]
        public void Logout(object sender, object target)
        {
            // The cast makes a target of another type throw InvalidCastException before logout is
            // attempted.
            var logoutTarget = (LogoutTarget)target;

            try
            {
                // The ?. below skips Logout when no authentication service is returned. The empty
                // catch swallows any exception from the lookup or the logout itself.
                var auth = WorkItem.Services.Get<ISmartClientAuthenticationService>();
                auth?.Logout();
            }
            catch { }
        }

        /// <summary>
        /// Looks up the workspace named MainWorkspace on the injected WorkItem each time it is
        /// read.
        /// </summary>
        private IWorkspace MainWorkspace
        {
            get { return WorkItem.Workspaces.Get("MainWorkspace"); }
        }

		[ActionAttribute("O:Infrastructure.SelectDocument")]
		public void SelectDocument(object sender, object target)
		{
			var selector_target = (SelectDocumentTarget)target;

			// Only one file can be chosen, and the dialog rejects names of files that do not
			// exist.
			var dialog = new OpenFileDialog
			{
				Multiselect = false,
				CheckFileExists = true,
			};
			// On cancel or any other result, the method returns and leaves the target unchanged.
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			// FileName holds the full path. SafeFileName holds only the file name and extension.
			selector_target.FileName = dialog.FileName;
			selector_target.SafeFileName = dialog.SafeFileName;
		}
	}
}
