/*
 * Samples Windows performance counters on timers and keeps an average per counter. Monitor creates
 * one PerformanceCounter and one timer per category/name/instance key. Each timer tick takes a
 * sample under a shared writer lock; once the configured number of samples is reached, the next
 * tick averages them, stores the result for GetCurrentAverage and writes it to the CPUUsage log.
 * The monitor is a lazily created singleton, and all its state lives in two dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Timers;
using CMS.Business.Util;
using log4net;

namespace CMS.Util
{
    /// <summary>
    /// A singleton class that will monitor certain performance counters that we registered with it given
    /// and interval, a time period, and the number of iterations to perform the perf counter logging
    /// </summary>
    public class OEPerformanceMonitor
    {
        /// <summary>
        /// Performance monitor timer object that will be used to save information about each running performance
        /// monitor object
        /// </summary>
        private class PerformanceMonitorTimer : System.Timers.Timer
        {
            /// <summary>
            /// Each timer carries its own batch state: the samples taken since the last average,
            /// how many there are, the batch size, and the dictionary key it samples.
            /// </summary>
            private int _maxIterations = 0;
            private string _key = string.Empty;
            private List<float> _values = new List<float>();
            private int _iterations = 0;
            private log4net.ILog _logger = null;

            public int MaximumIterations { get { return _maxIterations; } set { _maxIterations = value; } }
            public string Key { get { return _key; } set { _key = value; } }
            public List<float> Values { get { return _values; } set { _values = value; } }
            public int Iterations { get { return _iterations; } set { _iterations = value; } }
            public log4net.ILog Logger { get { return _logger; } set { _logger = value; } }
        }

        /// <summary>
        /// These constants name the total CPU usage counter; Monitor(PROCESSOR_CATEGORY,
        /// PERCENTAGE_PROCESSOR_TIME, PROCESSOR_TOTAL, 1000, 60) samples every second and averages
        /// every 60 samples.
        /// </summary>
        public const string PROCESSOR_CATEGORY = "Processor";
        public const string PERCENTAGE_PROCESSOR_TIME = "% Processor Time";
        public const string PROCESSOR_TOTAL = "_Total";

        private static OEPerformanceMonitor _instance;
        public static OEPerformanceMonitor Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new OEPerformanceMonitor();
                }
                return _instance;
            }
        }


        private Dictionary<string, PerformanceCounter> _perfCounters = null;
        private Dictionary<string, double> _averages = null;
        /// <summary>
        /// One lock serialises all timer ticks, which run on thread-pool threads and touch the
        /// shared dictionaries.
        /// </summary>
        private ReaderWriterLock _rwLock = null;

        private OEPerformanceMonitor()
        {
            _rwLock = new ReaderWriterLock();
            _perfCounters = new Dictionary<string, PerformanceCounter>();
            _averages = new Dictionary<string, double>();
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            PerformanceMonitorTimer timer = sender as PerformanceMonitorTimer;
            if (timer == null)
            {
                return;
            }

            try
            {
                // Waits up to 360000 ms (six minutes) for the writer lock, then disables the timer
                // so it raises no further ticks while this one runs.
                _rwLock.AcquireWriterLock(360000);
                timer.Enabled = false;

                // The average is taken on the tick after the batch fills. With iterations 5, ticks
                // 1 to 5 collect samples 1 to 5, and tick 6 averages them, resets the batch, and
                // then takes the first sample of the next batch.
                if (timer.Iterations == timer.MaximumIterations)
                {
                    float total = 0;
                    foreach (float value in timer.Values)
                    {
                        total += value;
                    }

                    // The mean of the float samples is rounded to three decimals, so 10, 20 and 31
                    // give 20.333.
                    double sum = Math.Round(total / timer.Values.Count, 3);

                    _averages[timer.Key] = sum;
                    timer.Logger.Info(sum);

                    timer.Iterations = 0;
                    timer.Values.Clear();
                }

                PerformanceCounter counter = _perfCounters[timer.Key];
                // For rate counters such as % Processor Time, the first NextValue call returns 0,
                // so that 0 is part of the first average.
                float val = counter.NextValue();
                timer.Values.Add(val);
                timer.Iterations++;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                // The lock is released and the timer re-enabled even when sampling throws, so one
                // failed sample does not stop monitoring.
                _rwLock.ReleaseWriterLock();

                timer.Enabled = true;
            }
        }


        /// <summary>
        /// This method is used to register a given performance counter with the monitor. When calling this method,
        /// the monitor will begin measuring the performance counter and saving it to a log. This particular call will
        /// wait for the @iterations to be reached before dumping its averages to the log. The interval is in milliseconds.
        /// </summary>
        /// <param name="perfCounterCategory">The performance counter category</param>
        /// <param name="perfCounterName">The performance counter name</param>
        /// <param name="perfCounterInstance">The performance instance name to measure</param>
        /// <param name="interval">The time period to evaluate the counter in milliseconds</param>
        /// <param name="iterations">The number of time to reach the interval</param>
        public void Monitor(string perfCounterCategory, string perfCounterName, string perfCounterInstance, double interval, int iterations)
        {
            try
            {
                // The key is the three strings joined with no separator, so registering the same
                // counter again keeps only the first timer with its interval and iteration count.
                string key = string.Format("{0}{1}{2}", perfCounterCategory, perfCounterName, perfCounterInstance);
                if (!_perfCounters.ContainsKey(key))
                {
                    // If creating the counter throws, the catch logs it and nothing is registered.
                    PerformanceCounter counter = new PerformanceCounter(perfCounterCategory, perfCounterName, perfCounterInstance);
                    _perfCounters.Add(key, counter);

                    PerformanceMonitorTimer timer = new PerformanceMonitorTimer();
                    timer.Logger = LogManager.GetLogger("CPUUsage");
                    timer.Key = key;
                    timer.MaximumIterations = iterations;
                    timer.Interval = interval;
                    timer.Elapsed += OnTimerElapsed;
                    timer.Start();
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }


        /// <summary>
        /// This method is used to find the currently cached average from the given performance counter.
        /// This does not gather information on the current performance counter.
        /// </summary>
        /// <param name="perfCounterCategory">The performance counter category</param>
        /// <param name="perfCounterName">The performance counter name</param>
        /// <param name="perfCounterInstance">The performance instance name to measure</param>
        /// <returns>The cached average, or 0 if not found</returns>
        public double GetCurrentAverage(string perfCounterCategory, string perfCounterName, string perfCounterInstance)
        {
            // Returns the average stored by the latest completed batch without sampling. A
            // registered counter still returns 0 until its first batch has been averaged, which
            // takes iterations + 1 ticks.
            string key = string.Format("{0}{1}{2}", perfCounterCategory, perfCounterName, perfCounterInstance);
            if (_averages.ContainsKey(key))
            {
                return _averages[key];
            }
            return 0;
        }
    }
}
