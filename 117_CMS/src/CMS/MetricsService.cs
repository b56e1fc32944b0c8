using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using CMS.Business.Util;
using CMS.Config;
using Prometheus;

namespace CMS
{
    /// <summary>
    /// Static state lives in the static constructor. When the port is taken or startup fails,
    /// metricServer stays null and every update method returns early.
    /// </summary>
    public class MetricsService : IDisposable, IMetricsService
    {
        private static MetricServer metricServer;
        private static readonly Counter featureUsageCounter;
        private static readonly Counter activityUsageCounter;
        private static readonly Gauge avgDurationGauge;
        private static readonly Gauge queueItems;

        private static Dictionary<string, Counter> counters = new();
        private static Dictionary<string, Gauge> gauges = new();

        /// <summary>
        /// Must be read before IsPortAvailable. The port is fixed for the life of the process.
        /// </summary>
        private static int PORT = 9092;

        /// <summary>
        /// The check is not locked, so two threads can each build an instance. The metric state is
        /// static, so it is shared either way.
        /// </summary>
        internal static MetricsService Instance
        {
            get
            {
                if (instance == null)
                    instance = new MetricsService();

                return instance;
            }
        }

        private static MetricsService instance;

        static MetricsService()
        {
            // Get the pos from configuration, port by default equals 9092
            PORT = CMSConfigurationSettings.GetConfigInt("cms.metrics.port", 9092);

            // Check if the port is available
            if (IsPortAvailable(PORT))
            {
                try
                {
                    // Start the HTTP server to expose metrics
                    metricServer = new MetricServer(port: PORT, url: "metrics/");
                    metricServer.Start();

                    SuppressDefaultMetricOptions offSwitch = new SuppressDefaultMetricOptions()
                    {
                        SuppressDebugMetrics = true
                    };

                    // Suppress the default metrics
                    Metrics.SuppressDefaultMetrics(offSwitch);

                    CMSLogger.Logger.Info($"Metrics service started on port {PORT}");
                    // Define Metrics
                    Metrics.DefaultRegistry.SetStaticLabels(new Dictionary<string, string>() { { "serviceName", "CMS" } });
                    featureUsageCounter = GetOrCreateCounter("talbevel_feature_usage_total", "A count of server side method calls by feature", new string[] { "feature" });
                    avgDurationGauge = GetOrCreateGauge("talbevel_avg_duration_seconds", "The average length of server side method calls by feature", new string[] { "feature" });
                    queueItems = GetOrCreateGauge("talbevel_queue_total", "Number of items in the search queue by type and priority", new string[] { "itemType", "priority" });
                    activityUsageCounter = GetOrCreateCounter("talbevel_workflow_activity_usage_total", "Number of uses of specific workflow activities by type", new string[] { "activity" });
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error($"Error starting metrics service: {ex}");
                }
            }
        }

        public void UpdateQueueState(Dictionary<string, int> queueState)
        {
            if (metricServer == null)
            {
                CMSLogger.Logger.Warn($"Metrics service is not running. Queue State will not be recorded.");
                return;
            }
            // Takes a snapshot of the label pairs already exported. Any pair not reported again in
            // this update is set to zero below.
            var previousQueueState = queueItems.GetAllLabelValues().ToList();
            foreach (var queueItem in queueState)
            {
                // Keys must look like "modelId_priority". Text before the first underscore is the
                // type, and the rest is the priority, so "12_high_x" gives "12" and "high_x". A
                // key with no underscore throws here.
                var firstUnderscorePos = queueItem.Key.IndexOf('_');
                var modelId = queueItem.Key.Substring(0, firstUnderscorePos);
                var priority = queueItem.Key.Substring(firstUnderscorePos + 1);

                queueItems.WithLabels(modelId, priority).Set(queueItem.Value);

                // First() and Last() are the two label values, itemType and priority.
                var existingItem = previousQueueState.FirstOrDefault(l => l.First() == modelId && l.Last() == priority);

                if (existingItem != null)
                {
                    previousQueueState.Remove(existingItem);
                }
            }

            // Any remaining queue items have been cleared from the queue since the last update - reset them to zero
            foreach (var item in previousQueueState)
            {
                queueItems.WithLabels(item.First(), item.Last()).Set(0);
            }
        }

        public void IncrementFeatureUsage(string featureName, long userId)
        {
            if (metricServer == null)
            {
                CMSLogger.Logger.Warn($"Metrics service is not running. Feature usage will not be incremented.");
                return;
            }

            // Increment the counter for the feature usage
            featureUsageCounter.WithLabels(featureName).Inc();
        }

        /// <summary>
        /// Updates the gauge for the specified feature name with the given value. 
        /// We assume the value is in milliseconds and convert it to seconds.
        /// </summary>
        /// <param name="featureName">The name of the feature.</param>
        /// <param name="value">The new value for the gauge.</param>
        public void UpdateAverageDurationGauge(string featureName, double value)
        {
            if (metricServer == null)
            {
                CMSLogger.Logger.Warn($"Metrics service is not running. Feature usage will not be incremented.");
                return;
            }

            // Update the gauge for the feature
            avgDurationGauge.WithLabels(featureName).Set(value / 1000);
        }

        /// <summary>
        /// Updates the activity usage for the specified activity name.
        /// </summary>
        /// <param name="activityName">The name of the activity.</param>
        public void UpdateActivityUsage(string activityName)
        {
            if (metricServer == null)
            {
                CMSLogger.Logger.Warn($"Metrics service is not running. Feature usage will not be incremented.");
                return;
            }

            // Increment the counter for the activity usage
            activityUsageCounter.WithLabels(activityName).Inc();
        }

        /// <summary>
        /// Removes invalid characters from a string.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string RemoveInvalidChars(string text)
        {
            // Keeps only ASCII letters, digits and underscores. For example "a-b.c" becomes "abc".
            string pattern = "[^a-zA-Z0-9_]";
            return Regex.Replace(text, pattern, string.Empty);
        }

        /// <summary>
        /// Gets or creates a Prometheus Counter in the default registry with the specified name and options. Prometheus does not support it being registered multiple times.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="help"></param>
        /// <param name="labels"></param>
        /// <returns></returns>
        private static Counter GetOrCreateCounter(string name, string help, string[] labels)
        {
            // Check the name and remove and invalid characters
            string counterName = RemoveInvalidChars(name);

            // Look for a counter in the default registry with the same name
            var counter = counters.FirstOrDefault(c => c.Key == counterName).Value;
            if (counter != null)
                return counter;

            // Create a new counter with the specified name and options
            var labelList = labels;
            if (labelList == null)
                labelList = Array.Empty<string>();

            Counter c = Prometheus.Metrics.DefaultFactory.CreateCounter(counterName, help, labelList);

            counters.Add(counterName, c);

            return c;
        }

        /// <summary>
        /// Gets or creates a Prometheus Gauge in the default registry with the specified name and options. Prometheus does not support it being registered multiple times.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="help"></param>
        /// <param name="labels"></param>
        /// <returns></returns>
        private static Gauge GetOrCreateGauge(string name, string help, string[] labels)
        {
            // Check the name and remove and invalid characters
            string gaugeName = RemoveInvalidChars(name);

            // Look for a counter in the default registry with the same name
            var gauge = gauges.FirstOrDefault(g => g.Key == gaugeName).Value;
            if (gauge != null)
                return gauge;

            // Create a new gauge with the specified name and options
            var labelList = labels;
            if (labelList == null)
                labelList = Array.Empty<string>();

            Gauge g = Prometheus.Metrics.DefaultFactory.CreateGauge(gaugeName, help, labelList);

            gauges.Add(gaugeName, g);

            return g;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stops the shared static server, so disposing any instance ends metrics for the whole
        /// process, and update calls made after that are not rejected by the null check.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            metricServer?.Stop();
        }

        /// <summary>
        /// Checks if the specified port is available. Traps an error thrown by Prometheus if the port is already in use.
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        private static bool IsPortAvailable(int port)
        {
            try
            {
                var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, port);
                listener.Start();
                listener.Stop();

                return true;
            }
            catch (System.Net.Sockets.SocketException)
            {
                CMSLogger.Logger.Error($"Port {port} is already in use. Metrics service will not start.");
                return false;
            }
        }
    }
}
