/*
 * Base presenter for accounting views that collects injected business-core, accounting and job
 * scheduler services and offers thin lookups for matters, employees, matter summaries, scheduled
 * jobs and accounting configuration. When the view is set it fetches the accounting config, runs
 * the base setup, then starts an async pre-load whose completion rethrows any error. Most lookups
 * pass straight to IBusinessCoreClientService; results returned as service contracts are
 * translated to domain entities through EntityTranslatorService before being wrapped in client
 * entities.
 */
using System;
using System.Linq;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System.Windows.Forms;
using System.Collections.Generic;
using LANBEREX.SmartClient.Infrastructure;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Library.Threading;
using System.Linq.Expressions;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using SelbeRa.SmartClient.Accounting.Interface;

namespace LANBEREX.SmartClient.Accounting
{
    public abstract class BaseAccountingPresenter<TView> : SmartClientPresenter<TView>
    {
        /// <summary>
        /// A static field of a generic class, so each closed TView type holds its own lock object,
        /// created once by the static constructor.
        /// </summary>
        static object infrastructureConfigLock = null;
        [ServiceDependency]
        public IActionCatalogService ActionCatalog { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IReportRegistryService ReportRegistryService { get; set; }

        [ServiceDependency]
        public IPrintingService PrintingService { get; set; }

        [ServiceDependency]
        public IBusinessCoreClientService ModuleServices { get; set; }

        [ServiceDependency]
        public IAccountingClientService AccountingClientServices { get; set; }

        /// <summary>
        /// Initializes static members.
        /// </summary>
        static BaseAccountingPresenter()
        {
            BaseAccountingPresenter<TView>.infrastructureConfigLock = new object();

        }

        /// <summary>
        /// Called when the view has been set.
        /// </summary>
        protected override void OnViewSet()
        {
            // load the accounting config
            this.AccountingConfig.ToString();

            // The ToString call above only forces the AccountingConfig getter so the config is
            // requested before base setup; if GetAccountingConfig returns null, that call throws
            // and this line is never reached.
            base.OnViewSet();

            // PreLoadData does no work, but running it through ExecuteAsync still routes any error
            // to PreLoadDataComplete.
            ExecuteAsync(PreLoadData, PreLoadDataComplete);
        }

        void PreLoadData(ExecutionState args)
        {

        }

        void PreLoadDataComplete(ExecutionState args)
        {
            // Rethrowing in the completion callback surfaces a background failure instead of
            // letting it pass unseen.
            if (args.Error != null) { throw args.Error; } //Observe the exception
        }



        [ServiceDependency]
        public IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService JobSchedulerService
        {
            get;
            set;
        }

        public UIScheduledJob GetScheduledJob(Guid scheduledJobId)
        {
            // Fetches the job by id from the scheduler service, translates the contract result to
            // a domain ScheduledJob, and wraps that for the UI.
            return new UIScheduledJob(this.EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.ScheduledJob>(this.JobSchedulerService.GetJob(scheduledJobId)));
        }

        public LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter GetMatterByNumber(string matterNumber)
        {
            return this.ModuleServices.GetMatterByNumber(matterNumber);
        }

        public LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter GetMatterByID(long matterID)
        {
            return this.ModuleServices.GetMatterByID(matterID);
        }

        public IList<LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter> GetMatters()
        {
            // Empty criteria and a default PageInfo are passed, so the result is whatever the
            // service returns with no filters under its default paging; each match is translated
            // to a domain Matter and rewrapped in a new FormattedMatter.
            return this.ModuleServices.FindMattersByCriteriaSet(
                  new LANBEREX.BusinessCore.Interface.DataTypes.MatterSearchCriteria(),
                  new LANBEREX.Infrastructure.Interface.PageInfo()).Select<LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter, LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter>(ma => new SmartClient.BusinessCore.BusinessEntities.FormattedMatter(this.EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Matter>(ma))).ToList();
        }

        public LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee GetEmployeeByUserName(string userName)
        {
            return this.ModuleServices.GetEmployeeByUserName(userName);
        }

        public LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee GetEmployeeByUserID(long userId)
        {
            return this.ModuleServices.GetEmployeeByUserID(userId);
        }

        public LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee GetEmployeeByID(long employeeId)
        {
            return this.ModuleServices.GetEmployeeByID(employeeId);
        }

        public virtual SummarisedFormattedMatter GetMatterSummary(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter matter)
        {
            // matter must not be null; null is returned when the service has no summary for its
            // MatterID, otherwise the matter's inner entity is paired with the summary.
            var summary = AccountingClientServices.GetMatterSummary(matter.MatterID);

            if (summary == null)
                return null;

            return new SummarisedFormattedMatter(matter.Inner, summary);
        }

        public LANBEREX.Accounting.Interface.Configuration.AccountingConfig AccountingConfig
        {
            // Nothing is cached here: each read calls GetAccountingConfig again, including the
            // read made in OnViewSet.
            get { return AccountingClientServices.GetAccountingConfig(); }
        }

        public LANBEREX.Accounting.Interface.Configuration.OfficeSurchargeConfig OfficeSurchargeConfig
        {
            get
            {
                // Likewise requested from the accounting client service on every read.
                return this.AccountingClientServices.GetOfficeSurchargeConfig();
            }
        }

    }
}
