using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;

namespace CMS.Business.Job
{
    /// <summary>
    /// Type is read-only. Each scheduled job can turn into several Quartz job and trigger pairs.
    /// </summary>
    public interface IOEScheduledJobFactory
    {
        String Type
        {
            get;
        }

        /// <summary>
        /// Create Quartz jobs to be scheduled on the Quartz server.
        /// </summary>
        List<QuartzJobAndTrigger> CreateQuartzJobs(IOEScheduledJob scheduledJob);

        /// <summary>
        /// Retrieve scheduled jobs.
        /// </summary>
        List<IOEScheduledJob> GetJobs();
    }
}
