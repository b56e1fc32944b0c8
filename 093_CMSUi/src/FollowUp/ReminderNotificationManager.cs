using System.Text;
using System.Threading;
using System.Collections;
using CMS.Business.FollowUp;
using CMS.Business.Util;
using CMS.Business.Notification;
using CMS.Ui.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Notification;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.Archive.MenuCommands;
using CMS.Ui.Case.Digest;
using CMS.Diary.Calendar.Ui;
using CMS.Diary.Calendar.Shared;
using System;
using CMS.Ui.Plugin;
using CMS.Business.Case;
using System.Linq;
using System.Collections.Generic;

namespace CMS.Ui.FollowUp{
	public class ReminderNotificationManager : UiEventSink{
		/// <summary>
		/// Built from whatever SynchronizationContext is current when the type is first touched, so
		/// the first access decides which thread UI events are marshalled to.
		/// </summary>
		private static ReminderNotificationManager instance = new ReminderNotificationManager(SynchronizationContext.Current);
		public static ReminderNotificationManager Instance{
			get{ return instance; }
		}

		#region Public class ReminderState
		/// <summary>
		/// Per-follow-up reminder bookkeeping: the follow-up itself plus an optional snooze
		/// measured from SnoozeStart.
		/// </summary>
		public class ReminderState{
			private IFollowUpInfo followUpInfo = null;
			public IFollowUpInfo FollowUp{
				get{return this.followUpInfo;}
				set{this.followUpInfo = value;}
			}

			private int snooze = 0;
			public int Snooze{
				get{return this.snooze;}
				set{this.snooze = value;}
			}

			private DateTime snoozeStart = DateTime.Now;
			public DateTime SnoozeStart{
				get{return this.snoozeStart;}
				set{this.snoozeStart = value;}
			}

			/// <summary>
			/// A snooze overrides the reminder offset. For example, snooze 10 with start 09:00
			/// prompts at 09:10. Without a snooze, a due date of 14:00 and a reminder of 15 prompts
			/// at 13:45.
			/// </summary>
			public DateTime PromptDate{
				get{
					if(snooze > 0)
						return(snoozeStart.AddMinutes(snooze));
					else if(followUpInfo is IDiaryAppointment && ((IDiaryAppointment)followUpInfo).RecurrencePattern != null)
						return DateTimeUtil.ToLocalDt((((IDiaryAppointment)followUpInfo).StartDate).Subtract(new System.TimeSpan(0, followUpInfo.FollowUpReminder, 0)));
					else
						return DateTimeUtil.ToLocalDt(this.FollowUp.FollowUpDueDate).Subtract(new System.TimeSpan(0, followUpInfo.FollowUpReminder, 0));
				}
			}
	
			/// <summary>
			/// A strict comparison, so a prompt time exactly equal to now waits for the next tick.
			/// </summary>
			public bool ShouldPrompt{
				get{return( PromptDate.Ticks < DateTime.Now.Ticks ); }
			}

			public string DueDateText{
				get{
					//if follow up is an appointment, use the start date instead of the due date (for recurrence patterns)
					DateTime dueDate = DateTimeUtil.ToLocalDt(this.FollowUp.FollowUpDueDate);
					if (followUpInfo is IDiaryAppointment && ((IDiaryAppointment)followUpInfo).RecurrencePattern != null)
                    {
						dueDate = DateTimeUtil.ToLocalDt(((IDiaryAppointment)followUpInfo).StartDate);
					}
					//calculate the different between the due date and the current date
					StringBuilder sb = new StringBuilder();
					DateTime now = DateTime.Now;
					// Only an exact tick match yields "Now". A gap of under a minute gives no day,
					// hour or minute parts, so the text can come out empty, or be only " overdue".
					if(dueDate.Ticks == now.Ticks){
						sb.Append("Now");
					}
					TimeSpan diff = TimeSpan.Zero;
					string appendText = String.Empty;
					if(dueDate.Ticks < now.Ticks){
						//the due date is behind the current date; invert it
						diff = new TimeSpan(now.Ticks - dueDate.Ticks);
						appendText = " overdue";
					}
					else{
						//the due date is ahead of the current date
						diff = new TimeSpan(dueDate.Ticks - now.Ticks);
					}
					//next step is to get the number of days, hours, and minutes
					//and append those values to the string builder object
					object[][] possible = new object[][]{
															new object[]{diff.Days, "day", "days"},
															new object[]{diff.Hours, "hour", "hours"},
															new object[]{diff.Minutes, "minute", "minutes"}
														};
					
					// Zero parts are skipped. For example, 1 day 0 hours 5 minutes overdue reads
					// "1 day 5 minutes overdue".
					foreach(object[] item in possible){
						int value = (int)item[0];
						if(value == 0) continue;

						if(sb.Length != 0){
							sb.Append(" ");
						}
						sb.Append(value.ToString());
						sb.Append(" ");
						// Picks index 1 for the singular word and index 2 for the plural from the
						// triple.
						int sinOrPlur = value == 1 ? 1 : 2;
						sb.Append(item[sinOrPlur].ToString());
					}
					//append the appendText (overdue)
					if(appendText != String.Empty){
						sb.Append(appendText);
					}
					return sb.ToString();
				}
			}

			public ReminderState(IFollowUpInfo followUpInfo){
				this.followUpInfo = followUpInfo;
			}

			public ReminderState(IFollowUpInfo followUpInfo, int snooze, DateTime snoozeStart) : this(followUpInfo) {
				this.snooze = snooze;
				this.snoozeStart = snoozeStart;
			}
		}
		#endregion

		#region Public Interfaces
        /// <summary>
        /// The cache of reminder states, indexed by follow up id
        /// </summary>
        public ReminderNotificationManager.ReminderState this[IFollowUpInfo info] 
        {
            get 
            {
                // Throws KeyNotFoundException for an unknown id rather than returning null.
                return reminderCache[info.FollowUpInfoID];
            }
            set
            {
                // The indexer reads with the same key, so an id not in the cache throws here
                // before the null check is reached.
                var state = reminderCache[info.FollowUpInfoID];
                if (state == null)
                    return;
                state.FollowUp = info;
            }
        }
		#endregion

		#region Private Data
		private System.Windows.Forms.Timer timer = null;
		private int[] cookies = null;
		private Dictionary<int, ReminderState> reminderCache = null;
		private System.Threading.ReaderWriterLock rwLock = null;
		private bool showInstancePrompts = false;
		private AppointmentUiController _appointmentUiController = null;
		private Dictionary<string, Action<IFollowUpInfo>> _addActions = null;
		private Dictionary<string, Action<IFollowUpInfo>> _updateActions = null;
		#endregion

        #region Constructors
        private ReminderNotificationManager(SynchronizationContext context) : base(context) {
			_addActions = new Dictionary<string, Action<IFollowUpInfo>>(StringComparer.OrdinalIgnoreCase);
			_addActions.Add("oe.diaryappointment", AddAppointmentFollowUp);
			_updateActions = new Dictionary<string, Action<IFollowUpInfo>>();
			_updateActions.Add("oe.diaryappointment", UpdateAppointmentFollowUp);
			rwLock = new System.Threading.ReaderWriterLock();
			
			timer = new System.Windows.Forms.Timer();
			// One minute between reminder checks. The timer stays off until the initial load has
			// finished.
			timer.Interval = 60000;
			timer.Tick += new EventHandler(OnReminder);
			timer.Enabled = false;

			_appointmentUiController = new AppointmentUiController();
		}
        #endregion

		#region Private Methods
		/// <summary>
		/// Runs on a thread-pool thread and replaces the cache under the writer lock. The load
		/// window starts at the start of the day 14 days back and ends at the end of today.
		/// </summary>
		private void AsynchLoadFollowUps(object state){
			this.rwLock.AcquireWriterLock(-1);
			try{
				reminderCache = new Dictionary<int, ReminderState>();
			}
			finally{
				this.rwLock.ReleaseWriterLock();
			}
			foreach(IActivitySource source in ActivityManager.Instance.Sources){
				if(source == null) continue;
				try{
					ArrayList folowupInfos = source.GetFollowUps(
						Authentication.Instance.LoggedOnUser,
						DateTimeUtil.StartOfDay(DateTime.Now).Subtract(new TimeSpan(14, 0, 0, 0)),
						DateTimeUtil.EndOfDay(DateTime.Now)
						);
					this.rwLock.AcquireWriterLock(-1);
					try{
						foreach(ActivityInfo info in folowupInfos){
							this.Add(info.Info as IFollowUpInfo);
						}
					}
					finally{
						this.rwLock.ReleaseWriterLock();
					}
				}
				catch(Exception ex){
					CMSLogger.Logger.Error("ReminderNotificationManager failed to get follow ups for source: " + source.Name, ex);
				}
			}
			// A Windows Forms timer has to be enabled on the UI thread, so the call is marshalled
			// through the MDI parent.
			DesktopMdiParent.Instance.MdiParent.Invoke(new CMS.Events.NoArgsDelegate(ThreadSafeEnableTimer));
			// Set only after the initial load, so follow-ups loaded at startup never trigger
			// instant prompts one by one.
			showInstancePrompts = true;
		}

		private void ThreadSafeEnableTimer(){
			this.timer.Enabled = true;
		}
		#endregion

		#region Public Methods
		public void Start(){
			try{
				// A timeout of -1 waits indefinitely.
				this.rwLock.AcquireWriterLock(-1);
				IList<string> modelIds = ActivityManager.Instance.NotifySources;
				this.cookies = new int[modelIds.Count];
				for(int i = 0; i < modelIds.Count; ++i){
					string modelId = modelIds[i];
					// The cookies are kept in the same order as NotifySources so that Stop can
					// unregister each one.
					this.cookies[i] = BusinessAdapter.Instance.Notification.Register(this, modelId, NotificationType.Undefined);
				}
				// Loading is queued while the writer lock is held, but the lock is released before
				// the work item runs.
				ThreadPool.QueueUserWorkItem(new WaitCallback(AsynchLoadFollowUps));
			}
			catch(Exception ex){
				CMSLogger.Logger.Error(ex);
			}
			finally{
				this.rwLock.ReleaseWriterLock();
			}
		}
		public void Stop(){
			try{
				this.rwLock.AcquireWriterLock(-1);
				this.timer.Enabled = false;
				if(this.cookies != null){
					foreach(int cookie in this.cookies){
						BusinessAdapter.Instance.Notification.Unregister(cookie);
					}
				}
				if(this.reminderCache != null){
					this.reminderCache.Clear();
					this.reminderCache = null;
				}
				// Stop runs under the writer lock. After it, the cache is null until Start reloads
				// it.
				ReminderNotificationForm.Instance.Terminate();
			}
			catch(Exception ex){
				CMSLogger.Logger.Error(ex);
			}
			finally{
				this.rwLock.ReleaseWriterLock();
			}
		}
		private void Add(IFollowUpInfo followUpInfo){
			// ModelId is read before the null check below, so a null follow-up throws here.
			if (!_addActions.ContainsKey(followUpInfo.ModelId))
			{
				//we don't care about the follow up if it has no reminders, or if it is signed"off"
				//we don't care about it if it doesn't belong to the currently logged on user
				if(
					!(followUpInfo != null &&
					followUpInfo.FollowUp != FollowUpType.Complete && 
					followUpInfo.FollowUpReminder != FollowUpInfoBase.NO_REMINDER &&
					followUpInfo.FollowUpUserID == Authentication.Instance.LoggedOnUser.ID)
				)
					return;

				//add the follow up to the dictionary
				this.reminderCache[followUpInfo.ID] = new ReminderState(followUpInfo);

				//if the follow up should prompt now, do it...
				if(showInstancePrompts && followUpInfo.FollowUpReminder == FollowUpInfoBase.INSTANT_REMINDER){
					// Re-entrant call: this takes the writer lock again on the same thread, which
					// ReaderWriterLock allows.
					this.OnReminder(this, new EventArgs());
				}
			}
			else
			{
				_addActions[followUpInfo.ModelId].Invoke(followUpInfo);
			}
		}
		private void AddAppointmentFollowUp(IFollowUpInfo followUpInfo)
		{
			if (followUpInfo is IDiaryAppointment && (followUpInfo as IDiaryAppointment).RecurrencePattern != null)
			{
				// Replaces a recurring appointment with its next occurrence after now. A null
				// result is filtered out by the check below.
				IDiaryAppointment nextOccurrence = _appointmentUiController.CalculateNextOccurrenceAfterTime(followUpInfo as IDiaryAppointment, DateTime.Now);
				followUpInfo = nextOccurrence;
			}

			//we don't care about the follow up if it has no reminders, or if it is signed"off"
			//we don't care about it if it doesn't belong to the currently logged on user
			if (
				!(followUpInfo != null &&
				followUpInfo.FollowUp != FollowUpType.Complete &&
				followUpInfo.FollowUpReminder != FollowUpInfoBase.NO_REMINDER &&
				followUpInfo.FollowUpUserID == Authentication.Instance.LoggedOnUser.ID)
			)
				return;

			//add the follow up to the dictionary
			this.reminderCache[followUpInfo.ID] = new ReminderState(followUpInfo);

			//if the follow up should prompt now, do it...
			if (showInstancePrompts && followUpInfo.FollowUpReminder == FollowUpInfoBase.INSTANT_REMINDER)
			{
				this.OnReminder(this, new EventArgs());
			}

		}
		private void UpdateAppointmentFollowUp(IFollowUpInfo followUpInfo)
		{
			if (followUpInfo == null)
				return;

			//we don't care about the follow up if it has no reminders, or if it is signed"off"
			//we don't care about it if it doesn't belong to the currently logged on user
			if (
				!(followUpInfo.FollowUp != FollowUpType.Complete &&
				followUpInfo.FollowUpReminder != FollowUpInfoBase.NO_REMINDER &&
				followUpInfo.FollowUpUserID == Authentication.Instance.LoggedOnUser.ID)
			)
				Remove(followUpInfo);

			//if the follow up is not in the dictionary, add it
			if (!this.reminderCache.ContainsKey(followUpInfo.ID))
			{
				Add(followUpInfo);
			}
			else
			{
				// Remove then Add rebuilds the state, so recurrence is recalculated and any snooze
				// is dropped.
				Remove(followUpInfo);
				Add(followUpInfo);
			}
		}

		/// <summary>
		/// Models with a registered update action bypass the generic path. A null follow-up throws
		/// on ModelId before its null check.
		/// </summary>
		private void Update(IFollowUpInfo followUpInfo){
			if (_updateActions.ContainsKey(followUpInfo.ModelId))
			{
				_updateActions[followUpInfo.ModelId].Invoke(followUpInfo);
			}
			else
			{
				if (followUpInfo == null)
					return;

				//we don't care about the follow up if it has no reminders, or if it is signed"off"
				//we don't care about it if it doesn't belong to the currently logged on user
				if (
					!(followUpInfo.FollowUp != FollowUpType.Complete && 
					followUpInfo.FollowUpReminder != FollowUpInfoBase.NO_REMINDER &&
					followUpInfo.FollowUpUserID == Authentication.Instance.LoggedOnUser.ID)
				)
					Remove(followUpInfo);

				//if the follow up is not in the dictionary, add it
				if (!this.reminderCache.ContainsKey(followUpInfo.ID))
				{
					Add(followUpInfo);
				}
				ReminderState state = null;
				if (this.reminderCache.ContainsKey(followUpInfo.ID))
				{
					state = this.reminderCache[followUpInfo.ID];
				}
				if (state == null)
				{
					Remove(followUpInfo);
				}
				else
				{
					//update the follow up object
					state.FollowUp = followUpInfo;
				}
			}
		}

		private void Remove(IFollowUpInfo followUpInfo){
			this.reminderCache.Remove(followUpInfo.ID);
		}

		/// <summary>
		/// Called from the timer, and inline from Add while the writer lock is already held.
		/// </summary>
		private void OnReminder(object sender, EventArgs e){
			//get the reminder states to prompt
            //creates appointments for recurring appointments
			ArrayList states = new ArrayList();
			try{
				this.rwLock.AcquireWriterLock(-1);
				// Iterates over a copy because the loop replaces or removes cache entries.
				foreach(ReminderState state in new List<ReminderState>(this.reminderCache.Values)){
					if(state.ShouldPrompt){
						if (state.FollowUp is IDiaryAppointment && ((IDiaryAppointment)state.FollowUp).RecurrencePattern != null)
						{
							// Advances a recurring appointment past the current occurrence's end.
							// The old state is still the one prompted, and the cache now holds the
							// next occurrence.
							IDiaryAppointment appointment = _appointmentUiController.CalculateNextOccurrenceAfterTime(state.FollowUp as IDiaryAppointment, DateTimeUtil.ToLocalDt(((IDiaryAppointment)state.FollowUp).EndDate));
							if (appointment == null) //remove if NULL
							{
								if (this.reminderCache.ContainsKey(state.FollowUp.ID))
								{
									this.reminderCache.Remove(state.FollowUp.ID);
								}
							}
							else
							{
								this.reminderCache[state.FollowUp.ID] = new ReminderState(appointment);
							}
						}
						states.Add(state);
					}
				}
			}
			catch(Exception ex){
				CMSLogger.Logger.Error(ex);
			}
			finally{
				rwLock.ReleaseWriterLock();
			}

			// The form is called after the lock is released, so UI work never holds the lock.
			if(states.Count > 0){
				ReminderNotificationForm.Instance.AddReminders(states);
			}
		}

		public override void OnUiEvent(ObjectEventArgs e){
			IFollowUpInfo info = e.EventObject as IFollowUpInfo;
			// Events for objects that are not follow-ups are ignored.
			if(info == null) return;
			try{
				this.rwLock.AcquireWriterLock(-1);
				switch(e.EventType){
					case NotificationType.CREATE:
						this.Add(info);
						break;
					case NotificationType.UPDATE:
						Update(info);
						break;
					case NotificationType.DELETE:
						Remove(info);
						break;
				}
			}
			catch(Exception ex){
				CMSLogger.Logger.Error(ex);
			}
			finally{
				this.rwLock.ReleaseWriterLock();
			}
		}
		#endregion
	}
}
