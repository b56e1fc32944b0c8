namespace CMS.Business.DataDriven
{
  /// <summary>
  /// A replacement tag that can be cloned and knows its own formatter.
  /// </summary>
  public interface IReplacementTag: IClassInitialiser, System.ICloneable
	{
    /// <summary>
    /// Get a replacement calulator for a replacement tag
    /// </summary>
    /// <returns>IReplacementFormatter</returns>
    IReplacementFormatter GetReplacementFormatter();

    /// <summary>
    /// Get/Set the tag of the replacement
    /// </summary>
    string Tag { get; set; }

    /// <summary>
    /// Marks a tag defined by a user rather than one from the schema.
    /// </summary>
    bool UserDefined { get; set; }
  }
}
