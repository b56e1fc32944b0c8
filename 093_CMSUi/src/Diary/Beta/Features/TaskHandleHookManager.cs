/*
 * Singleton that collects the ITaskHandleHook plugins returned by PluginManager into the Hooks
 * list.
 */
using System.Collections.Generic;
using CMS.Business.Plugin;

namespace CMS.Ui.Diary.Beta.Features
{
	public class TaskHandleHookManager
	{
		private static TaskHandleHookManager _instance;

		public List<ITaskHandleHook> Hooks { get; private set; }

		public static TaskHandleHookManager Instance
		{
			get
			{
				// The manager and its plugin list are built on first access to Instance, then
				// reused.
				if (_instance == null)
				{
					_instance = new TaskHandleHookManager();
				}
				return _instance;
			}
		}

		private TaskHandleHookManager()
		{
			// initialize hooks
			Hooks = new List<ITaskHandleHook>();
			PluginManager pm = new PluginManager();
			pm.InterfacePlugin = true;
			pm.PluginType = typeof(ITaskHandleHook);
			foreach (ITaskHandleHook plugin in pm.GetPlugins())
			{
				Hooks.Add(plugin);
			}
		}


	}
}
