/*
 * Process control: start, stop, scheduled task registration, process info and the current
 * ServerStatus. Unregistering takes a long cookie rather than the task object.
 */
using System.Collections.Generic;
using CMS.Task;

namespace CMS.Business.Process
	{

	public interface IProcessMgmtSession : IPing
		{
		bool							Start();
		bool							Stop();

		bool							RegisterScheduledTask(ITask task);
		bool							UnregisterScheduledTask(long cookie);

		Dictionary<string, string>		GetProcessInfo();

		ServerStatus					ServerStatus { get; }
		}
	}
