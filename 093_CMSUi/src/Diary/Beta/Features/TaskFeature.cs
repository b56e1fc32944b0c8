/*
 * Defines task list views by period, client or case, task status filters, and two callback
 * signatures carrying one reminder-based task.
 */
using CMS.Config;

using CMS.Business.Notification;
using CMS.Business.Util;

using CMS.Business.Reminder;
using CMS.Business.CallLog;
using CMS.Business.User;

using CMS.Ui.MenuCommands;
using CMS.Ui.Forms;



using CMS.Ui.Diary.Beta.Forms;

using CMS.Ui.Diary.Beta.Features.MenuCommands;
using CMS.Business.Diary;

namespace CMS.Ui.Diary.Beta.Features
{
    public enum TaskViews
    {
        AllTime,
        ByDay,
        ByWeek,
        ByMonth,
        ByClient,
        ByCase
    }

    public enum TaskStatus
    {
        AllTasks,
        AllActive,
        AllOverdue,
        Assigned,
    }

    public delegate void TaskEventHandler(ReminderInfo taskInfo);
    /// <summary>
    /// Both parameters are passed by reference, so a handler can replace the task or set cancel,
    /// and the caller sees the change.
    /// </summary>
    public delegate void TaskCancelEventHandler(ref ReminderInfo taskInfo, ref bool cancel);
}
