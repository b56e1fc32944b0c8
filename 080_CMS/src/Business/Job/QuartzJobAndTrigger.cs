/*
 * Holds one Quartz job detail together with the trigger that fires it. A job factory returns these
 * pairs, and ScheduledJobMgmtSession passes each one to IScheduler.ScheduleJob.
 */
using Quartz;

namespace CMS.Business.Job
{
    public class QuartzJobAndTrigger
    {
        public IJobDetail JobDetail { get; private set; }
        public ITrigger Trigger { get; private set; }
        public QuartzJobAndTrigger(IJobDetail jobDetail, ITrigger trigger)
        {
            JobDetail = jobDetail;
            Trigger = trigger;
        }
    }
}
