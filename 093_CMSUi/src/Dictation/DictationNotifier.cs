/*
 * Shows the logged-on user a prompt when a dictation is created for them or reassigned to them,
 * through one shared instance. Start registers a single sink for two notification classes and
 * keeps the returned cookies, and Shutdown unregisters whichever cookies were set. The sink drops
 * events for other users. It then either hands the dictation to a taskbar popup or shows a yes/no
 * message box, and on a yes it opens the dictation viewer inside the main MDI window.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using CMS.Business.Dictation;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Diary;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.Dictation
{
	/// <summary>
	/// Summary description for DictationNotifier.
	/// </summary>
	public class DictationNotifier
	{
		/// <summary>
		/// Created eagerly; the constructor is protected, so outside code reaches the notifier only
		/// through Instance.
		/// </summary>
		private static DictationNotifier _instance = new DictationNotifier();
		public static DictationNotifier Instance
		{
			get {return _instance;}
		}

		/// <summary>
		/// A cookie of -1 means that class is not registered, which is how Shutdown knows what to
		/// skip.
		/// </summary>
		private int _dictationCookie=-1;
		private int _dictationReassignCookie=-1;

		protected DictationNotifier()
		{
		}

		public void Start()
		{
			// The base sink is given the synchronization context that is current when Start runs.
			EventSink eventSink = new EventSink(SynchronizationContext.Current);
			INotificationSink notificationHandler = eventSink;
			// DICTATION is registered for CREATE only, but DICTATIONREASSIGN is registered for
			// ALL, so the sink receives every reassign event type and narrows them to UPDATE
			// itself.
			_dictationCookie = BusinessAdapter.Instance.Notification.Register(notificationHandler, NotificationClass.DICTATION.ToString(), NotificationType.CREATE);
			_dictationReassignCookie = BusinessAdapter.Instance.Notification.Register(notificationHandler, NotificationClass.DICTATIONREASSIGN.ToString(), NotificationType.ALL);			
		}

		public void Shutdown()
		{
			if (_dictationCookie != -1)
				BusinessAdapter.Instance.Notification.Unregister(_dictationCookie);
			if (_dictationReassignCookie!=-1)
				BusinessAdapter.Instance.Notification.Unregister(_dictationReassignCookie);
		}

		private class EventSink : UiEventSink
		{
			public EventSink(SynchronizationContext context) : base(context) {}

			public override void OnUiEvent(ObjectEventArgs e)
			{
                DictationInfo dictation = e.EventObject as DictationInfo;
				if (dictation == null)
					return;

				try
				{
                    //This is what makes the popup only appear for this user
                    if (dictation.User.ID != Authentication.Instance.LoggedOnUser.ID)
                    {
                        return;
                    }
					// Because && binds tighter than ||, this accepts either a reassign UPDATE or a
					// dictation CREATE; any other reassign event type ends here with no prompt.
					if (e.EventClass == NotificationClass.DICTATIONREASSIGN.ToString() 
						&& e.EventType == NotificationType.UPDATE 
                        || (e.EventClass == NotificationClass.DICTATION.ToString() && e.EventType == NotificationType.CREATE))
					{
                        if (TaskbarNotifyController.Instance.UseTaskbarPopups)
                        {
                            string caption = TaskbarNotifyController.FormatTitleMessage(DomainManager.Instance.Domain,
                                            "Dictation Notification",
                                            string.Empty);
                            TaskbarNotifyController.DisplayMessage(
                                            caption,
                                            "A new Dictation has arrived, would you like to view it?",
                                            dictation,
                                            ThreadSafeShowDictation);
                           
                        }
                        else
                        {
                            // While the modal box is open, further events that reach this sink
                            // return here instead of stacking a second box.
                            if (Showing)
                            {
                                return;
                            }
                            Showing = true;
                            DialogResult result = ReminderMessageBox.Show("A new Dictation has arrived, would you like to view it?",
                                                DomainManager.Instance.Domain + " - Dictation Notification", true);
                            if (result == DialogResult.Yes)
                            {
                                // Invoke runs the show on the MDI parent's thread; passing new
                                // object[] { null } makes args null, which ThreadSafeShowDictation
                                // does not read.
                                DesktopMdiParent.Instance.MdiParent.Invoke(new ThreadSafeMethod(ThreadSafeShowDictation), new object[] { null });
                            }
                            Showing = false;
                        }
					}
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
				}
			}

            private bool Showing
            {
                get { return isShowing; }
                set { isShowing = value; }
            }

            private bool isShowing = false;

			protected delegate void ThreadSafeMethod(object[] args);
            
			/// <summary>
			/// Attaches the viewer singleton (a new one if the old was disposed) to the MDI parent,
			/// raises it and brings the application forward; failures are logged rather than
			/// thrown.
			/// </summary>
			protected void ThreadSafeShowDictation(object[] args)
			{
				try
				{
					DictationViewer dictationViewer = DictationViewer.Instance;
					dictationViewer.MdiParent = DesktopMdiParent.Instance.MdiParent;
					dictationViewer.Show();
					dictationViewer.BringToFront();
					SingletonApplication.MakeVisible();
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
				}
			}
		}
	}
}
