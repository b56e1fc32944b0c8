/*
 * A scheduled job: its name and time settings as strings, plus an ExecuteTask handler for schedule
 * events.
 */
using Schedule;

namespace CMS.Task
{
    public interface ITask
    {
        string GetName();
        string GetTaskTime();
        string GetTaskRepeatInterval();
        string GetTaskEndTime();
        void ExecuteTask(object sender, ScheduledEventArgs args);
    }
}
