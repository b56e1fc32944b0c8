using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using System;

namespace IxmeVex.Infrastructure.Client.Interface.Services
{
    /// <summary>
    /// An interface for a service that assists in the scheduling and execution of jobs.
    /// </summary>
    public interface IJobSchedulerUIService
    {
        /// <summary>
        /// Modifies an existing job.
        /// </summary>
        /// <param name="job">The job to modify.</param>
        void Modify(ScheduledJobData job);

        /// <summary>
        /// Executes a job with a given context.
        /// </summary>
        /// <param name="context">The context for the job to executed with.</param>
        void Execute(UIJobExecutionContext context);

        /// <summary>
        /// Executes a stored job.
        /// </summary>
        /// <param name="jobId">The unique id of the job to execute.</param>
        void Execute(Guid jobId);

        /// <summary>
        /// Retrieves the name of a job that has been scheduled.
        /// </summary>
        /// <param name="job">The job that was scheduled.</param>
        /// <returns>The name of the job that was compiled at the time that it was retrieved.</returns>
        string GetDisplayName(UIScheduledJob job);

        /// <summary>
        /// Checks if a job can be executed.
        /// </summary>
        /// <param name="jobId">The id of the job to execute.</param>
        /// <returns>True if this job can be executed, and false if not.</returns>
        bool CanExecute(Guid jobId);

        /// <summary>
        /// Registers a type of Job Handler with the local scheduling system.
        /// </summary>
        /// <typeparam name="TJobHandler">The job handler to register.</typeparam>
        /// <param name="jobName">The name of the job that that this handler is responsible for.</param>
        void RegisterJobHandler<TJobHandler>(string jobName) where TJobHandler : IScheduledJobUIHandler;
    }
}
