/*
 * Builds the instance menu commands shown for a case category. The constructor groups every
 * ICaseInstanceMenuCommandPlugin by Category into lists, so one category can hold several plugins.
 * Create instantiates the plugins of the requested category. It then adds matching commands from
 * the data-driven loaders registered under the "DataDriven" category for the given client, and
 * returns the result sorted by Text.
 */
using System.Collections;
using CMS.Business.DataDriven;
using CMS.Ui.Client.MenuItems;

namespace CMS.Ui.Plugin
{
	public class CaseInstanceMenuCommandFactory
	{
		/// <summary>
		/// Maps a category name to an ArrayList of its plugins, in the order GetPlugins returned
		/// them.
		/// </summary>
		public Hashtable instanceMenuCommandPlugins = null;
		
		public CaseInstanceMenuCommandFactory()
		{
			instanceMenuCommandPlugins = new Hashtable();
			CaseInstanceMenuCommandPluginManager manager = 
				new CaseInstanceMenuCommandPluginManager();		
			ArrayList instanceMenuCommmandPlugins = manager.GetPlugins();
            foreach (ICaseInstanceMenuCommandPlugin
                plugin in instanceMenuCommmandPlugins)
            {
                ArrayList instanceMenuCommands = null;
                if (instanceMenuCommandPlugins.ContainsKey(plugin.Category))
                    instanceMenuCommands = (ArrayList)
                        instanceMenuCommandPlugins[plugin.Category];
                else
                {
                    instanceMenuCommands = new ArrayList();
                    instanceMenuCommandPlugins.Add(plugin.Category, instanceMenuCommands);
                }
                instanceMenuCommands.Add(plugin);
            }
		}

        public ArrayList Create(string category, CMS.Business.DataDriven.IClientInfoDescriptor clientDes)
		{
			ArrayList commands = new ArrayList();            
			if(instanceMenuCommandPlugins.ContainsKey(category))
			{
				ArrayList instanceMenuCommands = (ArrayList)
					instanceMenuCommandPlugins[category];

				foreach(ICaseInstanceMenuCommandPlugin
							plugin in instanceMenuCommands)
				{					
					// Each plugin type must be a CaseInstanceMenuCommand, or the cast throws
					// InvalidCastException. A new command is made on every call.
					CMS.Ui.Case.MenuCommands.CaseInstanceMenuCommand 
						instanceMenuCommand = 
                        (CMS.Ui.Case.MenuCommands.CaseInstanceMenuCommand)
					System.Activator.CreateInstance(plugin.PluginInstance);					

					commands.Add(instanceMenuCommand);
				}									
			}

            // get DataDriven request cateogories
            ArrayList dataMenuCommandPlugins = instanceMenuCommandPlugins["DataDriven"] as ArrayList;
            // Runs for every requested category. A loader's commands are kept only if their
            // Category equals the requested one; for example, asking for "Billing" keeps a
            // loader's "Billing" commands and skips the rest.
            if (dataMenuCommandPlugins != null)
            {
                foreach (ICaseInstanceMenuCommandPlugin plugin in dataMenuCommandPlugins)
                {
                    IDataDrivenCaseInstanceLoader dat =
                        System.Activator.CreateInstance(plugin.PluginInstance) as IDataDrivenCaseInstanceLoader;

                    if (dat == null)
                        continue;

                    CMS.Ui.Case.MenuCommands.CaseInstanceMenuCommand[] datMenus = dat.GetInstanceMenuCommands(clientDes);
                    // The foreach casts each element to IDataDrivenCaseInstance, so a command that
                    // does not implement it throws InvalidCastException.
                    foreach (IDataDrivenCaseInstance instanceMenu in datMenus)
                    {
                        if (instanceMenu.Category != category)
                            continue;

                        commands.Add(instanceMenu);
                    }
                }
            }
			commands.Sort(new CaseInstanceMenuCommandComparer());

			return commands;
		}
	}

	public class CaseInstanceMenuCommandComparer : System.Collections.IComparer
	{

		public int Compare(object a, object b)
		{	
			CMS.Ui.Case.MenuCommands.CaseInstanceMenuCommand commandA = a as CMS.Ui.Case.MenuCommands.CaseInstanceMenuCommand;
			CMS.Ui.Case.MenuCommands.CaseInstanceMenuCommand commandB = b as CMS.Ui.Case.MenuCommands.CaseInstanceMenuCommand;
			return commandA.Text.CompareTo(commandB.Text);    
		}
	}
}
