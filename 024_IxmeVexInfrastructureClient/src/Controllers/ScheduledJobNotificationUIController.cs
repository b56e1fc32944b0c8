/*
 * Builds one notification UI controller per scheduled-job notification and supplies the menu
 * actions that run or edit that job. The factory's Initialise constructs a controller for each
 * notification, injects its service dependencies through the WorkItem and stores it by
 * NotificationID, so GetInstance returns nothing until Initialise has seen that notification. Each
 * controller's constructor deserialises the notification's State into a JobExecutionContext and
 * rewrites the glyph, title and message from it. The run and modify actions deserialise State
 * again on every call and pass the job to the job scheduler UI service.
 */
using Microsoft.Practices.CompositeUI;

using IxmeVex.Infrastructure.Client.Interface;
using IxmeVex.Infrastructure.Client.Interface.Services;
using IxmeVex.Infrastructure.Client.Properties;
using IxmeVex.Infrastructure.Interface.Constants;
using IxmeVex.Infrastructure.Interface.Services;

using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace IxmeVex.Infrastructure.Client.Controllers
{
    public class ScheduledJobNotificationUIControllerFactory : INotificationUIControllerFactory, IDisposable
    {
        /// <summary>
        /// Keyed by NotificationID; TryAdd keeps the first controller when an ID repeats, and a
        /// later duplicate is built up but then dropped.
        /// </summary>
        private ConcurrentDictionary<Guid, ScheduledJobNotificationUIController>
            _controllers = new ConcurrentDictionary<Guid, ScheduledJobNotificationUIController>();

        [ServiceDependency]
        public WorkItem WorkItem { set; get; }

        public void Initialise(IList<UINotification> notifications)
        {
            foreach (var n in notifications)
            {
                var controller = new ScheduledJobNotificationUIController(n);
                // BuildUp fills the [ServiceDependency] properties after construction, so the
                // constructor cannot use them, while ExecuteJob and ModifyJob rely on them being
                // set here.
                WorkItem.BuildUp(controller);
                _controllers.TryAdd(n.NotificationID, controller);
            }
        }

        public IList<UINotification> Filter(IList<UINotification> notifications)
        {
            return null;
        }

        public void Dispose()
        {
        }

        public NotificationUIController GetInstance(UINotification notification)
        {
            ScheduledJobNotificationUIController controller = null;
            // The controller stays null when no entry exists for this ID, and that null is what
            // the caller gets back.
            _controllers.TryGetValue(notification.NotificationID, out controller);
            return controller;
        }
    }

    public class ScheduledJobNotificationUIController : NotificationUIController
    {
        [ServiceDependency]
        public INotificationClientService NotificationService { set; get; }

        [ServiceDependency]
        public virtual IJobSchedulerUIService JobSchedulerUIService { set; get; }

        /// <summary>
        /// Changes the passed notification object in place, so the caller's instance shows the job
        /// details. Only the "ScheduledJobDue" type is accepted; any other type throws, which stops
        /// Initialise at that notification and leaves the earlier ones stored.
        /// </summary>
        public ScheduledJobNotificationUIController(UINotification notification)
        {
            var context = (JobExecutionContext)SerializationUtils.GetObjectFromBytes(notification.State);
            if (notification.NotificationType == "ScheduledJobDue")
            {
                notification.Glyph = Resources.Schedule_16;
                notification.Title = EnumUtils.GetDisplayName<NotificationNames>(notification.NotificationName);
                // For a job titled "Backup" with description "nightly" this gives "Backup -
                // (nightly)".
                notification.Message = string.Format("{0} - ({1})", context.ScheduledJob.Title, context.ScheduledJob.Description);
            }
            else
            {
                throw new NotSupportedException(string.Format("Notification type '{0}' is not supported", notification.NotificationType));
            }
        }

        public override IList<ActionMenuItem> GetActions(UINotification notification)
        {
            return new List<ActionMenuItem>
            {
                new ActionMenuItem
                {
                    // The lambda receives the notification at click time rather than capturing
                    // one, so the same list works for whichever notification it is shown on.
                    Action = n => ExecuteJob(n),
                    ActionName = "Action",
                    Enabled = true,
                    Glyph = Resources.ScheduledJob_RunNow_16,
                    Visible = true
                },
                new ActionMenuItem
                {
                    Action = n => ModifyJob(n),
                    ActionName = "Modify",
                    Enabled = true,
                    Glyph = Resources.ScheduleEdit_16,
                    Visible = true
                }
            };
        }

        private void ModifyJob(UINotification notification)
        {
            // State is deserialised fresh on each call instead of reusing the context read in the
            // constructor.
            var context = (JobExecutionContext)SerializationUtils.GetObjectFromBytes(notification.State);
            JobSchedulerUIService.Modify(context.ScheduledJob);
        }

        /// <summary>
        /// Gives the same run-now action as the first entry of GetActions, so opening a
        /// notification executes its job.
        /// </summary>
        public override ActionMenuItem GetOpenAction(UINotification notification)
        {
            return new ActionMenuItem
            {
                Action = n => ExecuteJob(n),
                ActionName = "Action",
                Enabled = true,
                Glyph = Resources.ScheduledJob_RunNow_16,
                Visible = true
            };
        }

        private void ExecuteJob(UINotification notification)
        {
            var context = (JobExecutionContext)SerializationUtils.GetObjectFromBytes(notification.State);
            // Copies the fired trigger's details into a UI context so the scheduler UI service can
            // run the job with the original fire times and refire count.
            var uiContext = new UIJobExecutionContext(context.ScheduledJob,
                context.FireInstanceID, context.FireTimeUtc, context.NextFireTimeUtc, context.PreviousFireTimeUtc, context.Recovering,
                context.RefireCount, context.ScheduledFireTimeUtc, context.TriggerData);
            // When the job cannot run, the notification is dismissed and nothing is executed.
            if (!JobSchedulerUIService.CanExecute(context.ScheduledJob.ScheduledJobID))
            {
                NotificationService.Dismiss(notification);
                return;
            }
            // The callback is attached before Execute so it is in place when the run finishes; a
            // run that does not succeed leaves the notification in place.
            uiContext.OnCompleted = result =>
            {
                if (result.Succeeded)
                {
                    NotificationService.Dismiss(notification);
                }
            };
            JobSchedulerUIService.Execute(uiContext);
        }
    }
}
