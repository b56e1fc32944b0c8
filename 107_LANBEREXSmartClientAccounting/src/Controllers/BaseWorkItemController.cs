/*
 * Common base for this module's work item controllers. It exposes the accounting, business core
 * and entity translator services, which the CompositeUI container injects through the
 * ServiceDependency setters when the controller is built up. It also offers a helper that derived
 * controllers use to look up the main workspace.
 */
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public abstract class BaseWorkItemController : WorkItemController
    {
        private IAccountingService accountingService;

        [ServiceDependency]
        public IAccountingService AccountingService
        {
            get
            {
                return accountingService;
            }
            set
            {
                accountingService = value;
            }
        }

        private IBusinessCoreService _businessCoreService;

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService
        {
            get { return _businessCoreService; }
            set { _businessCoreService = value; }
        }

        private IEntityTranslatorService entityTranslatorService;
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService
        {
            get { return this.entityTranslatorService; }
            set { this.entityTranslatorService = value; }
        }


        /// <summary>
        /// Only looks up the workspace registered as "MainWorkspace" in this WorkItem; it does not
        /// show or activate anything itself.
        /// </summary>
        protected IWorkspace ActivateMultitaskingView()
        {
            return WorkItem.Workspaces.Get("MainWorkspace");
        }

    }
}
