/*
 * Base class for UI listeners. OnEvent returns at once and hands the event to a thread-pool
 * thread. That thread either posts OnUiEvent to the captured SynchronizationContext, normally the
 * UI thread, or calls it directly on the pool thread when no context was given.
 */
using System;
using CMS.Business.Notification;
using CMS.Business.Util;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Windows.Forms;

namespace CMS.Ui.Notification
{
    // a listener for session based events and the consumer of data cache/user interface events
    public abstract class UiEventSink : INotificationSink
    {
        protected SynchronizationContext context;

        public abstract void OnUiEvent(ObjectEventArgs e);

        [Obsolete("Please use UiEventSink(SynchronizationContext context) to ensure that all ui calls are thread safe", false)]
        public UiEventSink() { }

        public UiEventSink(SynchronizationContext context)
        {
            this.context = context;
        }

        public void OnEvent(ObjectEventArgs e)
        {
            // Queuing keeps the caller, such as the pull thread, from waiting on UI work.
            ThreadPool.QueueUserWorkItem(new WaitCallback(_OnEvent), e);
        }
        
        private void _OnEvent(object eventObj)
        {
            ObjectEventArgs e = eventObj as ObjectEventArgs;
            if (e == null)
            {
                CMSLogger.Logger.Warn("A null event has been passed to the event preprocessor");
                return;
            }

			try
			{
                if (context != null)
                {
                    // With a context, the try covers only the Post; an exception in OnUiEvent
                    // surfaces later on the context's thread and is not logged here.
                    context.Post(state =>
                    {
                        OnUiEvent(e);
                    }, null);
                }
                else
                {
                    OnUiEvent(e);
                }
            }
            catch (Exception ex)
			{
				CMSLogger.Logger.Error("Firing Internal Event [" + e.EventKey + "]", ex);
            }
		}
    }
}
