/*
 * Task that gives a start time and a period, can reset its timer, and executes.
 */
using System;

namespace CMS.Business.Process
	{
	public interface IScheduledTask
		{
		bool		GetTaskName();
		DateTime	GetStartTime();
		TimeSpan	GetPeriodicExecutionTime();
		void		ResetTimer();
		bool		ExecuteTask();

		}
	}
