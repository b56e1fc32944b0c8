using System;

namespace CMS.Business.Job
{
    /// <summary>
    /// Contains the running status of a CMS scheduled job.
    /// </summary>
    [Serializable]
    public class OEScheduledJobStatus
    {
        /// <summary>
        /// The unique job name of the scheduled job.
        /// </summary>
        public string JobName { get; private set; }

        /// <summary>
        /// The next scheduled fire time of the job.
        /// Null if the job is not queued to run (not found).
        /// </summary>
        public DateTime? NextScheduledFireTimeUtc { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="jobName">The name of the scheduled job.</param>
        /// <param name="nextScheduledFireTimeUtc">The next scheduled fire time of the job in UTC if the job is scheduled to run.
        /// Pass in null if the job is not found or not scheduled to run.</param>
        public OEScheduledJobStatus( string jobName, DateTime? nextScheduledFireTimeUtc )
        {
            // Only a time with Kind set to Utc is accepted, so Local or Unspecified values throw;
            // null is allowed and means the job is not scheduled.
            if ( nextScheduledFireTimeUtc.HasValue
                && ( nextScheduledFireTimeUtc.Value.Kind != DateTimeKind.Utc ) )
            {
                throw new ArgumentException(
                    "nextScheduledFireTimeUtc must have a DateTimeKind of DateTimeKind.Utc" );
            }

            JobName = jobName;
            NextScheduledFireTimeUtc = nextScheduledFireTimeUtc;
        }
    }
}
