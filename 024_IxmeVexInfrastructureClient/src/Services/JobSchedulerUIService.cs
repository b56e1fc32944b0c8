/*
 * Routes scheduled jobs to UI-side handlers registered by job name, creating one handler instance
 * per handler type on first use and adding it to the WorkItem. Jobs flagged to execute on the UI
 * run through their handler, with a completion callback that reports the result to the job
 * scheduler service; other jobs are passed to that service. Exceptions thrown while a handler
 * starts are reported as failed results. The injected properties must be set, and handlers
 * registered, before jobs are modified, executed or named.
 */
using System;
using System.Collections.Concurrent;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Infrastructure.Client.Interface.Services;
using IxmeVex.Infrastructure.Interface.Services;

namespace IxmeVex.Infrastructure.Client.Services
{
    public class JobSchedulerUIService : IJobSchedulerUIService
    {
        [ServiceDependency]
        public IJobSchedulerService JobSchedulerService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        /// <summary>
        /// Maps job name to handler type; registering a name again replaces its type.
        /// </summary>
        private ConcurrentDictionary<string, Type> _jobHandlers;

        /// <summary>
        /// Holds one instance per handler type, so job names registered with the same type share
        /// one handler.
        /// </summary>
        private readonly ConcurrentDictionary<Type, IScheduledJobUIHandler> _handlerInstances = new ConcurrentDictionary<Type, IScheduledJobUIHandler>();

        public JobSchedulerUIService()
        {
            _jobHandlers = new ConcurrentDictionary<string, Type>();
        }


        public void Modify(LANBEREX.Infrastructure.Interface.DataTypes.ScheduledJobData jobData)
        {
            var handler = GetHandler(jobData.JobName);
            // Translates the transfer data into a domain job and wraps it for the UI handler.
            var job = new UIScheduledJob(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.ScheduledJob>(jobData));
            handler.Modify(job);
        }

        /// <summary>
        /// Executes the job handler logic.
        /// Contains try catches over code that has it's own try catches as upstream causes were proving difficult to debug, e.g.Timers rethrowing an exception that we can't probe etc.
        /// </summary>
        public void Execute(UIJobExecutionContext context)
        {
            // Resolved outside the try, so an unregistered job name throws NotSupportedException
            // to the caller instead of being reported as a failure.
            var handler = GetHandler(context.ScheduledJob.JobName);
            try
            {
                // The caller's callback is captured before being replaced; reading
                // context.OnCompleted inside the wrapper would make it call itself.
                var onComplete = context.OnCompleted;
                context.OnCompleted = result =>
                {
                    JobSchedulerService.ReportResult(context.ScheduledJob.ScheduledJobID, result);
                    if (onComplete != null) 
                    { 
                        onComplete(result);
                    }
                };

                handler.Execute(context);
            }
            catch (Exception ex)
            {
                // Only exceptions thrown synchronously by handler.Execute reach here, and the
                // caller's own callback is not invoked on this path.
                var result = new JobExecutionResult { Succeeded = false, Message = ex.Message };
                JobSchedulerService.ReportResult(context.ScheduledJob.ScheduledJobID, result);
            }
        }

        public void Execute(Guid jobId)
        {
            var job = JobSchedulerService.GetJob(jobId);
            if (job.ExecutesOnUI)
            {
                var handler = GetHandler(job.JobName);
                try
                {
                    // Each manual run gets a fresh Guid string and the current UTC time as its
                    // start.
                    var context = new UIJobExecutionContext(job, Guid.NewGuid().ToString(), DateTimeOffset.UtcNow, job.NextRunTime, job.LastCompletedOn, false, 0, null, job.TriggerData)
                    { 
                        OnCompleted = result =>  JobSchedulerService.ReportResult(jobId, result) 
                    };
                    handler.Execute(context);
                }
                catch (Exception ex)
                {
                    var result = new JobExecutionResult { Succeeded = false, Message = ex.Message };
                    JobSchedulerService.ReportResult(jobId, result);
                }
 
            }
            else 
            {
                // Jobs that do not execute on the UI are handed to the scheduler service without a
                // local handler.
                JobSchedulerService.Execute(jobId);
            }
        }

        public string GetDisplayName(UIScheduledJob job)
        {
            try
            {
                // Any exception, including an unregistered job name, falls back to the raw job
                // name.
                return GetHandler(job.JobName).GetDisplayName(job);
            }
            catch(NotSupportedException) 
            { 
                return job.JobName;
            }
            catch { return job.JobName; }
        }

        public void RegisterJobHandler<TJobHandler>(string jobName) where TJobHandler : IScheduledJobUIHandler
        {
            _jobHandlers[jobName] = typeof(TJobHandler);
        }

        private IScheduledJobUIHandler GetHandler(string jobName)
        {
            Type handlerType = null;
            if (!_jobHandlers.TryGetValue(jobName, out handlerType))
            {
                throw new NotSupportedException(string.Format("Job Type '{0}' is not recognised by any registered job handler", jobName));
            }

            // Under concurrent first calls the factory can run more than once for a type; only one
            // result is stored and returned.
            return _handlerInstances.GetOrAdd(handlerType, t =>
            {
                // Handler types need a public parameterless constructor; otherwise GetConstructor
                // returns null and Invoke fails.
                var handler = (IScheduledJobUIHandler)t.GetConstructor(Type.EmptyTypes).Invoke(null);
                // The new handler joins the WorkItem's items before it is cached and returned.
                WorkItem.Items.Add(handler);
                return handler;
            });
        }

        public bool CanExecute(Guid jobId)
        {
            // A suspended job, or a FaultException from fetching it, yields false; any other
            // exception is rethrown.
            try
            {
                var job = JobSchedulerService.GetJob(jobId);
                if (job.Suspended) 
                {
                    return false; 
                }
            }
            catch (System.ServiceModel.FaultException)
            {
                return false;
            }
            catch { throw; }

            return true;
        }
    }
}
