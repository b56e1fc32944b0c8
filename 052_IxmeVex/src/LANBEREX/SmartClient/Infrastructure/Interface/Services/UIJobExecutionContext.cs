/*
 * Execution context for jobs run on the client. It passes every scheduling detail straight to the
 * base JobExecutionContext and adds an OnCompleted callback, which this class stores but never
 * calls.
 */
using System;
using IxmeVex.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Interface.DataTypes;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
  public class UIJobExecutionContext : IxmeVex.Infrastructure.Interface.Services.JobExecutionContext
  {
    public UIJobExecutionContext(ScheduledJobData scheduledJob, string fireInstanceId, DateTimeOffset? fireTimeUtc, DateTimeOffset? nextFireTimeUtc, DateTimeOffset? previousFireTimeUtc, bool recovering, int refireCount, DateTimeOffset? scheduledFireTimeUtc, string triggerData)
      : base(scheduledJob, fireInstanceId, fireTimeUtc, nextFireTimeUtc, previousFireTimeUtc, recovering, refireCount, scheduledFireTimeUtc, triggerData)
    {
    }

    public Action<JobExecutionResult> OnCompleted { get; set; }
  }
}
