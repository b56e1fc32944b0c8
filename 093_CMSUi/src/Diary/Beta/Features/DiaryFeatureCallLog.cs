/*
 * Defines the call log views and three small view contracts. One raises ViewChanged with the
 * chosen view and reports the current view, one reports a calendar selection range, and one
 * reports the selected user. It also declares a callback carrying one call log entry.
 */
using System;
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
    /// <summary>
    /// Ordinals run from 0 to 6. The first two filter by taken state, and the rest show all entries
    /// by day, week, month, client or case.
    /// </summary>
    public enum CallLogViews
    {
        NotTaken,
        Taken,
        AllByDay,
        AllByWeek,
        AllByMonth,
        AllByClient,
        AllByCase
    }

    public interface IDDCallLogOptionsView
    {
     
        event Action<CallLogViews> ViewChanged;
        CallLogViews CurrentView { get; }
    }

    public interface IDDCallLogCalendarView
    {
        DateTime SelectionStart { get; }
        DateTime SelectionEnd { get; }
    }

    public interface IDDCallLogUserView
    {
        IUserInfo SelectedUser { get; }
    }

    public delegate void CallLogEventHandler(CallLogInfo callLogInfo);
}
