/*
 * Holds the index-queue settings from configuration in one eagerly created instance: batch sizes
 * for busy and quiet periods, quiet-window hours, attempts and the busy maximum priority. It also
 * decides whether the current local hour falls inside the quiet window. Reload re-reads the keys
 * from the settings file before Load copies them into the properties. Callers such as
 * CMSIndexQueueUtility ask InOptimalTimeRange whether work may go ahead now.
 */
using CMS.Business.Util;
using CMS.Config;
using System;
using System.Linq;

namespace CMS.Business.Search
{
    public class SearchQueueConfigState
    {
        /// <summary>
        /// Created when the type is initialized, so configuration is read once at first use of the
        /// class.
        /// </summary>
        private static SearchQueueConfigState instance = new SearchQueueConfigState();

        public static SearchQueueConfigState Instance {
            get { return instance; }
        }

        public int QueueAmountBusy { get { return this._queueAmountBusy; } set { this._queueAmountBusy = value; } }
        private int _queueAmountBusy = 0;

        public int QueueAmountQuiet { get { return this._queueAmountQuiet; } set { this._queueAmountQuiet = value; } }
        private int _queueAmountQuiet = 0;

        public int QuietStart { get { return this._quietStart; } set { this._quietStart = value; } }
        private int _quietStart = 0;

        public int BuzyMaxPriority { get { return this._busyMaxPriority; } set { this._busyMaxPriority = value; } }
        /// <summary>
        /// These initial values only hold until the constructor's Load replaces them with
        /// configured values or Load's defaults.
        /// </summary>
        private int _busyMaxPriority = 3;

        public int QuietEnd { get { return this._quietEnd; } set { this._quietEnd = value; } }
        private int _quietEnd = 0;

        public int IndexAttempts { get { return this._indexAttempts; } set { this._indexAttempts = value; } }
        private int _indexAttempts = 0;

        private SearchQueueConfigState()
        {
            Load();
        }

        public void Reload()
        {
            // Refreshes each key from the file so that Load below reads current values rather than
            // cached ones.
            CMSConfigurationSettings.AppSettings.ReloadKeyFromFile("cms.indexqueue.process.busy");
            CMSConfigurationSettings.AppSettings.ReloadKeyFromFile("cms.indexqueue.process.quiet");
            CMSConfigurationSettings.AppSettings.ReloadKeyFromFile("cms.indexqueue.quiet.start");
            CMSConfigurationSettings.AppSettings.ReloadKeyFromFile("cms.indexqueue.quiet.end");
            CMSConfigurationSettings.AppSettings.ReloadKeyFromFile("cms.indexqueue.attempts");
            CMSConfigurationSettings.AppSettings.ReloadKeyFromFile("cms.indexqueue.busy.priority.max");
            CMSConfigurationSettings.AppSettings.ReloadKeyFromFile("cms.index.bulkwrite");

            Load();
        }

        public void Load()
        {
            this.QueueAmountBusy = CMSConfigurationSettings.GetConfigInt("cms.indexqueue.process.busy", 30);
            this.QueueAmountQuiet = CMSConfigurationSettings.GetConfigInt("cms.indexqueue.process.quiet", 150);
            this.QuietStart = CMSConfigurationSettings.GetConfigInt("cms.indexqueue.quiet.start", 19);
            this.QuietEnd = CMSConfigurationSettings.GetConfigInt("cms.indexqueue.quiet.end", 7);
            this.IndexAttempts = CMSConfigurationSettings.GetConfigInt("cms.indexqueue.attempts", 3);
            this.BuzyMaxPriority = CMSConfigurationSettings.GetConfigInt("cms.indexqueue.busy.priority.max", 3);
        }

        public bool InOptimalTimeRange(int priority)
        {
            // A priority at or below BuzyMaxPriority passes at any hour. With the default 3,
            // priority 2 passes at noon, while priority 5 passes only inside the quiet window.
            return InOptimalTimeRange() || priority <= BuzyMaxPriority;
        }

        public bool InOptimalTimeRange()
        {
            // DateTime.Now gives the server's local hour, 0 to 23.
            int currentHour = DateTime.Now.Hour;
            int quietStart = this.QuietStart;
            int quietEnd = this.QuietEnd;
            bool inOptimalTimeRange = false;

            //handle quietstart < quiet end, for example, 10am-2pm
            if (quietStart < quietEnd)
            {
                // Range(start, count) covers start through start+count-1. For 10 and 14 that is
                // hours 10 to 13, so the end hour itself is excluded.
                inOptimalTimeRange = Enumerable.Range(quietStart, quietEnd - quietStart).Contains(currentHour);
            }//handle quietstart > quiet end, for example, 10pm-2am
            else if (quietStart > quietEnd)
            {
                // With the defaults 19 and 7 this covers 19 to 23 and 0 to 6, so hour 7 is
                // outside. Equal start and end match neither branch and give no quiet window.
                inOptimalTimeRange = Enumerable.Range(quietStart, 24 - quietStart).Contains(currentHour) || Enumerable.Range(0, quietEnd).Contains(currentHour);
            }

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.DebugFormat("Hour {0}, quiet start {1}, quiet end {2}. In quite - {3}", currentHour, quietStart, quietEnd, inOptimalTimeRange);
            }

            return inOptimalTimeRange;
        }
    }
}
