using System;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Presenter of the apply-interest screen: shows a saved run's criteria, applies interest to the
    /// matters the criteria find, and saves the run as a scheduled accounting event job.
    /// </summary>
    public class ApplyInterestViewPresenter : BaseAccountingPresenter<ApplyInterestView>
    {
        public void LoadEventData(ApplyInterestEvent aEvent)
        {
            View.OnUpdateView(aEvent.EventInfo.Criteria);
        }

        /// <summary>Applies interest on a worker thread; onComplete gets the result, or the error.</summary>
        public void ApplyAll(ApplyInterestTargetCriteria criteria, Action<ApplyInterestResult, Exception> onComplete)
        {
            ApplyInterestResult result = null;
            ExecuteAsync(state => result = AccountingService.ApplyInterest(criteria),
                         state => onComplete(result, state.Error));
        }

        public void ScheduleJob(UIScheduledJob job, ApplyInterestTargetCriteria criteria)
        {
            job.ExecutesOnUI = true;
            var aEvent = new ApplyInterestEvent();
            aEvent.EventInfo.Criteria = criteria;
            var jobData = new AccountingEventJobData
            {
                EventType = AccountingEventType.ApplyInterest,
                GroupID = null,
                UserID = BDIdentity.GetCurrent().UserID,
                EventData = aEvent.GetState()
            };

            var scheduledJob = EntityTranslatorService.Translate<ScheduledJobData>(job.Inner);
            scheduledJob.JobData = SerializationUtils.ToJson(jobData);
            job.ScheduledJobID = JobSchedulerService.CreateOrUpdateJob(scheduledJob, true, false);
        }
    }
}
