using System.Windows.Forms;
using CMS.Business.Notification;
using CMS.Config;
using CMS.Ui.Forms;
using CMS.Config.Plugin;
using CMS.Ui.MenuCommands;
using CMS.Ui.Forms.Dialog;
using CMS.Ui.Exceptions;
using CMS.Ui.Localisation;
using CMS.Ui.Diary.Beta.Menus;
using CMS.Business.User;
using CMS.Ui.Diary.Beta.Features.MenuCommands;
using CMS.Ui.Diary.Beta.Features;
using CMS.Business.CallLog;
using CMS.Calendar;
using CMS.Business.CallLogFilter;
using CMS.Ui.Diary.Beta.Forms;
using CMS.Business.FollowUp;
using CMS.Business.Diary;
using CMS.Business.FollowUpFilter;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Document;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Business.Folder;
using CMS.Business.DataDriven;

namespace CMS.Ui.Diary.Beta.Features
{
    /// <summary>
    /// Whose timesheets are shown.
    /// </summary>
    public enum TimesheetUsers
    {
        AllUsers,
        CurrentUser
    }

    /// <summary>
    /// Edit is an editing mode; the rest are calendar spans.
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
