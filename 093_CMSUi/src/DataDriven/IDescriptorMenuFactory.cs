using System.Collections.Generic;
using CMS.Business.DataDriven;

namespace CMS.Ui.DataDriven
{
    /// <summary>
    /// Builds the menu commands of a data-driven model, or of records of it, for a context (e.g.
    /// "SEARCH"). MenuActionManager hands out the model's own factory (its "menufactory" attribute)
    /// or DefaultMenuFactory.
    /// </summary>
    public interface IDescriptorMenuFactory
    {
        List<ICommand> GetMenuCommands(IDataDrivenModel ddModel, string context);

        List<ICommand> GetMenuCommands(List<IDDInfoDescriptor> oidList, string context);
    }
}
