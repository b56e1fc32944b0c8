/*
 * Scheduled task that asks the case-management session to move the documents of all closed cases
 * to the secondary archive.
 */
using System;
using CMS.Business.Case;
using CMS.Business.Util;
using CMS.Config;
using Schedule;
 
namespace CMS.Task
{
    public class MoveToSecondaryArchiveTask : ATask
    {
        private System.TimeSpan olderThan;
        private DDCaseMgmtSession _caseMgmtSession = null;

        public MoveToSecondaryArchiveTask(string taskName, string taskTime, string interval, string endTime)
            : base(taskName, taskTime, interval, endTime)
        {
        }

        public override void ExecuteTask(object sender, ScheduledEventArgs args)
        {
            try
            {
                CMSLogger.Logger.Info("Starting move archived docs to secondary archive task - " + name);

                // Passes the interval and end time on unchanged; the interval may come from a
                // cms.task.<name>.time override.
                DDCaseMgmtSession.Session.MoveAllClosedCasesDocsToSecondaryArchive(interval, endTime);
                
                ScheduleTimer timer = sender as ScheduleTimer;

                CMSLogger.Logger.Info("Finishing move archived docs to secondary archive task - " + name);

            }
            catch (Exception e)
            {
                // Every exception is caught and logged here, so none leaves the timer's Elapsed
                // handler.
                CMSLogger.Logger.Error("MoveToSecondaryArchiveTask: unexpected error", e);
            }

        }
    }
}
