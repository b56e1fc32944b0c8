namespace CMS.Business.DataDriven
{
  /// <summary> IDataDrivenAttribute holds a single attribute with a value           
  ///</summary>
  public interface IDataDrivenAttribute
  {
    /// <summary>
    /// The Model this attribute belongs to.
    /// </summary>
    IDataDrivenAttributeModel Model { get; }

    /// <summary>
    /// The value of the attribute
    /// </summary>
    object Value { get; set; }

    /// <summary>
    /// Whether this attribute has been changed since entity was loaded
    /// </summary>
    bool IsDirty { get; set; }
  }
}
