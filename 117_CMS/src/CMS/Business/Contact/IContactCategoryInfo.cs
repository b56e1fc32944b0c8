namespace CMS.Business.Contact
{
  /// <summary> Represents the contract for Category information
  /// </summary>
  public interface IContactCategoryInfo : CMS.Business.Util.IInfo
  {
    /// <summary>
    /// The prefix added to insert replacements
    /// </summary>
    string ReplacementPrefix { get; set; }

    /// <summary>
    /// Provide descriptive identification of this instance.
    /// </summary>
    /// <returns>string</returns>
    string ToString();
  }
}
