/*
 * Scheduled task, registered as SearchContentCombine, that asks the search session to combine
 * document content with its metadata. Failures are logged and no exception leaves ExecuteTask; a
 * session that is not a SearchMgmtSession fails through the null cast and is logged the same way.
 */
using CMS.Business.Util;
using CMS.Task;
using System;

namespace CMS.Business.Search
{
    public class SearchContentCombineTask : ATask
    {
        public SearchContentCombineTask(string taskTime, string interval)
            : base("SearchContentCombine", taskTime, interval, "") { }

        public override void ExecuteTask(object sender, Schedule.ScheduledEventArgs args)
        {
            CMSLogger.Logger.Info("Starting combine content and metadata task - " + name);
            try
            {
                (SearchMgmtSessionSingleton.Session as SearchMgmtSession).CombineDocumentContentAndMetaData();
                CMSLogger.Logger.Info("Finished combine content and metadata  task - " + name);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Combine content and metadata task failed", e);
            }
        }
    }
}
