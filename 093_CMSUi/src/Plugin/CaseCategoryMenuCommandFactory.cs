/*
 * Builds the sorted list of case-category menu commands from the registered category plugins. The
 * constructor fills a static category-to-plugin table once per process from
 * CaseCategoryMenuCommandPluginManager. CreateAll then creates a fresh instance of each plugin and
 * initializes its commands with the client provider. It merges commands that share the same Text
 * into one entry before sorting by Text.
 */
using System.Collections;

namespace CMS.Ui.Plugin
{
	public class CaseCategoryMenuCommandFactory
	{
		/// <summary>
		/// Shared by all factories; null until the first constructor runs, after which later
		/// constructors reuse it unchanged.
		/// </summary>
		private static Hashtable _categoryMenuCommandPlugins = null;		
		public CaseCategoryMenuCommandFactory()
		{
			if(_categoryMenuCommandPlugins != null)
				return;

			_categoryMenuCommandPlugins = new Hashtable();
			CaseCategoryMenuCommandPluginManager manager = 
				new CaseCategoryMenuCommandPluginManager();		
			ArrayList categoryMenuCommandPlugins = manager.GetPlugins();

			foreach(ICaseCategoryMenuCommandPlugin
				plugin in categoryMenuCommandPlugins)
			{	
				// Hashtable.Add throws ArgumentException if two plugins report the same Category.
				_categoryMenuCommandPlugins.Add(plugin.Category, plugin);				
			}
		}

		public ArrayList CreateAll(CMS.Ui.Client.MenuItems.IClientProvider clientProvider)
		{			
			Hashtable allCategoryMenuCommands = new Hashtable();

			foreach(string category in _categoryMenuCommandPlugins.Keys)
			{				
				ICaseCategoryMenuCommandPlugin categoryMenuCommandPlugin = (ICaseCategoryMenuCommandPlugin)
					_categoryMenuCommandPlugins[category];

				object plugin = System.Activator.CreateInstance(categoryMenuCommandPlugin.PluginInstance);
                // Data-driven loaders supply several commands. They are initialized and added only
                // when a provider with a non-null Client exists, so without one they contribute
                // nothing.
                if (plugin is IDataDrivenCaseCategoryLoader)
				{
                    IDataDrivenCaseCategoryLoader dataMenu =
                        plugin as IDataDrivenCaseCategoryLoader;

                    foreach (CMS.Ui.Case.MenuCommands.CaseCategoryMenuCommand menu in dataMenu.CategoryMenuCommands)
                    {
                        if ((clientProvider != null) &&
                            (clientProvider.Client != null))
                        {
                            menu.Initialize(clientProvider);
                            AddCaseCategoryMenuCommand(menu, allCategoryMenuCommands);
                        }
                    }
				}
				else
				{              
                    CMS.Ui.Case.MenuCommands.CaseCategoryMenuCommand categoryMenuCommand =                
                        plugin as CMS.Ui.Case.MenuCommands.CaseCategoryMenuCommand;    
                    if(categoryMenuCommand == null)
                        continue;

                    // Plain command plugins are initialized even when clientProvider is null.
                    categoryMenuCommand.Initialize(clientProvider);
                   
                    AddCaseCategoryMenuCommand(categoryMenuCommand, allCategoryMenuCommands);
				}				
			}

			// Hashtable order is unspecified, so the sort by Text fixes the menu order.
			ArrayList results = new ArrayList(allCategoryMenuCommands.Values);
			results.Sort(new CaseCategoryMenuCommandComparer());

            return results;
		}

        /// <summary>
        /// Merges by Text: the first command seen with a given Text becomes the entry, and which
        /// one that is depends on Hashtable key order. Later commands only add child commands whose
        /// Text the entry lacks. Example: "Billing" with {A, B}, then "Billing" with {B, C}, leaves
        /// one "Billing" holding A, B and C.
        /// </summary>
        private void AddCaseCategoryMenuCommand(CMS.Ui.Case.MenuCommands.CaseCategoryMenuCommand categoryCommand, 
            Hashtable commands)
        {
            if (commands.ContainsKey(categoryCommand.Text))    
            {
                CMS.Ui.Case.MenuCommands.CaseCategoryMenuCommand command =           
                    commands[categoryCommand.Text] as CMS.Ui.Case.MenuCommands.CaseCategoryMenuCommand;    

                foreach (CMS.Ui.Case.MenuCommands.CaseMenuCommand instance in categoryCommand.MenuCommands)
                {
                    bool found = false;
                    foreach (CMS.Ui.Case.MenuCommands.CaseMenuCommand instCommand in command.MenuCommands)
                    {
                        if(instCommand.Text == instance.Text)
                        {
                            found = true;
                            break;
                        }
                    }
                    if(found == false)
                        command.MenuCommands.Add(instance);
                }
            }
            else
                commands[categoryCommand.Text] = categoryCommand;        
        }
    }

	public class CaseCategoryMenuCommandComparer : System.Collections.IComparer
	{

		public int Compare(object a, object b)
		{	
			CMS.Ui.Case.MenuCommands.CaseCategoryMenuCommand commandA = a as CMS.Ui.Case.MenuCommands.CaseCategoryMenuCommand;
			CMS.Ui.Case.MenuCommands.CaseCategoryMenuCommand commandB = b as CMS.Ui.Case.MenuCommands.CaseCategoryMenuCommand;
			// Culture-sensitive string comparison of the command Text.
			return commandA.Text.CompareTo(commandB.Text);    
		}
	}
}
