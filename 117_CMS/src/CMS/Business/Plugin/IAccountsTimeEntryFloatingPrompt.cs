using ValvaTor;
using System.Collections.Generic;

namespace CMS.Business.Plugin
{
	/// <summary>
	/// A plugin that is designed to be displayed on a floating window when a user creates a
	/// costing for a matter where the public folder is set.
	/// </summary>
	public interface IAccountsTimeEntryFloatingPrompt
	{
		/// <summary>
		/// Launches the prompt in raw C#. The method is expected to spawn a thread that in turn
		/// launches a Windows.Forms.Form or the WPF equivalent. This yields control back to the
		/// calling thread which in this case was an office command bridge plugin method.
		/// </summary>
		/// <param name="properties">Configuration (runtime) properties</param>
		void Launch(AddinCostObject properties);

		/// <summary>
		/// Gets the names of task types to populate the UI list.
		/// </summary>
		/// <returns></returns>
		List<string> GetTaskTypeNames();
	}
}
