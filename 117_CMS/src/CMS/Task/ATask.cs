/*
 * Base for scheduled tasks. It stores the name, start time, repeat interval and end time, and
 * hands them out through the ITask getters. Subclasses supply ExecuteTask.
 */
using System;
using CMS.Config;

namespace CMS.Task 
{
	/// <summary>
	/// Summary description for ATask.
	/// </summary>
	public abstract class ATask : ITask 
	{
		protected string taskTime;
		protected string interval;
		protected string name;
        protected string endTime;

		public abstract void ExecuteTask(object sender, Schedule.ScheduledEventArgs args);

        public ATask(string name, string taskTime, string interval, string endTime = "")
		{
			this.name = name;
			this.taskTime = taskTime;
			this.interval = interval;
            this.endTime = endTime;

			// A config value under cms.task.<name>.time replaces both time and interval; for
			// example "01:00:00|span" sets taskTime to 01:00:00 and interval to span.
			string taskCustomTimeKey = string.Format("cms.task.{0}.time", name);
			string timeOverridePlusInterval = CMSConfigurationSettings.AppSettings[taskCustomTimeKey];
			if (!string.IsNullOrEmpty(timeOverridePlusInterval))
			{
				string[] szTimeAndInterval = timeOverridePlusInterval.Split('|');
				// A value without exactly one '|' is ignored, and endTime is never overridden.
				if (szTimeAndInterval.Length == 2)
				{
					this.taskTime = szTimeAndInterval[0];
					this.interval = szTimeAndInterval[1];
				}
			}
		}

		#region ITask Members

		public string GetName()
		{
			return this.name;
		}

		public string GetTaskTime()
		{
			return this.taskTime;
		}

		public string GetTaskRepeatInterval()
		{
			return this.interval;
		}

        public string GetTaskEndTime()
        {
            return this.endTime;
        }
		#endregion
	}
}
