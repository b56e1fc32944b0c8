/*
 * Returns data-driven models and takes one model back to update.
 */
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
  public interface IModelLoader
  {
    List<IDataDrivenModel> Get();
    void Update(IDataDrivenModel model);
  }
}
