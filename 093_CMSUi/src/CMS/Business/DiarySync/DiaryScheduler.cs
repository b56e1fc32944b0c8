/*
 * Runs Outlook diary synchronisation as a single scheduled background task. The first read of
 * Instance takes the task time and interval from configuration, defaulting to "30" and "Hourly",
 * and passes them with the name "SilentDiarySync" to the ATask base. ExecuteTask creates an
 * OutlookSynchroniser and runs it, logging the start and the finish. An AlreadyRunningException is
 * logged as a warning and any other exception as an error, so no failure reaches the scheduler.
 * Reset clears the instance and the cookie, so the next Instance read takes the configuration
 * again.
 */
using System;
using CMS.Business.Util;
using Schedule;
using CMS.Config;
using CMS.Ui.Forms;
using CMS.Ui.Diary.Sync;
using CMS.Business.Exceptions;
using CMS.Task;

namespace CMS.Business.DiarySync
{
    public class DiaryScheduler : ATask
    {
        /// <summary>
        /// Static, so every DiaryScheduler shares it and it keeps its value until Reset sets it
        /// back to 0.
        /// </summary>
        private static long _cookie = 0;

        private static DiaryScheduler instance;

        private DiaryScheduler(string taskTime, string interval) :
            base("SilentDiarySync", taskTime, interval, "")
        {

        }
        public static DiaryScheduler Instance
        {
            get
            {
                if (instance == null)
                {
                    // Configuration is read only when the instance is first created, so later
                    // configuration changes take effect only after Reset.
                    string TaskTime = CMSConfigurationSettings.GetConfigString(OutlookDiarySync.DIARY_SYNC_TASKTIME, "30");
                    string Interval = CMSConfigurationSettings.GetConfigString(OutlookDiarySync.DIARY_SYNC_INTERVAL, "Hourly");
                    instance = new DiaryScheduler(TaskTime, Interval);
                }

                return instance;
            }
        }

        public long cookie
        {
            get { return _cookie; }
            set { _cookie = value; }
        }

        public override void ExecuteTask(object sender, ScheduledEventArgs args)
        {
            CMSLogger.Logger.Info("Starting Diary Sync task - " + name);
            
            try
            {
                var outlookSync = new OutlookSynchroniser();
                outlookSync.Run();

                CMSLogger .Logger.Info("Finished Diary Sync task - " + name);
            }
            catch(AlreadyRunningException are)
            {
                Util.CMSLogger.Logger.Warn("Unable to execute Diary Synch task as the diary synch is already running", are);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to Synchronise the Diary", ex);
            }
        }

        public void Reset()
        {
            instance = null;
            // Clearing the instance alone would leave the shared cookie value in place for the
            // next scheduler.
            _cookie = 0;
        }
    }
}
