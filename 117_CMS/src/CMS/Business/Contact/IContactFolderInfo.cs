namespace CMS.Business.Contact
{
  /// <summary>
  /// Represents a contact folder; folders can nest by ParentFolderID within a category.
  /// </summary>
  public interface IContactFolderInfo : CMS.Business.Util.IInfo
  {
    /// <summary>
    /// The category id this folder belongs to
    /// </summary>
    int CategoryID { get; set; }

    /// <summary>
    /// The parent folder id of thsi one
    /// </summary>
    int ParentFolderID { get; set; }

    /// <summary>
    /// Provide descriptive identification of this instance.
    /// </summary>
    /// <returns>string</returns>
    string ToString();
    
  }
}
