/*
 * Supplies data-driven entities that match free search text.
 */
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
  public interface IEntityProvider
  {
    List<IDataDrivenInfo> ProvideEntities(string searchText);
  }
}
