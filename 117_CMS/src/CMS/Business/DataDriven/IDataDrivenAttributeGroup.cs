using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
  /// <summary> Provides the characteristics of a data-driven attribute grouping          
  ///</summary>
  public interface IDataDrivenAttributeGroup
  {
    /// <summary>
    /// Index of this group
    /// </summary>
    int Index { get; set; }
    
    /// <summary>
    /// Attribute group name
    /// </summary>
    string Name { get; set; }
    /// <summary>
    /// Attribute group display name
    /// </summary>
    string DisplayName { get; set; }
    /// <summary>
    /// Attribute group description
    /// </summary>
    string Description { get; set; }
    /// <summary>
    /// Attribute model collection
    /// </summary>
    List<IDataDrivenAttributeModel> DDAttributes { get; set; }
  }
}
