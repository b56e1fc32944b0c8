/*
 * Parent menu entry that groups the four move-forward choices: day, week, month and custom date.
 * The constructor that takes a list control builds one MoveTaskForwardByTimePeriodMenuCommand per
 * period, all sharing that control, while the click only passes on to the base class, so the moves
 * happen in the sub-commands.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Notification;
using CMS.Business.Reminder;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
    public class MoveTaskForwardMenuCommand : CMS.Ui.MenuCommands.CMSMenuCommand
    {
        private static string TITLE = "Move Forward By..";

        private TaskListViewControl taskControl = null;

        // Constructor
        public MoveTaskForwardMenuCommand()
        {
            // Sets only the enabled state, from the UPDATE right on "Tasks"; it adds no
            // sub-commands and no text.
            this.Enabled = CMS.Business.Security.Shared.RoleController.Instance.HasPermission("Tasks", new List<string> { "UPDATE" }, CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);
        }

        // Constructor
        public MoveTaskForwardMenuCommand(TaskListViewControl taskControl)
        {
            this.taskControl = taskControl;
            this.Text = TITLE;
            this.MenuCommands.Add(new MoveTaskForwardByTimePeriodMenuCommand(this.taskControl, MoveTaskTimePeriod.DAY));
            this.MenuCommands.Add(new MoveTaskForwardByTimePeriodMenuCommand(this.taskControl, MoveTaskTimePeriod.WEEK));
            this.MenuCommands.Add(new MoveTaskForwardByTimePeriodMenuCommand(this.taskControl, MoveTaskTimePeriod.MONTH)); 
            this.MenuCommands.Add(new MoveTaskForwardByTimePeriodMenuCommand(this.taskControl, MoveTaskTimePeriod.CUSTOM)); 
        }

        // Executes the Move Task Forward... MenuCommand
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }
    }
}
