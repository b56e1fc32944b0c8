using System.Collections.Generic;
using CMS.Business.Security.Shared;

namespace CMS.Business.DataDriven
{
  /// <summary>
  /// Base description of a data-driven entity
  /// </summary>
  public interface IDDInfoDescriptor
  {
    /// <summary>
    /// The ID is unique only within its ModelId, so both are needed to find an entity.
    /// </summary>
    int ID { get; set; }
    string ModelId { get; set; }
    string Name { get; set; }
    AccessControlList AccessControlList { get; }
    Dictionary<string, object> SummaryAttributes { get; }
  }
}
