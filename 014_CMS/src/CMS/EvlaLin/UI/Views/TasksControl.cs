/*
 * Shows the reminders of one client or matter in an embedded task list. OnLoad adds and docks the
 * list, loads case preferences, sets an all-time range and hooks TaskChecked. The first client or
 * matter change event whose ID maps to a Jalravel ID binds the list to that descriptor, fills it,
 * and hooks ReloadTasks to a handler that clears and refills from the stored descriptor. Both
 * change handlers test the same CurrentViewInfo, so whichever binds first wins and the other is
 * ignored. Closing a matter edit offers to save changed tasks and stores preferences.
 */
namespace CMS.EvlaLin.UI.Views
{
    using LANBEREX.Infrastructure.Interface.EventArgs;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Interface.Services;
    using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Library.Views;
    using CMS.Business.Case;
    using CMS.Business.Client;
    using CMS.Business.DataDriven;
    using CMS.Business.Doc;
    using CMS.Business.Domain;
    using CMS.Business.Exceptions;
    using CMS.Business.Notification;
    using CMS.Business.Reminder;
    using CMS.Business.User;
    using CMS.Business.Util;
    using CMS.Ui.Diary.Beta.Features;
    using CMS.Ui.Notification;
    using CMS.Ui.Util;
    using IxmeVex.BusinessCore.Client.Views;
    using IxmeVex.Jalravel.Interface.Services;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    [SmartPart]
    public class TasksControl : BaseView
    {
        private CMS.Ui.Diary.Beta.Features.TaskListViewControl control;
        /// <summary>
        /// Set by OnClientChanged and read by OnReloadTasks; _caseDes plays the same role for
        /// matters.
        /// </summary>
        private IClientInfoDescriptor _clientDes;
        private ICaseInfoDescriptor _caseDes;
        public static readonly string TITLE = "Tasks";

        public TasksControl()
        {
            this.control = new CMS.Ui.Diary.Beta.Features.TaskListViewControl();
        }

        /// <summary>
        /// Exposes the embedded list, the same instance that OnLoad adds to this view.
        /// </summary>
        public CMS.Ui.Diary.Beta.Features.TaskListViewControl Control =>
            this.control;

        /// <summary>
        /// Runs only while CurrentViewInfo is null, so the first mapped client wins; an unmapped
        /// client (no jalravel ID) leaves the list empty.
        /// </summary>
        [EventSubscription("BusinessCore.ClientEditClientChanged", ThreadOption.UserInterface)]
        public void OnClientChanged(object sender, EventArgs<FormattedClient> e)
        {
            int? jalravelID = this.IntegrationService.GetJalravelID("Client", e.Data.ClientID);
            if (jalravelID.HasValue && (this.control.CurrentViewInfo == null))
            {
                IClientInfoDescriptor descriptor = ClientMgmtSession.Session.GetClientDescriptor(jalravelID.Value);
                // A mapped ID with no descriptor throws before CurrentViewInfo is set, so the list
                // stays unbound and a later event can try again.
                if (descriptor == null)
                {
                    throw new ApplicationException(string.Format("Accounts Client ID {0} is mapped to Documents Client ID {1}, but it cannot be found in the Documents database", e.Data.ClientID, jalravelID));
                }
                this.control.CurrentViewInfo = descriptor;
                this.control.RegisterForEvents = true;
                this.control.AddRange(BusinessAdapter.Instance.Reminder.GetAllReminders(descriptor, true));
                this._clientDes = descriptor;
                this.control.Dock = DockStyle.Fill;
                IDataDrivenModel model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);
                // Preferences are keyed by the CLIENT model's name, or by "Client" when no model
                // is cached.
                this.control.LoadPreferences((model == null) ? "Client" : model.ModelName);
                // These assignments follow LoadPreferences, so they hold whatever it set.
                this.control.CurrentViewInfo = descriptor;
                // The range runs from DateTimeUtil.MIN_VALUE to MAX_VALUE, the same all-time
                // settings OnLoad applies.
                this.control.CurrentStartDate = DateTimeUtil.MIN_VALUE;
                this.control.CurrentEndDate = DateTimeUtil.MAX_VALUE;
                this.control.CurrentUsers = new List<IUserInfo>();
                this.control.CurrentView = TaskViews.AllTime;
                this.control.EnablePriority = false;
                this.control.RegisterForEvents = true;
                // The reload handler is attached on each bind; the CurrentViewInfo guard above is
                // what stops it being attached more than once. TaskChecked is attached in OnLoad.
                this.control.ReloadTasks += new EventHandler(this.OnReloadTasks);
            }
        }

        [EventSubscription("BusinessCore.MatterEditMatterChanged", ThreadOption.UserInterface)]
        public void OnMatterChanged(object sender, EventArgs<FormattedMatter> e)
        {
            int? jalravelID = this.IntegrationService.GetJalravelID("Matter", e.Data.MatterID);
            // Same one-time guard as the client handler; a matter keeps the case preferences
            // loaded in OnLoad, since none are loaded here.
            if (jalravelID.HasValue && (this.control.CurrentViewInfo == null))
            {
                ICaseInfoDescriptor caseDescriptorById = DDCaseMgmtSession.Session.GetCaseDescriptorById(jalravelID.Value);
                if (caseDescriptorById != null)
                {
                    this.control.CurrentViewInfo = caseDescriptorById;
                    this.control.RegisterForEvents = true;
                    this.control.AddRange(BusinessAdapter.Instance.Reminder.GetAllReminders(caseDescriptorById, true));
                    this._caseDes = caseDescriptorById;
                    this.control.ReloadTasks += new EventHandler(this.OnReloadMatterTasks);
                }
                else
                {
                    // As with clients, the throw leaves the list unbound so a later event can bind
                    // it.
                    throw new ApplicationException(string.Format("Accounts Matter ID {0} is mapped to Documents Matter ID {1}, but it cannot be found in the Documents database", e.Data.MatterID, jalravelID));
                }
            }
        }

        [EventSubscription("BusinessCore.MatterEditQueryClose", ThreadOption.UserInterface)]
        public void OnMatterEditClosing(object sender, CancelEventArgs e)
        {
            // The prompt only appears when there are unsaved tasks, and it defaults to No.
            // Preferences are saved under the case name either way, which is the key OnLoad reads;
            // the close itself is never cancelled here.
            if (this.control.DirtyTasks.Any<ReminderInfo>() && (MessageBox.Show("You have unsaved tasks. Would you like to save them?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
            {
                this.control.SaveChanges();
            }
            this.control.SavePreferences(DomainManager.Instance.CaseSingular);
            this.control.RegisterForEvents = false;
        }

        private void OnReloadMatterTasks(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The list is cleared first, so if fetching reminders throws, it stays empty; the
                // error is logged and the cursor restored.
                this.control.Clear();
                this.control.AddRange(BusinessAdapter.Instance.Reminder.GetAllReminders(this._caseDes, true));
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Client counterpart of OnReloadMatterTasks, reading _clientDes.
        /// </summary>
        private void OnReloadTasks(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.control.Clear();
                this.control.AddRange(BusinessAdapter.Instance.Reminder.GetAllReminders(this._clientDes, true));
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Layout is suspended while the list is sized, added and docked, and resumed only
            // after preferences and view settings are applied.
            control.SuspendLayout();
                control.Size = this.Size;
            this.Controls.Add(control);
            control.Dock = DockStyle.Fill;

            this.control.LoadPreferences(DomainManager.Instance.CaseSingular);
            this.control.CurrentStartDate = DateTimeUtil.MIN_VALUE;
            this.control.CurrentEndDate = DateTimeUtil.MAX_VALUE;
            this.control.CurrentUsers = new List<IUserInfo>();
            this.control.CurrentView = TaskViews.AllTime;
            // Hooked on each load; the reload handlers are hooked separately when a client or
            // matter binds.
            this.control.TaskChecked += new TaskCancelEventHandler(this.OnTaskChecked);
            control.ResumeLayout();
        }

        private void OnTaskChecked(ref ReminderInfo taskInfo, ref bool cancel)
        {
            // A null task returns without setting cancel.
            if (taskInfo == null)
            {
                return;
            }
            // The first hook that supports the task handles it and ends processing; cancel is left
            // as it came, and no request or status update happens.
            foreach (ITaskHandleHook hook in TaskHandleHookManager.Instance.Hooks)
            {
                if (hook.IsSupported(taskInfo))
                {
                    hook.HandleTask(taskInfo);
                    return;
                }
            }
            // A RequestId other than -1 goes to the request manager, and a false result cancels
            // the check; exceptions from it propagate once the cursor is reset.
            if (taskInfo.RequestId != -1L)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    CMSLogger.Logger.DebugFormat("Task Checked Fired from the Control for {0}:{1}:{2}", taskInfo.ID, taskInfo.Name, taskInfo.RequestId);
                    if (!TaskRequestManager.Instance.HandleTask(ref taskInfo))
                    {
                        cancel = true;
                    }
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            else
            {
                // Otherwise the user confirms, and No cancels. Yes marks the task Handled, saves
                // it as the logged-on user, then raises a local REMINDER UPDATE event carrying the
                // task.
                if (MessageBox.Show("Are you sure you want to handle this Task?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    cancel = true;
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                taskInfo.Status = ReminderStatus.Handled;
                CMSLogger.Logger.Debug(string.Concat(new object[] { "Updating the Task ", taskInfo.ID, ":", taskInfo.Subject, " to handled" }));
                BusinessAdapter.Instance.Reminder.UpdateReminder(taskInfo, Authentication.Instance.LoggedOnUser);
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.REMINDER, NotificationType.UPDATE, taskInfo));
                CMSLogger.Logger.Debug("    Reminder updated and local event fired");
            }
        }

        [ServiceDependency]
        public IActionCatalogService ActionCatalog { get; set; }

        [ServiceDependency]
        public IIntegrationService IntegrationService { get; set; }
    }
}
