using System;
using System.Collections.Generic;
using CMS.Business.Util;
using Schedule;

#region admin notes
// ------------------------------------------------------------------------------------------------------------------------
// Problem:
//			specify a format string in the config file and the time will
//			be converted to a DateTime class so can be used by the Schdule.cs
//		1. format string to DateTime class
//		2. initialize DateTime class with the time of day that we're interested in
//
//
//
// Design:
//		accept TimeSpan in configuration file in the form -- "00:00:0.0"
//		then convert to DateTime, add to task and execute
//
//
//
// ------------------------------------------------------------------------------------------------------------------------
#endregion

namespace CMS.Task
{
	/// <summary>
	/// Summary description for TaskScheduler.
	/// </summary>
	public class TaskScheduler
	{

		private static TaskScheduler instance = null;
		public static TaskScheduler Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new TaskScheduler();
				}

				return instance;
			}
		}

		class TimerScheduledItemWrapper
		{
			ScheduleTimer _scheduledTimer = null;
			IScheduledItem _scheduledItem = null;
			public TimerScheduledItemWrapper(ScheduleTimer timer, IScheduledItem item)
			{
				this._scheduledTimer = timer;
				this._scheduledItem = item;
			}

			public ScheduleTimer Timer
			{
				get
				{
					return _scheduledTimer;
				}
			}
			public IScheduledItem ScheduledItem
			{
				get
				{
					return _scheduledItem;
				}
			}
		}

		/// <summary>
		/// The key is DateTime.Now.Ticks at registration, advanced past any key already in use.
		/// </summary>
		private Dictionary<Int64, TimerScheduledItemWrapper> cookieToTimerTable = new Dictionary<long, TimerScheduledItemWrapper>();

		private TaskScheduler()
		{
			LoadConfigTasks();

		}

		/// <summary>
		/// Runs on the finalizer thread. Because instance is static, this finalizer does not run
		/// while the process is alive.
		/// </summary>
		~TaskScheduler()
		{
			UnRegisterAll();
		}

		private void LoadConfigTasks()
		{
			
		}

		private void timer_Error(object obj, ExceptionEventArgs args)
		{
			CMSLogger.Logger.Error("Automatic Timer failed.", args.Error);
		}

		public Int64 RegisterTask(ITask task)
		{
			if (task == null)
			{
				throw new System.ArgumentNullException("Task cannot be null");
			}

			// Stays -1 when registration fails, because the exception is only logged.
			Int64 cookie = -1;

			try
			{
				// create a timer
				ScheduleTimer timer = new ScheduleTimer();
				timer.Error += new ExceptionEventHandler(timer_Error);

				// compose schedule item
				// @note - flexible way to do this would be if the config file contained strings that could be passed straight to instantiate a class
				// using something like object = object.Parse("classname", "ctor params")
                string taskRepeatInterval = task.GetTaskRepeatInterval();
                string taskTimeFrom = task.GetTaskTime();

                IScheduledItem scheduledItem = null;
                // "span", in any case, means run repeatedly every TimeSpan parsed from the task
                // time, such as "00:30:00", starting from now. Any other interval string goes to
                // ScheduledTime together with the time.
                if (String.Compare(taskRepeatInterval, "span", true) == 0)
                {
                    scheduledItem = new SimpleInterval(System.DateTime.Now, TimeSpan.Parse(taskTimeFrom));
                }
                else
                {
                    scheduledItem = new ScheduledTime(taskRepeatInterval, taskTimeFrom);
                }

				// execute our task 
				timer.Elapsed += new ScheduledEventHandler(task.ExecuteTask);

				// add event to timer and run
				timer.AddEvent(scheduledItem);
				timer.Start();

				// do some caching
				cookie = System.DateTime.Now.Ticks;
				while (this.cookieToTimerTable.ContainsKey(cookie))
				{
					cookie++;
				}
				
				CMSLogger.Logger.Info("Registered scheduled task - " + task.GetName() + ". Next execution time - " + scheduledItem.NextRunTime(DateTime.Now, false).ToString());

				this.cookieToTimerTable[cookie] = new TaskScheduler.TimerScheduledItemWrapper(timer, scheduledItem);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("Failed to register task - " +task.GetName(), ex);
			}

			return cookie;
		}

		public void UnRegisterTask(Int64 cookie)
		{
			// The entry stays in the table after unregistering, so GetNextRunTime still reports
			// times for stopped timers.
			if (!this.cookieToTimerTable.ContainsKey(cookie))
			{
				CMSLogger.Logger.Warn("Unable to unregister task with cookie - " + cookie.ToString());
				return;
			}

			// tell the timer we're done
			TimerScheduledItemWrapper wrapper = this.cookieToTimerTable[cookie];
			wrapper.Timer.ClearJobs();
			wrapper.Timer.Stop();

			CMSLogger.Logger.Info("Unregistered scheduled task cookie " + cookie.ToString());
		}

		public void UnRegisterAll()
		{
			foreach (Int64 key in this.cookieToTimerTable.Keys)
			{
				this.UnRegisterTask(key);
			}
		}


		/// <summary>
		/// Returns DateTime ticks 0 for an unknown cookie.
		/// </summary>
		public DateTime GetNextRunTime(Int64 cookie)
		{
			if (!this.cookieToTimerTable.ContainsKey(cookie))
			{
				return new DateTime(0);
			}

			TaskScheduler.TimerScheduledItemWrapper wrapper = this.cookieToTimerTable[cookie];

			if (wrapper == null || wrapper.ScheduledItem == null)
			{
				return new DateTime(0);
			}

			return wrapper.ScheduledItem.NextRunTime(System.DateTime.Now, true);
		}
	}
}
