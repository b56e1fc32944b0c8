/*
 * Installs a child work item under the root when the module is built and starts its controller on
 * Load, then replaces the handlers of seven BusinessCore actions with its own. ModuleActions first
 * removes the existing implementations of those action names from the action catalog; its methods
 * marked with Action attributes then serve the same names. Edit handlers build a work item name
 * from a fixed URI prefix plus the record ID, so a second request for the same record brings back
 * the open work item instead of creating another. Matter and client editing look up the matching
 * record in the documents database through IntegrationService.GetJalravelID before opening.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.WorkItems;
using LANBEREX.SmartClient.Infrastructure.Interface;

using LANBEREX.WebService.ServiceContracts;

using IxmeVex.BusinessCore.Client;
using IxmeVex.BusinessCore.Client.Interface.DataTypes;
using IxmeVex.BusinessCore.Client.WorkItems;
using IxmeVex.Accounting.Client.WorkItems;

namespace IxmeVex.BusinessCore.Client {
    public class Module : LANBEREX.SmartClient.BusinessCore.Module {

        /// <summary>
        /// Child work item created in the constructor; Load depends on it being set, since it is
        /// read without a null check.
        /// </summary>
        private ControlledWorkItem<ModuleController> WorkItem;

        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
            : base(rootWorkItem) {

            // The base class has already been built with the root work item, so the child is added
            // to the root's collection and lives as long as the root does.
            this.WorkItem = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
        }

        /// <summary>
        /// Adds no services beyond those registered by the base class.
        /// </summary>
        public override void AddServices() {
            base.AddServices();
        }

        public override void Load() {
            
            // Start Loading
            WorkItem.Controller.Run();
        }
    }
}
namespace IxmeVex.BusinessCore.Client {
    using System;

    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;

    using LANBEREX.SmartClient.BusinessCore;
    using LANBEREX.SmartClient.Infrastructure.Interface;

    using LANBEREX.WebService.ServiceContracts;

    using IxmeVex.BusinessCore.Client;
    using IxmeVex.BusinessCore.Client.Interface.DataTypes;
    using IxmeVex.BusinessCore.Client.WorkItems;
    using IxmeVex.Accounting.Client.WorkItems;
    using IxmeVex.Jalravel.Interface.Services;
    using LANBEREX.SmartClient.Infrastructure.Interface.Services;
    using LANBEREX.Infrastructure.Domain.Exceptions;
    using LANBEREX.Infrastructure.Interface;


    public class ModuleActions {
        /// <summary>
        /// The root workitem.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        /// <summary>
        /// Injected service that maps an ID kind ("Matter" or "Client") and ID to a documents
        /// database ID, returning null when no mapping exists.
        /// </summary>
        [ServiceDependency]
        public IIntegrationService IntegrationService { get; set; }

        [InjectionConstructor]
        public ModuleActions([ServiceDependency] WorkItem workItem) {
            // Clears any implementations already registered for the same names that the Action
            // methods below handle, covering all seven.
            IActionCatalogService catalog = workItem.Services.Get<IActionCatalogService>();
            catalog.RemoveActionImplementation("O:BusinessCore.CreateNewMatter");
            catalog.RemoveActionImplementation("O:BusinessCore.EditMatter");

            catalog.RemoveActionImplementation("O:BusinessCore.CreateNewClient");
            catalog.RemoveActionImplementation("O:BusinessCore.EditClient");
            catalog.RemoveActionImplementation("O:BusinessCore.ManageClients");

            catalog.RemoveActionImplementation("O:BusinessCore.CreateEmployee");
            catalog.RemoveActionImplementation("O:BusinessCore.EditEmployee");
        }

        [Action("O:BusinessCore.ManageClients")]
        public void ManageClients(object caller, object target) {
            // The fixed name allows a single client list at a time, and a later call only
            // activates it; creating and deleting clients are turned off in this list.
            if (!WorkItem.WorkItems.Contains("workitem://BusinessCore/ManageClients")) {
                ClientListWorkItem wi = WorkItem.WorkItems.AddNew<ClientListWorkItem>("workitem://BusinessCore/ManageClients");
                wi.AllowCreate = false;
                wi.AllowDelete = false;
                wi.Run();
            } else {
                WorkItem.WorkItems["workitem://BusinessCore/ManageClients"].Activate();
            }
        }

        #region Matter Edit Work Item

        [Action("O:BusinessCore.CreateNewMatter")]
        public void CreateMatter(object caller, object target) {
            // Arguments carry no matter ID and the work item is added without a name, so each call
            // opens a separate new matter editor.
            var wi = new MatterEditWorkItem(new MatterEditWorkItemArgs());
            this.WorkItem.WorkItems.Add(wi);
            wi.Run();
        }

        [Action("O:BusinessCore.EditMatter")]
        public void EditMatter(object caller, object target) {
            MatterEditWorkItemArgs obArgs;
            long iC1MatterID;


            // Two target forms are accepted: prepared arguments are used as given with no lookup,
            // and C1MatterID must hold a value or reading Value throws; any other target is
            // converted to a long, so 42 or "42" both give 42.
            if (target is MatterEditWorkItemArgs) {
                obArgs = target as MatterEditWorkItemArgs;
                iC1MatterID = obArgs.C1MatterID.Value;
            } else {
                iC1MatterID = Convert.ToInt64(target);

                #region OE Datbase Setup

                // A matter with no mapping, or whose mapped record is not found, is rejected with
                // a MissingDataFault exception and no work item is opened.
                int? iOEMatterID = IntegrationService.GetJalravelID("Matter", iC1MatterID);

                if (!iOEMatterID.HasValue) {
                    throw FaultUtils.CreateFaultException<MissingDataFault>(
                        new MissingDataFault(string.Format("I cannot open this Matter: it is not setup in the documents database. (C1MatterID[{0}])", iC1MatterID)));
                }

                CMS.Business.DataDriven.ICaseInfoDescriptor oeMatter
                    = CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseDescriptorById(iOEMatterID.Value);

                if (oeMatter == null) {
                    throw FaultUtils.CreateFaultException<MissingDataFault>(
                        new MissingDataFault(string.Format("I cannot open this Matter: it is not setup in the documents database. (OEMatterID[{0}])", iOEMatterID)));
                }


                // The client descriptor comes from the matter's own ClientId, so the editor
                // receives both records from the documents database.
                var oeClient = CMS.Business.Client.ClientMgmtSessionSingleton.Session.GetClientDescriptor(oeMatter.ClientId);

                obArgs = new MatterEditWorkItemArgs() {
                    C1MatterID = iC1MatterID,
                    OEClientInfoDesc = oeClient,
                    OEMatterInfoDesc = oeMatter
                };

                #endregion
            }

            // Check to see if the workitem has already been opened, otherwise create it
            string sWorkItemName = string.Format("{0}/{1}", "workitem://BusinessCore/EditMatter", iC1MatterID);
            MatterEditWorkItem wi = null;

            if (!WorkItem.WorkItems.Contains(sWorkItemName)) {
                wi = new MatterEditWorkItem(obArgs);
                WorkItem.WorkItems.Add(wi, sWorkItemName);
                wi.Run();
            } else {
                // An already open editor is brought forward; the new arguments are not passed to
                // it, apart from SelectedTab below.
                wi = (MatterEditWorkItem)WorkItem.WorkItems[sWorkItemName];
                wi.Activate();
                wi.EnsureVisible();
            }

            // The tab request applies both to a newly opened and to an already open editor.
            if (!string.IsNullOrEmpty(obArgs.SelectedTab)) {
                wi.DisplayTab(obArgs.SelectedTab);
            }
        }


        #endregion

        #region Client Edit Work Item

        [Action("O:BusinessCore.EditClient")]
        public void EditClient(object caller, object target) {
            long iClientID;
            string tabIndex = string.Empty;

            if (target is ClientEditWorkItemArgs) {
                iClientID = (target as ClientEditWorkItemArgs).C1ClientID;
                tabIndex = (target as ClientEditWorkItemArgs).SelectedTab;
            } else {
                // A plain target is converted to a 32-bit int and then widened, so IDs outside the
                // int range throw an overflow error; only prepared arguments carry a tab.
                iClientID = Convert.ToInt32(target);
            }

            string sWorkItemName = string.Format("{0}/{1}", "workitem://BusinessCore/EditClient", iClientID);
            ClientEditWorkItem wi = null;
            if (!WorkItem.WorkItems.Contains(sWorkItemName)) {
                /// Integration...
                int? iOeClientID = IntegrationService.GetJalravelID("Client", iClientID);

                CMS.Business.DataDriven.IClientInfoDescriptor oeClient = null;
                if (iOeClientID.HasValue) {
                    oeClient = CMS.Business.Client.ClientMgmtSession.Session.GetClientDescriptor(iOeClientID.Value);
                }

                wi = WorkItem.WorkItems.AddNew<ClientEditWorkItem>(sWorkItemName);
                // Run comes before EditClient, so the work item is started before the client is
                // loaded into it.
                wi.Run();
                wi.EditClient(iClientID, oeClient);

            } else {
                wi = (ClientEditWorkItem)WorkItem.WorkItems[sWorkItemName];
                wi.Activate();
                wi.EnsureVisible();
            }

            if (wi != null && !string.IsNullOrEmpty(tabIndex)) {
                wi.DisplayTab(tabIndex);
            }

        }

        [Action("O:BusinessCore.CreateNewClient")]
        public void CreateClient(object caller, object target) {
            // Added without a name, so each call opens a separate new client editor.
            ClientEditWorkItem cwi = WorkItem.WorkItems.AddNew<ClientEditWorkItem>();
            cwi.Run();
            cwi.CreateClient();
        }
        #endregion

        #region Employee Edit Work Item

        [Action("O:BusinessCore.CreateEmployee")]
        public void CreateEmployee(object caller, object target) {
            // Added without a name, so every call opens a separate new employee editor.
            EmployeeEditWorkItem cwi = WorkItem.WorkItems.AddNew<EmployeeEditWorkItem>();
            cwi.Run();
            cwi.CreateEmployee();
        }

        [Action("O:BusinessCore.EditEmployee")]
        public void EditEmployee(object caller, object target) {
            // The target must be a boxed long; a boxed int or a string fails this unboxing cast
            // with an InvalidCastException.
            long iEmployeeID = (long)target;

            string sWorkItemName = string.Format("{0}/{1}", "workitem://BusinessCore/EditEmployee", iEmployeeID);

            // One editor per employee ID; unlike the matter and client editors, an open one is
            // only activated and no tab can be selected.
            if (!WorkItem.WorkItems.Contains(sWorkItemName)) {
                EmployeeEditWorkItem ewi = WorkItem.WorkItems.AddNew<EmployeeEditWorkItem>(sWorkItemName);
                ewi.Run();
                ewi.EditEmployee(iEmployeeID);
            } else {
                WorkItem.WorkItems[sWorkItemName].Activate();
            }


        }
        #endregion

    }
}
