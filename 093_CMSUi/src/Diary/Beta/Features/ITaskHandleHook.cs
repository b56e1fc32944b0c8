using CMS.Business.Reminder;


namespace CMS.Ui.Diary.Beta.Features
{
    // For integrating third party libraries
    public interface ITaskHandleHook
    {
        /// <summary>
        /// Call only when IsSupported returns true for the task.
        /// </summary>
        void HandleTask(ReminderInfo task);

        bool IsSupported(ReminderInfo taskInfo);
    }
}
