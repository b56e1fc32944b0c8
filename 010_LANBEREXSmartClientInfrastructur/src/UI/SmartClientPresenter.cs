using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;

using LANBEREX.SmartClient.Infrastructure.Library.Properties;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Library.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.Infrastructure.Domain.Constants;
using System.Globalization;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Infrastructure.Interface.Configurations;
using LANBEREX.Infrastructure.Library.Threading;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    /// <summary>
    /// Base presenter for views: status-bar messages, cursor changes, background tasks on a queue
    /// shared by all presenters, message boxes and user settings.
    /// </summary>
    public class SmartClientPresenter<TView> : Presenter<TView>
    {
        #region Fields

        private BackgroundWorker loadBackgroundWorker;

        /// <summary>
        /// One queue for every presenter of every view type, so tasks from different views share it
        /// and its started/completed notifications.
        /// </summary>
        private static AsyncTaskQueue asyncLoadQueue = new AsyncTaskQueue();
        /// <summary>
        /// Guards that the queue's events are hooked by one presenter at a time, cleared when that
        /// presenter is disposed; read and set under a lock on the queue.
        /// </summary>
        private static bool asyncLoadQueueInitted = false;

        private bool queueHandlersSubscribed = false;

        private bool isViewClosing = false;
        private bool isViewSet = false;

        private static IDictionary<Type, object> configSettings = new Dictionary<Type, object>();

        private DateTime inactiveSince;

        private System.Threading.SynchronizationContext syncContext;

        /// <summary>
        /// Shared "Working..." status args, fired on task start and marked as cancelled on task
        /// completion, so all presenters update the same status entry.
        /// </summary>
        static StatusEventArgs args = new StatusEventArgs("Working...", Resources.Working_16, StatusMessageType.Information);

        #endregion

        #region Properties

        /// <summary>
        /// Gets the infrastructure config
        /// </summary>
        public InfrastructureConfig InfrastructureConfig
        {
            get
            {
                // User-scoped config wins; app-scoped config is the fallback when the user has
                // none.
                var settings = this.ConfigurationService.GetConfig(ConfigScopeType.User,
                    "config://LANBEREX.SmartClient.Infrastructure/InfrastructureConfig",
                    "Global");

                settings = settings ?? this.ConfigurationService.GetConfig(ConfigScopeType.App,
                    "config://LANBEREX.SmartClient.Infrastructure/InfrastructureConfig",
                    "Global");

                // No stored config at all gives plain defaults, without the dictionary culture
                // fill-in below.
                if (settings == null)
                    return new InfrastructureConfig();

                InfrastructureConfig result = null;
                // Unreadable config data is swallowed and treated as absent, so a corrupt entry
                // yields defaults.
                try
                {
                    result = ConfigurationUtils.Unpack<InfrastructureConfig>(settings.ConfigData);
                }
                catch
                {
                }

                if (result == null)
                    result = new InfrastructureConfig();

                string defaultCultureName = System.Globalization.CultureInfo.CurrentCulture.Name;

                // The dictionary culture is taken from the current culture only when blank and
                // only for en-AU, en-GB or en-US; e.g. fr-FR leaves it blank.
                if (string.IsNullOrWhiteSpace(result.DictionaryCulture) && (
                    defaultCultureName == "en-AU" || defaultCultureName == "en-GB" || defaultCultureName == "en-US"))
                    result.DictionaryCulture = defaultCultureName;
                
                // Return the config
                return result;
            }
        }

        [ServiceDependency]
        public IConfigurationService ConfigurationService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IMessageBoxService MessageBoxService { get; set; }

        [ServiceDependency]
        public ISmartClientService SmartClientService { get; set; }

        /// <summary>
        /// Gets the FormatProvider for the given type.
        /// </summary>
        /// <typeparam name="TTarget">Type of the item that the FormatProvider will be formatting</typeparam>
        /// <returns>FormatProvider associated with the given type.</returns>
        public IFormatProvider GetFormatProvider<TTarget>()
        {
            var registry = this.WorkItem.Services.Get<IFormatProviderRegistry>(true);
            return registry.GetFormatProvider(typeof (TTarget));
        }

        /// <summary>
        /// Captured in OnViewSet; null until a view is set, so ShowCursor before then throws.
        /// </summary>
        public System.Threading.SynchronizationContext SynchronizationContext
        {
            get { return this.syncContext; }
        }

        #endregion

        #region Constructors

        public SmartClientPresenter()
        {
            taskStartedHandler = new AsyncTaskQueue.TaskEventHandler(asyncLoadQueue_TaskStarted);
            taskCompletedHandler = new AsyncTaskQueue.TaskEventHandler(asyncLoadQueue_TaskCompleted);

            // Only one presenter's handlers are subscribed at a time, so status events fire on that
            // presenter's WorkItem for tasks started from any presenter.
            EnsureQueueHandlers();
        }

        /// <summary>
        /// Hooks this presenter's handlers to the queue when no presenter's are hooked, so a later
        /// presenter takes over once the hooked one is disposed.
        /// </summary>
        private void EnsureQueueHandlers()
        {
            lock (asyncLoadQueue)
            {
                if (!asyncLoadQueueInitted && !disposed)
                {
                    asyncLoadQueue.TaskStarted += taskStartedHandler;
                    asyncLoadQueue.TaskCompleted += taskCompletedHandler;
                    asyncLoadQueueInitted = true;
                    queueHandlersSubscribed = true;
                }
            }
        }

        private void asyncLoadQueue_TaskCompleted(ExecutionState state)
        {
            // Sets the flag on the shared args; TaskStarted clears it again before reuse.
            args.CancelMessage = true;
            WorkItem.EventTopics["StatusUpdate"].Fire(this, args, WorkItem, PublicationScope.WorkItem);
        }

        private void asyncLoadQueue_TaskStarted(ExecutionState state)
        {
            args.CancelMessage = false;
            WorkItem.EventTopics["StatusUpdate"].Fire(this, args, WorkItem, PublicationScope.WorkItem);
        }

        #endregion

        #region Destructors

        ~SmartClientPresenter()
        {
            this.Dispose(false);
        }

        #endregion

        #region Methods

        private AsyncTaskQueue.TaskEventHandler taskStartedHandler;
        private AsyncTaskQueue.TaskEventHandler taskCompletedHandler;

        private bool disposed = false;
        /// <summary>
        /// Runs once only; later calls return at once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Check if this has already been disposed
            if (disposed)
                return;
            disposed = true;

            // unsubscribe on dispose
            lock (asyncLoadQueue)
            {
                asyncLoadQueue.TaskStarted -= taskStartedHandler;
                asyncLoadQueue.TaskCompleted -= taskCompletedHandler;
                if (queueHandlersSubscribed)
                {
                    queueHandlersSubscribed = false;
                    asyncLoadQueueInitted = false;
                }
            }

            base.Dispose(disposing);
        }

        #region MethodOverrides
        protected override void OnViewSet()
        {
            // Taken while the view is being set, which normally happens on the UI thread, so posts
            // made later through it run there.
            syncContext = System.Threading.SynchronizationContext.Current;

            if (View is ISmartPartView)
            {
                // Sets the specifc manging service on the class that has the
                // implemenation for SaveSettings
                if (View is BaseView)
                    ((BaseView)(object)View).ConfigurationService = this.ConfigurationService;

                ((ISmartPartView)(object)View).ApplySettings();
            }

            base.OnViewSet();
        }

        #endregion MethodOverrides

        #region StatusOutputs

        /// <summary>
        /// Shows messages on the status bar 
        /// </summary>
        /// <param name="message">The message to display</param>
        /// <param name="type">The type of the message determining how it is displayed</param>
        public virtual void ShowStatusMessage(string message, StatusMessageType type)
        {
            ShowStatusMessage(message, null, type);
        }

        public virtual void ShowCursor(Cursor cursor)
        {
            // Posted rather than set directly, so calls from pool threads set the cursor on the
            // captured thread, after this call returns.
            SynchronizationContext.Post(GiveCursor, null);

            void GiveCursor(object state)
            {
                Cursor.Current = cursor;
            }
        }

        /// <summary>
        /// Shows messages on the status bar with an exception
        /// </summary>
        /// <param name="message">The message to display</param>
        /// <param name="ex">The exception that should be logged</param>
        /// <param name="type">The type of the message determining how it is displayed</param>
        public virtual void ShowStatusMessage(string message, Exception ex, StatusMessageType type)
        {
            // Warning and any other type keep this version with no icon and no timeout; errors
            // stay 5 seconds and successes 2.
            StatusEventArgs args = new StatusEventArgs(message, null, type);
            if (type == StatusMessageType.Error)
            {
                args = new StatusEventArgs(message, Resources.Error_16, type, new TimeSpan(0, 0, 5));
            }
            else if (type == StatusMessageType.Information)
            {
                args = new StatusEventArgs(message, Resources.Information_16, type);
            }
            else if (type == StatusMessageType.Success)
            {
                args = new StatusEventArgs(message, Resources.Succeeded_16, type, new TimeSpan(0, 0, 2));
            }
            args.Exception = ex;

            // notify the worker
            this.WorkItem.EventTopics["StatusUpdate"].Fire(this, args, WorkItem, PublicationScope.WorkItem);
        }

        #endregion

        #region Misc Methods

        public virtual void RefreshMainMenu()
        {
            // notify the worker
            this.WorkItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/MainMenuRefreshRequested"].Fire(View, EventArgs.Empty, WorkItem, PublicationScope.WorkItem);
        }

        public LANBEREX.Infrastructure.Security.BDPrincipal Principal
        {
            get
            {
                // Throws InvalidCastException if the thread principal is not a BDPrincipal.
                return (LANBEREX.Infrastructure.Security.BDPrincipal)System.Threading.Thread.CurrentPrincipal;
            }
        }

        public LANBEREX.Infrastructure.Security.BDIdentity Identity
        {
            get
            {
                return (LANBEREX.Infrastructure.Security.BDIdentity)System.Threading.Thread.CurrentPrincipal.Identity;
            }
        }

        #endregion

        #region Async Load Methods

        /// <summary>
        /// Runs a task asynchronously on a thread pool
        /// </summary>
        /// <param name="taskId">Unique taskId for the task. Can be used to perform actions on the current task</param>
        /// <param name="loadAction">The action that peforms the main processing</param>
        /// <param name="completeAction">Action to be completed after the load action has completed</param>
        /// <param name="loadArgs">The ExecutionState that caries the async op</param>
        public void ExecuteAsync(string taskId, Action<ExecutionState> loadAction, Action<ExecutionState> completeAction, ExecutionState loadArgs = null)
        {
            // Runs on the shared queue; completeAction runs after loadAction, and the task's start
            // and end show the shared status message.
            EnsureQueueHandlers();
            asyncLoadQueue.LoadAsync(taskId, loadAction, completeAction, loadArgs);
        }

        /// <summary>
        /// Runs a task asynchronously on a thread pool
        /// </summary>
        /// <param name="loadAction">The action that peforms the main processing</param>
        /// <param name="completeAction">Action to be completed after the load action has completed</param>
        public void ExecuteAsync(Action<ExecutionState> loadAction, Action<ExecutionState> completeAction)
        {
            // A fresh GUID id means callers cannot address this task later.
            ExecuteAsync(Guid.NewGuid().ToString(), loadAction, completeAction, null);
        }

        /// <summary>
        /// Runs a task asynchronously on a thread pool
        /// </summary>
        /// <param name="loadAction">The action that peforms the main processing</param>
        /// <param name="completeAction">Action to be completed after the load action has completed</param>
        /// <param name="loadArgs">The ExecutionState that caries the async op</param>
        public void ExecuteAsync(Action<ExecutionState> loadAction, Action<ExecutionState> completeAction, ExecutionState loadArgs)
        {
            ExecuteAsync(Guid.NewGuid().ToString(), loadAction, completeAction, loadArgs);
        }

        #endregion

        #region Message Dialog

        public DialogResult ShowMessageDialog(string text, string caption, MessageBoxButtons buttons)
        {
            return this.MessageBoxService.Show(text, caption, buttons, MessageBoxIcon.Information);
        }

        public DialogResult ShowMessageDialog(string text, string caption, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            return this.MessageBoxService.Show(text, caption, buttons, MessageBoxIcon.Information, defaultButton);
        }

        public DialogResult ShowMessageDialog(string text, string caption, MessageBoxIcon icon)
        {
            return this.MessageBoxService.Show(text, caption, MessageBoxButtons.OK, icon);
        }

        public DialogResult ShowMessageDialog(string text, string caption, MessageBoxIcon icon, MessageBoxButtons buttons)
        {
            return this.MessageBoxService.Show(text, caption, buttons, icon);
        }

        public DialogResult ShowMessageDialog(string text, string caption, MessageBoxIcon icon, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            return this.MessageBoxService.Show(text, caption, buttons, icon, defaultButton);
        }
        #endregion

        #endregion
    }
}
