/*
 * Selects whose appointments are in scope: every user, only the current user, or none. Unlike the
 * to-do and timesheet counterparts, this enum has a None member.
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

using CMS.Ui.Case.TreeNodes;

using CMS.Business.Diary;
using CMS.Business.Timesheet;
using CMS.Business.FollowUp;
using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Ui.Diary.Beta.Features.MenuCommands;
using CMS.Business.DataDriven;
using CMS.Ui.Client.TreeView.TreeNodes;

namespace CMS.Ui.Diary.Beta.Features
{
    public enum AppointmentUsers
    {
        AllUsers,
        CurrentUser,
        None
    }
}
