/*
 * Presenter for the client report view, carrying the injected distribution and job scheduler
 * services that the view calls to distribute and schedule reports.
 */
using Practices = Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using IxmeVex.Infrastructure.Interface.Services;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class IssueClientReportViewPresenter : BaseAccountingPresenter<IssueClientReportView>
    {
        [Practices::ServiceDependency]
        public IDistributionService DistributionService { get; set; }

        [Practices::ServiceDependency]
        public IJobSchedulerService JobSchedulerService { get; set; }
    }
}
