/*
 * Keeps scheduled jobs in the oe_scheduled_job table and in a Quartz scheduler in step. Startup
 * phase 1 creates the data session. Phase 2 runs only when the cms.appointment.reminder.sms
 * setting is true: it registers the SMS reminder factory, starts the scheduler and schedules every
 * job the factory loads. Create, update and delete write the table first, then add, replace or
 * remove the Quartz job named "type-id", looking up the factory by the job's type. When the
 * setting is off, no factory is registered and no scheduler exists, so the scheduler steps are
 * skipped and only the table changes.
 */
using System;
using System.Collections.Generic;
using Quartz;
using CMS.Business.Util;
using CMS.Config;
using CMS.Business.Exceptions;

namespace CMS.Business.Job
{
    public class ScheduledJobMgmtSession : AMgmtSession
    {
        private IScheduler _scheduler = null;
        private OEScheduledJobDataSession _dataSession = null;
        /// <summary>
        /// Maps a job type string to its factory; jobs whose type has no entry are stored but never
        /// scheduled.
        /// </summary>
        private Dictionary<string, IOEScheduledJobFactory> _factoryTypeToFactories = new Dictionary<string,IOEScheduledJobFactory>();
        public override bool ComponentStartupPhase1()
        {
            _dataSession = new OEScheduledJobDataSession();
            return true;
        }

        public override bool ComponentStartupPhase2()
        {
            // The setting defaults to false, so reminder scheduling stays off unless it is present
            // and true.
            if (!CMSConfigurationSettings.GetConfigBoolean("cms.appointment.reminder.sms",false))
            {
                return true;
            }

            _factoryTypeToFactories.Add(AppointmentSMSReminderUtil.JobType,new SMSAppointmentReminderScheduledJobFactory());
           
            if (_factoryTypeToFactories.Count > 0)
            {
                ISchedulerFactory schedFact = new Quartz.Impl.StdSchedulerFactory();
                // GetScheduler and Start are waited on synchronously with Result and Wait, so both
                // finish before any job is added.
                _scheduler = schedFact.GetScheduler().Result;
                _scheduler.Start().Wait();

                PriomeScheduledJobs();
            }
            return true;
        }

        /// <summary>
        /// An exception from a factory, or from scheduling one job, stops the remaining jobs from
        /// being scheduled. It is logged and swallowed, so startup still succeeds.
        /// </summary>
        private void PriomeScheduledJobs()
        {
            try
            {
                foreach (var factory in _factoryTypeToFactories.Values)
                {
                    var jobs = factory.GetJobs();
                    CMSLogger.Logger.InfoFormat("Scheduled job factory {0} retrieved {1} jobs", factory.Type,jobs.Count);
                    foreach (var job in jobs)
                    {
                        AddToScheduler(job);
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Builds the same "type-id" name as SMSAppointmentReminderScheduledJobFactory; deleting a
        /// name Quartz does not hold simply returns false.
        /// </summary>
        private void RemoveFromScheduler(string jobType,int jobId)
        {
            var jobNameKey = String.Format("{0}-{1}", jobType,jobId);
            _scheduler.DeleteJob(new JobKey(jobNameKey)).Wait();
        }

        /// <summary>
        /// Replaces the Quartz job rather than editing it. The old job is deleted by name and the
        /// factory builds new ones from the updated data, so a reminder that is now expired or has
        /// lost its appointment ends up unscheduled.
        /// </summary>
        private void UpdateInScheduler(IOEScheduledJob job)
        {
            var jobNameKey = String.Format("{0}-{1}", job.Type, job.ID);
            if (!_factoryTypeToFactories.ContainsKey(job.Type))
            {
                //ignore
                return;
            }

            var factory = _factoryTypeToFactories[job.Type];
            var deleted = _scheduler.DeleteJob(new JobKey(jobNameKey)).Result;

            var quartzJobs = factory.CreateQuartzJobs(job);
            foreach (var q in quartzJobs)
            {
                _scheduler.ScheduleJob(q.JobDetail, q.Trigger).Wait();
            }
        }

        /// <summary>
        /// The factory may return no pairs, for example for an expired reminder, in which case
        /// nothing is scheduled.
        /// </summary>
        private void AddToScheduler(IOEScheduledJob job)
        {
            var jobNameKey = String.Format("{0}-{1}", job.Type, job.ID);
            if (!_factoryTypeToFactories.ContainsKey(job.Type))
            {
                //ignore
                return;
            }

            var factory = _factoryTypeToFactories[job.Type];
            var quartzJobs = factory.CreateQuartzJobs(job);
            foreach (var q in quartzJobs)
            {
                _scheduler.ScheduleJob(q.JobDetail,q.Trigger).Wait();
            }
           
        }
      
        /// <summary>
        /// Stops Quartz only if phase 2 created it.
        /// </summary>
        public override bool ComponentShutdown()
        {
            if (_scheduler != null)
            {
                _scheduler.Shutdown().Wait();
            }
            return true;
        }

        /// <summary>
        /// Get the ScheduledJob for the given id
        /// </summary>
        /// <param name="jobId"></param>
        /// <returns></returns>
        public IOEScheduledJob GetJob(int jobId)
        {
            try
            {
                return _dataSession.GetJob(jobId);
            }
            catch (Exception ex)
            {
                var emsg = "Failed to get scheduled job for id " + jobId.ToString();
                CMSLogger.Logger.Error(emsg,ex);
                throw new CMSException(emsg,ex);
            }
        }

        /// <summary>
        /// The row is deleted before the Quartz job. If removing the Quartz job then fails, the row
        /// is already gone and the error surfaces as CMSException.
        /// </summary>
        public void DeleteScheduledJob(string jobType,int jobId)
        {
            try
            {
                _dataSession.DeleteJob(jobId);
                if (_scheduler != null)
                {
                    RemoveFromScheduler(jobType, jobId);
                }
            }
            catch (Exception ex)
            {
                var emsg = "Failed to delete scheduled job for id " + jobId.ToString();
                CMSLogger.Logger.Error(emsg,ex);
                throw new CMSException(emsg,ex);
            }
        }

        /// <summary>
        /// A null job throws ArgumentNullException directly; any later failure is logged and
        /// rethrown as CMSException wrapping the original exception.
        /// </summary>
        public void UpdateScheduledJob(IOEScheduledJob job)
        {
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }

            try
            {
                _dataSession.Update(job);

                //remove any related jobs
                UpdateInScheduler(job);
            }
            catch (Exception ex)
            {
                var emsg = "Failed to update scheduled job for id " + job.ID.ToString();
                CMSLogger.Logger.Error(emsg,ex);
                throw new CMSException(emsg,ex);
            }
        }

        public void CreateScheduledJob(IOEScheduledJob job)
        {
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }

            try
            {
                // -1 marks a job without an id. It gets the next value from UidGenerater before
                // the insert, and the caller's job object carries that id afterwards.
                if (job.ID == -1)
                {
                    job.ID = UidGenerater.Instance.Next;
                }
                _dataSession.Create(job);
                // Scheduling follows the insert, so a scheduling failure leaves the row stored and
                // surfaces as CMSException.
                AddToScheduler(job);
            }
            catch (Exception ex)
            {
                var emsg = "Failed to create scheduled job";
                CMSLogger.Logger.Error(emsg, ex);
                throw new CMSException(emsg, ex);
            }

        }


        public List<OEScheduledJobStatus> GetJobStatuses()
        {
            var statuses = new List<OEScheduledJobStatus>();

            return statuses;
        }

        public override string Name
        {
            get { return "ScheduledJobMgmtSession"; }
        }
    }
}
