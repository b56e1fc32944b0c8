/*
 * Contract for reporting named queue counts, feature use per user, average feature durations and
 * activity use.
 */
using System.Collections.Generic;

namespace CMS
{
    public interface IMetricsService
    {
        void UpdateQueueState(Dictionary<string, int> queueState);

        void IncrementFeatureUsage(string featureName, long userId);

        void UpdateAverageDurationGauge(string featureName, double value);

        void UpdateActivityUsage(string activityName);
    }
}
