/*
 * Turns approval notifications into display text and per-notification controllers that offer
 * approve, reject, view and history actions. Initialise has to run first. It loads the approval
 * tasks behind all the notifications in one service query, rewrites each notification's title and
 * message, and caches a dependency-injected controller under the notification ID for GetInstance
 * to return later. Each controller keeps its task and offers actions by that task's status. Its
 * handlers call the accounting service or the action catalog, or open views in the shell's work
 * items.
 */
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Accounting.Views;
using ApprovalsListView = LANBEREX.SmartClient.Accounting.Views.ApprovalsListView;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.SmartClient.Accounting.Interface.Services;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Infrastructure.Client.Interface;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Accounting.Controllers;

public class ApprovalNotificationUIControllerFactory : INotificationUIControllerFactory
{
    /// <summary>
    /// Keyed by NotificationID and filled only by Initialise; a repeated ID overwrites the earlier
    /// controller.
    /// </summary>
    private IDictionary<Guid, ApprovalNotificationUIController> _controllers =
        new Dictionary<Guid, ApprovalNotificationUIController>();

    [ServiceDependency]
    public WorkItem WorkItem { get; set; }

    [ServiceDependency]
    public IAccountingService AccountingService { get; set; }

    [ServiceDependency]
    public IEntityTranslatorService Translator { get; set; }

    [ServiceDependency]
    public IConfigurationService ConfigurationService { get; set; }

    public void Initialise(IList<UINotification> notifications)
    {
        // The returned list lines up index-for-index with notifications, so approvals[i] belongs
        // to notifications[i]. It holds null where no task was found, and such notifications keep
        // their text and get no controller.
        var approvals = GetApprovals(notifications, true);
        for (var i = 0; i < notifications.Count; i++)
        {
            var notification = notifications[i];
            var approval = approvals[i];
            if (approval is null)
            {
                continue;
            }

            notification.Title = EnumUtils.GetDisplayName<NotificationNames>(notification.NotificationName);
            // The message is the subject name and description joined by " - ", and the memo goes
            // on a new line only when it has non-whitespace text.
            notification.Message =
                approval.SubjectName + " - " + approval.SubjectDescription;
            if (!string.IsNullOrWhiteSpace(approval.Memo))
            {
                notification.Message += Environment.NewLine + approval.Memo;
            }

            var ctr = new ApprovalNotificationUIController(approval);
            // BuildUp fills the controller's ServiceDependency properties; without it WorkItem,
            // AccountingService and ActionCatalog stay null and the action handlers cannot reach
            // them.
            WorkItem.BuildUp(ctr);
            _controllers[notification.NotificationID] = ctr;
        }
    }

    public void Dispose()
    {
    }

    public IList<UINotification> Filter(IList<UINotification> notifications)
    {
        return null;
    }

    public NotificationUIController GetInstance(UINotification notification)
    {
        // Returns null for any notification that Initialise skipped or never saw.
        if(!_controllers.TryGetValue(notification.NotificationID, out ApprovalNotificationUIController controller))
        {
            return null;
        }
        return controller;
    }

    private IList<ApprovalsListView.UIApprovalTask> GetApprovals(IList<UINotification> notifications, bool reload)
    {
        // One query covers every notification's SubjectID and includes decided tasks, asking for a
        // page of Int32.MaxValue rows starting at 0. Every SubjectID must have a value, or .Value
        // throws.
        var tasks = AccountingService.FindApprovalTasks(new ApprovalTaskCriteria
        {
            ApprovalTaskIDs = notifications.Select(n => n.SubjectID.Value).ToList(),
            ShowDecided = true,
        }, new PageInfo(0, Int32.MaxValue)).Select(at => new ApprovalsListView.UIApprovalTask(Translator.Translate<ApprovalTask>(at)));
        // ToDictionary throws if the service returns two tasks with the same ApprovalTaskID.
        var results = tasks.ToDictionary(t => t.ApprovalTaskID);

        // Matching is by SubjectID, so each notification's SubjectID is treated as an approval
        // task ID.
        return notifications.Select(n => results.TryGetValue(n.SubjectID.Value, out var task) ? task : null).ToList();
    }
}

/// <summary>
/// Holds one approval task and answers the notification UI with actions for it; its service
/// properties are injected by the factory's BuildUp call.
/// </summary>
internal class ApprovalNotificationUIController : NotificationUIController
{
    [ServiceDependency]
    public WorkItem WorkItem { get; set; }
		
    [ServiceDependency]
    public IAccountingService AccountingService { get; set; }
		
    [ServiceDependency]
    public IActionCatalogService ActionCatalog { get; set; }

    private readonly ApprovalsListView.UIApprovalTask _task;

    private readonly ActionMenuItem approveAction;
    private readonly ActionMenuItem rejectAction;
    private readonly ActionMenuItem openAction;
    private readonly ActionMenuItem historyAction;

    /// <summary>
    /// The four menu items are built once per controller and reused on every call to GetActions and
    /// GetOpenAction.
    /// </summary>
    public ApprovalNotificationUIController(ApprovalsListView.UIApprovalTask task)
    {
        _task = task;
        approveAction = new ActionMenuItem
        {
            ActionName = "Approve",
            Action = OnApprove,
            Glyph = IconResources.Approvable_Accept_16,
        };
        rejectAction = new ActionMenuItem
        {
            ActionName = "Reject...",
            Action = OnReject,
            Glyph = IconResources.Approvable_Reject_16,
        };
        openAction = new ActionMenuItem
        {
            ActionName = "View...",
            Action = OnOpen,
            Glyph = IconResources.Approvable_Open_16,
        };
        historyAction = new ActionMenuItem
        {
            ActionName = "History...",
            Action = OnHistory,
            Glyph = IconResources.Approvable_History_16,
        };
    }

    private void OnHistory(UINotification obj)
    {
        // Passes the task's ApprovalJobID, not its task ID, to the named catalog action.
        ActionCatalog.Execute("O:Accounting.ShowApprovalHistory", WorkItem, this, _task.ApprovalJobID);
    }

    private void OnOpen(UINotification obj)
    {
        // If no registered controller handles this task's subject type, the view action does
        // nothing.
        var controller = GetController();
        if (controller == null)
        {
            return;
        }
        controller.ViewApprovable(_task.SubjectID.Value);
    }

    private void OnReject(UINotification obj)
    {
        // A new child of the root work item hosts the reject view, which loads the task from the
        // clicked notification's SubjectID rather than from _task.
        var wi = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>();
        var view = wi.SmartParts.AddNew<ApprovalRejectView>();
        view.LoadTask(obj.SubjectID.Value);

        var icon = Icon.FromHandle(IconResources.Approvable_Reject_16.GetHicon());
        // Centres the dialog on the primary screen; for example a 1920x1080 screen and a 400x300
        // view give location (760, 390).
        wi.Workspaces["ModalWindows"].Show(view, new WindowSmartPartInfo()
        {
            Title = "Reject Approvable",
            Location = new Point((Screen.PrimaryScreen.Bounds.Width - view.Width) / 2, (Screen.PrimaryScreen.Bounds.Height - view.Height) / 2),
            MinimizeBox = false,
            MaximizeBox = false,
            Modal = true,
            Width = view.Width,
            Height = view.Height,
            Icon = icon,
        });
        // The icon is disposed as soon as Show returns.
        icon.Dispose();
    }

    public override IList<ActionMenuItem> GetActions(UINotification notification)
    {
        var results = new List<ActionMenuItem>();
        // Approve and Reject appear only while the task is pending, and History is always added
        // last, so a pending task yields three items and any other status one.
        if (_task.Status == (short)ApprovalStatus.Pending)
        {
            results.AddRange(new[] { approveAction, rejectAction });
        }
        results.AddRange(new[] { historyAction });
        return results;
    }

    /// <summary>
    /// Opening is allowed for every status except None.
    /// </summary>
    public override bool CanOpen => _task.Status != (short)ApprovalStatus.None;

    public override ActionMenuItem GetOpenAction(UINotification notification)
    {
        return openAction;
    }

    private void OnApprove(UINotification notification)
    {
        // Uses the notification's SubjectID as the task ID. _task.Status is not changed here, so
        // GetActions keeps showing the status loaded at Initialise.
        AccountingService.UpdateApprovalJob(new ApprovalJobUpdateAggregate()
        {
            Action = ApprovalUpdateType.Approve,
            ApprovalTaskID = notification.SubjectID.Value,
        });
    }

    private IApprovableUIController GetController()
    {
        // Searches the root work item's items for the first IApprovableUIController whose
        // SubjectType equals the task's job subject type, giving null when none matches.
        return WorkItem.RootWorkItem.Items
            .FindByType<IApprovableUIController>()
            .Where(c => c.SubjectType == _task.ApprovalJob.SubjectType)
            .FirstOrDefault();
    }
}
