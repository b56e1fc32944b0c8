/*
 * Lists the timesheet user scopes, all users or the current one only, and the timesheet views: an
 * edit mode plus day, work week, full week and month layouts.
 */
using System.Windows.Forms;
using CMS.Business.Notification;
using CMS.Config;
using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
using CMS.Business.User;
using CMS.Ui.Diary.Beta.Features.MenuCommands;
using CMS.Ui.Diary.Beta.Features;
using CMS.Business.CallLog;
using CMS.Ui.Diary.Beta.Forms;
using CMS.Business.FollowUp;
using CMS.Business.Diary;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Business.DataDriven;

namespace CMS.Ui.Diary.Beta.Features
{
    public enum TimesheetUsers
    {
        AllUsers,
        CurrentUser
    }

    /// <summary>
    /// Ordinals run from 0 to 4, with Edit first.
    /// </summary>
    public enum TimesheetViews
    { 
        Edit,
        Day,
        WorkWeek,
        FullWeek,
        Month
    }

}
