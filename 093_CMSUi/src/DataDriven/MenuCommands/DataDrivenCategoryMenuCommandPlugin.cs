/*
 * Registers the data-driven case menus through two plugin descriptors, each naming a loader type
 * and a category. The category loader makes one DataDrivenCategoryMenuCommand per distinct
 * category among the non-obsolete models in DDMdlCache. The instance loader makes one creation
 * item per creatable top-level model for a given client, across all categories.
 */
using CMS.Ui.Case.MenuCommands;
using CMS.Ui.Plugin;
using CMS.Business.Domain;
using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Ui.Client.MenuItems;
using CMS.Business.Util;

namespace CMS.Ui.DataDriven.MenuCommands
{
    public class DataDrivenCategoryMenuCommandPlugin : ICaseCategoryMenuCommandPlugin
    {
       
        /// <summary>
        /// Returns a type, not an instance, so the loader is created by whoever reads this
        /// descriptor.
        /// </summary>
        public Type PluginInstance
        {
            get { return typeof(DataDrivenCategoryMenuCommandLoader); }
        }


        public string Category
        {
           
           
            get { return DataDrivenCategoryMenuCommand.CATEGORY; }
        }


    }

    public class DataDrivenInstanceMenuCommandPlugin : ICaseInstanceMenuCommandPlugin
    {

        public Type PluginInstance
        {

            get { return typeof ( DataDrivenInstanceMenuCommandLoader ); }
        }
   

        public string Category
        {
            get { return DataDrivenInstanceMenuCommand.CATEGORY; }
        }

    }

    public class DataDrivenCategoryMenuCommandLoader : IDataDrivenCaseCategoryLoader
    {
        #region IMenuLoader Members

        public CaseCategoryMenuCommand[] CategoryMenuCommands
        {
            get
            {
               
                // The keys ignore case, so the categories "Sales" and "sales" yield one command,
                // named after whichever model is enumerated first.
                Dictionary<string, CaseCategoryMenuCommand> commands = new Dictionary<string, CaseCategoryMenuCommand>(StringComparer.OrdinalIgnoreCase);
               
                foreach (IDataDrivenCaseModel model in DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true).Values)
                {
                    if (model.Obsolete)
                    {
                        continue;
                    }

                    // Only obsolete models are skipped here. A category whose models all have a
                    // parent, or all have allowCreate set to false, still gets a command, but
                    // Initialize adds no items to it.
                    if (!commands.ContainsKey(model.Category))
                    {
                        // The command is only constructed here; its items appear once Initialize
                        // runs with a client provider.
                        commands[model.Category] = new DataDrivenCategoryMenuCommand(model.Category) ;
                    }
                }
              
                return new List<CaseCategoryMenuCommand>(commands.Values).ToArray();
            }
        }

        #endregion
    }

    class DataDrivenInstanceMenuCommandLoader : IDataDrivenCaseInstanceLoader
    {

        #region IMenuLoader Members

        /// <summary>
        /// No category filter is applied. Each model that is top-level, not obsolete and creatable
        /// gets an item, and each item wraps clientDes in its own ClientProvider.
        /// </summary>
        public CaseInstanceMenuCommand[] GetInstanceMenuCommands(IClientInfoDescriptor clientDes)
        {
            List<CaseInstanceMenuCommand> list = new List<CaseInstanceMenuCommand> ();

            foreach (IDataDrivenCaseModel model in DDMdlCache.Instance.GetModels <IDataDrivenCaseModel> (true).Values)
            {
                if ((model.ParentModel != null || model.Obsolete) 
                        || (model.Attributes .ContainsKey ( "allowCreate") 
                        && (string .Compare ( model.Attributes [ "allowCreate"], bool .FalseString, true ) == 0)))
                {
                    continue;
                }
                DataDrivenInstanceMenuCommand cmd = new DataDrivenInstanceMenuCommand (new ClientProvider (clientDes));
                cmd.Category  = model.Category;
                cmd.Instance  = model.Instance;
                list.Add (cmd );
            }
            return list .ToArray ();
        }

        #endregion
    }
}
