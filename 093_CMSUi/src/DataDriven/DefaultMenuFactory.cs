/*
 * Builds the default context-menu commands. A model alone gives just a create command. A selection
 * gives open plus a separator when it holds exactly one item, then create and delete.
 */
using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Ui.DataDriven.Menu;

namespace CMS.Ui.DataDriven
{
    public class DefaultMenuFactory : IDescriptorMenuFactory
    {
        public List<ICommand> GetMenuCommands(IDataDrivenModel ddModel, string context)
        {
            if (ddModel == null)
                throw new ArgumentNullException();

            List<ICommand> list = new List<ICommand>();
            list.Add(new CreateInfoCommand(ddModel));

            return list;
        }

        public List<ICommand> GetMenuCommands(List<IDDInfoDescriptor> oidList, string context)
        {
            if (oidList == null)
                throw new ArgumentNullException();

            List<ICommand> list = new List<ICommand>();

            // An empty selection yields an empty list rather than an exception.
            if (oidList.Count == 0)
                return list;

            // Create is offered for the model of the first descriptor only, even with a larger
            // selection.
            string modelId = oidList[0].ModelId;
            IDataDrivenModel ddModel = DDMdlCache.Instance.GetModel(modelId);                        
            bool multiSelect = (oidList.Count > 1);
            
            if (!multiSelect)
            {
                list.Add(new OpenInfoCommand(oidList[0]));
                list.Add(new SeperatorCommand());                
            }

            list.Add(new CreateInfoCommand(ddModel));            
            // Delete receives the whole selection list.
            list.Add(new DeleteInfoCommand(oidList));
            
            return list;
        }                
    }
}
