namespace CMS.Business.DataDriven
{
  /// <summary>
  /// A named element carrying a set of attribute properties
  /// </summary>
  public interface IAttribute
  {
    /// <summary>
    /// The name of the element
    /// </summary>
    string Name { get; }

    /// <summary>
    /// The attribute properties of the element
    /// </summary>
    AttributeProperties Attributes { get; }
  }
}
