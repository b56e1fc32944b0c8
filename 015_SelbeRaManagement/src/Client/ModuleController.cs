/*
 * Sets up the management module on the client when it starts: it makes sure a system monitoring
 * service is registered on the root work item and, unless running as the scheduler service, adds
 * the System Administration ribbon page and wires its buttons to commands. Which buttons work
 * depends on the current user. The user named admin gets both buttons, a user granted the
 * view-current-users permission gets only the current users list, and anyone else gets nothing.
 * Each of the two command handlers opens its view in a new child work item shown in the main
 * workspace.
 */
using System;
using DevExpress.XtraBars;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using SelbeRa.Management.Client.Views;
using SelbeRa.Management.Interface.Security;

namespace SelbeRa.Management.Client {
    ///<Summary>
    /// UserAdminModuleController
    ///</Summary>
    public class ModuleController: LANBEREX.SmartClient.Infrastructure.Library.ModuleController {
        ///<Summary>
        /// Responds to launch event
        ///</Summary>
        public override void Run() {
            // Services are added before the scheduler check so they exist even when no ribbon or
            // views are built.
            this.AddServices();

            // In the scheduler service no ribbon, toolbar or views are created; only the services
            // above are added.
            if (!this.IsSchedulerService) {
                this.ExtendMenu();
                this.ExtendToolStrip();
                this.AddViews();
            }
        }

        ///<Summary>
        /// Registers common services on the root
        ///</Summary>
        private void AddServices() {
            // Registers the monitoring service at the relative address only when the root work
            // item does not already hold one, so an existing registration is kept.
            if (!this.WorkItem.RootWorkItem.Services.Contains(typeof(ISystemMonitoringService))) {
                SpringServiceUtils.RegisterService<ISystemMonitoringService>(new Uri("3.2.9" + @"/systemmonitor", UriKind.Relative),
                this.WorkItem.RootWorkItem);
            }

            this.RegisterTranslators();
            this.RegisterReports();
        }

        ///<Summary>
        /// Adds client-side menu options
        ///</Summary>
        private void ExtendMenu() {
            RibbonContributions buttons = this.WorkItem.Items.AddNew<RibbonContributions>();

            string userName = string.Empty;
            // if there is a current user
            if (LANBEREX.Infrastructure.Security.BDIdentity.GetCurrent() != null &&
                LANBEREX.Infrastructure.Security.BDIdentity.GetCurrent().User != null) {
                userName = LANBEREX.Infrastructure.Security.BDIdentity.GetCurrent().User.UserName;
            }

            // The comparison ignores case, so "Admin" or "ADMIN" also count; with no current
            // identity or user, userName stays empty and this is false.
            bool isCurrentUserAdmin = string.Compare(userName, "admin", true) == 0;
            // Builds a permission that asks only for ViewCurrentUsers and checks whether the
            // current user is granted it.
            bool canViewCurrentUsers = new SystemAdminPermission() { ViewCurrentUsers = true}.IsGranted();

            // A user who is neither admin nor granted the permission gets no ribbon page and no
            // command invokers.
            if (isCurrentUserAdmin || canViewCurrentUsers) {
                RegisterAndExtendMenu(this.WorkItem.RootWorkItem, "SystemAdminRibbonGroups", buttons.systemAdminRibbonPage);
                WorkItem.Commands["Management.ViewCurrentUsers"].AddInvoker(buttons.viewCurrentUsersBarButton, "ItemClick");

                // Only the admin user gets the operations monitor command; a user with just the
                // permission sees the page with the operations button hidden.
                if (isCurrentUserAdmin) {
                    WorkItem.Commands["Management.OpenOperationsMonitor"].AddInvoker(buttons.operationsBarButtonItem, "ItemClick");
                } else {
                    buttons.operationsBarButtonItem.Visibility = BarItemVisibility.Never;
                }
            }
        }

        private void ExtendToolStrip() {
        }

        ///<Summary>
        /// Adds and displays initial views and UI Components
        ///</Summary>
        private void AddViews() {
        }

        ///<Summary>
        /// Registers translators with entity translator service
        ///</Summary>
        private void RegisterTranslators() {
            IEntityTranslatorService entityTranslatorService =
                this.WorkItem.Services.Get<IEntityTranslatorService>();
        }

        ///<Summary>
        /// Registers reports
        ///</Summary>
        private void RegisterReports() {
            IReportRegistryService reportRegistryService =
                this.WorkItem.Services.Get<IReportRegistryService>();
        }

        #region Event Handlers
        ///<Summary>
        /// Receive notification of the ViewCurrentUsers command
        ///</Summary>
        [CommandHandler("Management.ViewCurrentUsers")]
        public void OnViewCurrentUsers(Object sender, EventArgs e) {
            // Each invocation creates a fresh child work item and view, so repeated clicks show
            // another instance rather than reusing one.
            WorkItem tempWorkItem = this.WorkItem.WorkItems.AddNew<WorkItem>();

            UserListView userListView = tempWorkItem.SmartParts.AddNew<UserListView>();

            tempWorkItem.Workspaces["MainWorkspace"].Show(userListView, new RibbonWindowSmartPartInfo("Current Users", string.Empty));
        }

        [CommandHandler("Management.OpenOperationsMonitor")]
        public void OnOpenOperationsMonitor(Object sender, EventArgs e) {
            WorkItem tempWorkItem = this.WorkItem.WorkItems.AddNew<WorkItem>();

            OperationsListView userListView = tempWorkItem.SmartParts.AddNew<OperationsListView>();

            tempWorkItem.Workspaces["MainWorkspace"].Show(userListView, new RibbonWindowSmartPartInfo("Operations Monitor", string.Empty));
        }
        #endregion EventHandlers
    }
}
