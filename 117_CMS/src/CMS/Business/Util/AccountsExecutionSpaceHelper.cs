/*
 * Chooses the accounts execution space once, at construction. A single found plugin is used as is;
 * among several, the first enabled one whose PluginInstance is not ExecutionSpace wins. If nothing
 * is chosen, a new ExecutionSpace fills the field, so it is never null after the constructor.
 */
using CMS.Business.Plugin;

namespace CMS.Business.Util
{
	public class AccountsExecutionSpaceHelper
	{
		public IAccountsExecutionSpace AccountsExecutionSpace;

		/// <summary>
		/// Set the Accounts execution space.
		/// </summary>
		public AccountsExecutionSpaceHelper()
		{
			var pluginManager = new PluginManager();
			
			pluginManager.InterfacePlugin = true;
			pluginManager.PluginType = typeof(IAccountsExecutionSpace);
			var plugins = pluginManager.GetPlugins();
			if (plugins.Count == 1)
			{
				AccountsExecutionSpace = plugins[0] as IAccountsExecutionSpace;
			}
			else if (plugins.Count > 1)
			{
				foreach (var plugin in plugins)
				{
					var accountsExecutionSpace = plugin as IAccountsExecutionSpace;
					if (accountsExecutionSpace != null)
					{
						// Skips plugins that report ExecutionSpace, since that is the fallback.
						if (accountsExecutionSpace.PluginInstance == typeof(ExecutionSpace) || !accountsExecutionSpace.IsEnabled)
						{
							continue;
						}

						AccountsExecutionSpace = accountsExecutionSpace;
						break;
						
					}
				}
			}
			
			if (AccountsExecutionSpace == null)
			{
				AccountsExecutionSpace = new ExecutionSpace();
			}
		}
	}
}
