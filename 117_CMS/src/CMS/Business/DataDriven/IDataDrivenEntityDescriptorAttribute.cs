namespace CMS.Business.DataDriven
{
  /// <summary> Provides a single attribute that describes the characteristics of a entity          
  ///</summary>
  public interface IDataDrivenEntityDescriptorAttribute
  {
    /// <summary>
    /// The name of the descriptor
    /// </summary>
    string Name { get; set; }

    /// <summary>
    /// The role of the attribute (refer to schema)
    /// </summary>
    string Role { get; set; }

    /// <summary>
    /// The value
    /// </summary>
    string Value { get; set; }

    /// <summary>
    /// Indicates whether this attribute should be be displayed in a summary representation of the entity
    /// </summary>
    bool SummaryDisplay { get; set; }
  }
}
