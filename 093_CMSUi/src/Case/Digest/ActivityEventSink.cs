/*
 * Keeps an ActivityExplorerControl in step with server notifications about activity items.
 * OnUiEvent ignores a notification until a descriptor or user filter has been set, and while the
 * control is missing or disposed. Otherwise it uses Control.Invoke to run the add, remove or
 * update handler on the control's UI thread. The add and update handlers share one filter chain:
 * the item must carry follow-up data, must have an assigned user when HandleFollowUpsOnly is set,
 * must come from a known activity source, and must pass the descriptor and current-user checks.
 * Update reuses the remove and add handlers, so one change can move an item into or out of the
 * view.
 */
namespace CMS.Ui.Case.Digest
{
    using System;
    using System.Windows.Forms;

    using CMS.Ui.Notification;
    using CMS.Business.Notification;
    using CMS.Business.FollowUp;
    using CMS.Business.User;
    using CMS.Business.DataDriven;
    using CMS.Business.Util;
    using CMS.Ui.Util;
    using CMS.Business.Plugin;
    using CMS.Ui.Timesheet;
    using CMS.Ui.Archive;
    using CMS.Ui.Doc.Controller;
    using CMS.Ui.Controller;
    using CMS.Ui.Doc;
    using CMS.Ui.MenuCommands;
    using CMS.Ui.Archive.Beta.MenuCommands;
    using CMS.Ui.DataDriven;
    using System.Collections.Generic;
    using CMS.Ui.Diary.Beta;
    using CMS.Ui.Diary.Beta.Features;

	public class ActivityEventSink : UiEventSink
    {
        #region Fields

        /// <summary>
        /// Every change lands in this control; a null or disposed control makes OnUiEvent drop all
        /// events.
        /// </summary>
        private ActivityExplorerControl activityView = null;

        /// <summary>
        /// When null, an update that marks a follow-up Complete removes its row instead of
        /// refreshing it, and additions are not limited to one descriptor.
        /// </summary>
        private IDDInfoDescriptor infoDes = null;

        private IUserInfo userInfo = null;

        /// <summary>
        /// Add compares only the calendar date of this value with a due date, while Update compares
        /// full ticks, so the EndOfDay normalisation in the setter matters for updates.
        /// </summary>
        private DateTime endDate = DateTimeUtil.MIN_VALUE;

        private ToDoUsers currentUser = ToDoUsers.CurrentUser;

        private bool handleFollowUpsOnly = false;

        #endregion Fields

        #region Delegates

        /// <summary>
        /// Matches the single object argument that Control.Invoke passes through to the handlers.
        /// </summary>
        private delegate void ThreadSafeMethod(object obj);

        #endregion Delegates

        #region Properties

        public IDDInfoDescriptor Info
        {
            get { return infoDes; }
            set { infoDes = value; }
        }

        public IUserInfo User
        {
            // Reports no user in AllUsers mode even when one was stored, so switching back to
            // CurrentUser restores the earlier filter.
            get { return (currentUser == ToDoUsers.AllUsers) ? null : userInfo; }
            set { userInfo = value; }
        }

        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value.EndOfDay(); }
        }

        public ToDoUsers CurrentUser
        {
            get { return currentUser; }
            set { currentUser = value; }
        }

        public bool HandleFollowUpsOnly
        {
            get { return handleFollowUpsOnly; }
            set { handleFollowUpsOnly = value; }
        }

        #endregion

        #region Constructor

        public ActivityEventSink(ActivityExplorerControl activityView, System.Threading.SynchronizationContext context) : base(context)
        {
            this.activityView = activityView;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Callback method executed by the notification event sink.  The object event args provided
        /// is an event relayed by the server.  It contains the information necessary to update the
        /// UI such as the specific class it refers to, the physical object, and the notification
        /// type.
        /// </summary>
        /// <param name="e">The object event arguments used to update the UI.</param>
        public override void OnUiEvent(ObjectEventArgs e)
        {
            // One of the events fires when settings are set so we check to ensure
            // that the info has been set
            if (((infoDes == null) && (userInfo == null))
                || (activityView == null) || activityView.IsDisposed)
            {
                return;
            }

            // Control.Invoke blocks the notifying thread until the handler has run on the UI
            // thread; event types other than CREATE, DELETE and UPDATE change nothing.
            switch (e.EventType)
            {
                case NotificationType.CREATE:

                    activityView.Invoke(new ThreadSafeMethod(ThreadSafeAddDigest), new object[] { e });

                    break;

                case NotificationType.DELETE:

                    activityView.Invoke(new ThreadSafeMethod(ThreadSafeRemoveDigest), new object[] { e });

                    break;

                case NotificationType.UPDATE:

                    activityView.Invoke(new ThreadSafeMethod(ThreadSafeUpdateDigest), new object[] { e });

                    break;

                default:

                    break;
            }
        }

        private void ThreadSafeAddDigest(object obj)
        {
            ObjectEventArgs e = obj as ObjectEventArgs;
            if (e == null)
            {
                return;
            }

            // Get the abstract class responsible for the class
            IFollowUpInfo infoFollowUp = e.EventObject as IFollowUpInfo;
            if (infoFollowUp == null)
            {
                return;
            }

            // In follow-ups-only mode an item whose follow-up user is INVALID_ID, meaning nobody
            // is assigned, is skipped.
            if ((HandleFollowUpsOnly) && (infoFollowUp.FollowUpUserID == InfoBase.INVALID_ID))
            {
                return;
            }

            // The notification's class string selects the activity source; an unknown class or a
            // hidden source adds nothing.
            IActivitySource source = ActivityManager.Instance.GetSource(e.EventClass);
            if ((source == null) || (source.IsVisible == false))
            {
                return;
            }

            if (infoDes != null)
            {
                // HasInfo decides whether the object belongs to the descriptor whose activities
                // this view shows.
                if (!source.HasInfo(infoFollowUp, infoDes.ID))
                {
                    return;
                }
            }

            // Only add a to do list if it follows these conditions
            if ((currentUser == ToDoUsers.CurrentUser) && (userInfo != null))
            {
                // The item must be assigned to the filter user and due on or before EndDate's
                // date: with EndDate on 10 March, a due time of 10 March 15:00 local passes, 11
                // March is skipped, and so is an unassigned item.
                if (!((infoFollowUp.FollowUpUserID != InfoBase.INVALID_ID)
                    && (infoFollowUp.FollowUpUserID == userInfo.ID)
                    && (endDate.Date.Ticks >= infoFollowUp.FollowUpDueDate.ToLocalDt().Date.Ticks)))
                {
                    return;
                }
            }

            // MakeActivity turns the business object into the row model the control displays.
            activityView.AddActivities(new List<ActivityInfo>() { source.MakeActivity(infoFollowUp) });
        }

        private void ThreadSafeRemoveDigest(object obj)
        {
            ObjectEventArgs e = obj as ObjectEventArgs;
            if (e == null)
            {
                return;
            }

            // Get the abstract class responsible for the class
            IInfo info = e.EventObject as IInfo;
            // Any IInfo is accepted here, not only follow-ups, and source visibility is not
            // checked, so a deletion still clears its row.
            if (info == null)
            {
                return;
            }

            IActivitySource source = ActivityManager.Instance.GetSource(e.EventClass);
            if (source == null)
            {
                return;
            }

            // The activity built from the deleted object is only used to identify which row the
            // control drops.
            activityView.RemoveActivities(new List<ActivityInfo>() { source.MakeActivity(info) });
        }

        private void ThreadSafeUpdateDigest(object obj)
        {
            ObjectEventArgs e = obj as ObjectEventArgs;
            if (e == null)
            {
                return;
            }

            // Get the abstract class responsible for the class
            IFollowUpInfo infoFollowUp = e.EventObject as IFollowUpInfo;
            if (infoFollowUp == null)
            {
                return;
            }

            if ((HandleFollowUpsOnly) && (infoFollowUp.FollowUpUserID == InfoBase.INVALID_ID))
            {
                return;
            }

            IActivitySource source = ActivityManager.Instance.GetSource(e.EventClass);
            if (source == null)
            {
                return;
            }

            // With no descriptor filter, completing a follow-up takes it out of the view.
            if ((infoFollowUp.FollowUp == FollowUpType.Complete) && (infoDes == null))
            {
                ThreadSafeRemoveDigest(obj);
            }
            else
            {
                ActivityInfo activity = source.MakeActivity(infoFollowUp);

                // In current-user mode an item that no longer qualifies (reassigned, unassigned or
                // now due after EndDate) is removed if shown and otherwise ignored.
                if (currentUser == ToDoUsers.CurrentUser && userInfo != null)
                {

                    // Assign User
                    if (!((infoFollowUp.FollowUpUserID != InfoBase.INVALID_ID) &&
                        (infoFollowUp.FollowUpUserID == userInfo.ID)
                        && (endDate.Ticks >= infoFollowUp.FollowUpDueDate.ToLocalDt().Ticks)))
                    {

                        if (activityView.ContainsActivity(activity))
                        {
                            ThreadSafeRemoveDigest(obj);
                        }

                        return;
                    }


                }
              
                // A row already on show is refreshed in place; otherwise the add path runs and
                // reapplies the visibility, descriptor and user checks before anything is added.
                if (activityView.ContainsActivity(activity))
                {
                        activityView.UpdateActivities(new List<ActivityInfo>() { activity });
                }
                else
                {
                    ThreadSafeAddDigest(obj);
                }
             }
        }

        #endregion
    }
}
