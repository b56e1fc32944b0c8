/*
 * Chooses between all users and the current user only. Unlike AppointmentUsers, it has no None
 * member.
 */
using CMS.Config;
using CMS.Business.Notification;
using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
using CMS.Business.User;
using CMS.Ui.Diary.Beta.Features.MenuCommands;
using CMS.Ui.Diary.Beta.Forms;
using CMS.Business.Client;
using CMS.Business.CallLog;
using CMS.Business.Case;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Business.DataDriven;

namespace CMS.Ui.Diary.Beta.Features
{
    public enum ToDoUsers
    {
        AllUsers,
        CurrentUser
    }
}
