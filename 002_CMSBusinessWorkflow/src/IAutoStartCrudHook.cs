/*
 * CRUD hook contract for auto start that adds a settable data-driven model.
 */
using CMS.Business.DataDriven;

namespace CMS.Business.Workflow
{
    public interface IAutoStartCrudHook : IDDServerCrudHook {
        IDataDrivenModel Model { get; set; }
    }
}
