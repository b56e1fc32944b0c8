/*
 * Presents the scheduled jobs list and forwards user actions to the job scheduler services. Pages
 * of jobs load off the UI thread, and each returned record becomes a display item named by its
 * handler. Run, modify, delete and suspend actions go either to the local UI service, which hosts
 * handlers in the client, or to the server-side scheduler service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Infrastructure.Client.Interface.Services;

namespace IxmeVex.Infrastructure.Client.Views
{
    public class ScheduledJobsViewPresenter : SmartClientPresenter<IScheduledJobsView>
    {
        [ServiceDependency]
        public IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService JobSchedulerService { get; set; }

        [ServiceDependency]
        public IxmeVex.Infrastructure.Client.Interface.Services.IJobSchedulerUIService JobSchedulerUIService { get; set; }

        private IPagedList<UIScheduledJob> pagedResults;

        public async void LoadJobs(IxmeVex.Infrastructure.Interface.Services.ScheduledJobCriteria criteria, PageInfo pageInfo)
        {
            try
            {
                // The service query and the per-row translation run on the thread pool; after the
                // await, execution returns to the caller's synchronization context, so when
                // LoadJobs starts on the UI thread the view is updated there.
                pagedResults = await System.Threading.Tasks.Task.Run(() => new ItemTrackingList<UIScheduledJob>(PagedListBuilder.Build(JobSchedulerService.FindJobs(criteria, pageInfo), jd =>
                {
                    var job = new UIScheduledJob(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.ScheduledJob>(jd));
                    // GetDisplayName never throws, so a job without a registered handler still
                    // loads and shows its job name.
                    job.DisplayName = JobSchedulerUIService.GetDisplayName(job);
                    return job;

                })));                
                View.OnUpdateData(pagedResults);
            }
            catch (Exception ex)
            {
                // Any failure from the query, the translation or the view update is shown as a
                // message box instead of escaping the async void method.
                ShowMessageDialog(ex.Message, "Scheduled Jobs", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }
     

        public void ModifyJob(UIScheduledJob selected)
        {
            JobSchedulerUIService.Modify(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Interface.DataTypes.ScheduledJobData>(selected.Inner));
        }

        public void DeleteJobs(IList<UIScheduledJob> selected)
        {
            selected.Select(j => j.ScheduledJobID).ForEach(id => JobSchedulerService.Delete(id));
        }


        public void RunNow(UIScheduledJob job)
        {
            if (job == null) return;
            // UI-flagged jobs run locally through the UI service, which fetches the job again and
            // checks the flag on the service's copy.
            if (job.ExecutesOnUI)
                JobSchedulerUIService.Execute(job.ScheduledJobID);
            else
                JobSchedulerService.Execute(job.ScheduledJobID);
        }

        public void SuspendResume(UIScheduledJob[] jobs, bool suspend)
        {
            foreach (var job in jobs)
            {
                // The service takes an enable flag, so it receives the inverse: suspend true
                // passes false and disables the job.
                JobSchedulerService.EnableDisableJob(job.ScheduledJobID, !suspend);
            }
        }
    }
}
