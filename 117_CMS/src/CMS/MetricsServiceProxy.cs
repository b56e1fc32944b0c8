/*
 * Puts the metrics service behind a config switch. The lazily created singleton reads
 * cms.metrics.enabled once. Only when that is true does it fetch MetricsService.Instance, whose
 * static constructor starts the metrics server. Each interface method forwards through a
 * null-conditional call, so with metrics disabled every call does nothing. Start reads the
 * singleton only to force this setup early.
 */
using System;
using System.Collections.Generic;
using CMS.Config;

namespace CMS
{
    public class MetricsServiceProxy : IDisposable, IMetricsService
    {
        /// <summary>
        /// Static and assigned only by the constructor when enabled; it stays null otherwise, which
        /// makes each forwarded call a no-op.
        /// </summary>
        private static MetricsService service;
        private bool enabled = false;

        private static MetricsServiceProxy proxy;
        public static MetricsServiceProxy MetricsServiceSession
        {
            get
            {
                if (proxy == null)
                {
                    proxy = new MetricsServiceProxy();
                }
                return proxy;
            }
        }
        private MetricsServiceProxy()
        {
            // Defaults to false, so a missing key leaves metrics off.
            enabled = CMSConfigurationSettings.GetConfigBoolean("cms.metrics.enabled", false);

            if (enabled)
            {
                service = MetricsService.Instance;
            }
        }

        public void UpdateQueueState(Dictionary<string, int> queueState)
        {
            service?.UpdateQueueState(queueState);
        }

        public void IncrementFeatureUsage(string featureName, long userId)
        {
            service?.IncrementFeatureUsage(featureName, userId);
        }

        public void UpdateAverageDurationGauge(string featureName, double value)
        {
            service?.UpdateAverageDurationGauge(featureName, value);
        }

        public void UpdateActivityUsage(string activityName)
        {
            service?.UpdateActivityUsage(activityName);
        }

        public void Dispose()
        {
            service?.Dispose();
        }

        public void Start()
        {
            var dummy = MetricsServiceSession;
        }
    }
}
