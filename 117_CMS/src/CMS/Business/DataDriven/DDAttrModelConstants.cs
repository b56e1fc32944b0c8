namespace CMS.Business.DataDriven
{
  /// <summary>
  /// Constants for Data-Driven Model Attributes
  /// </summary>
  public static class DDAttrModelConstants
  {
    #region Constants
    /// <summary>
    /// Keys for attribute properties in the schema; they must match the schema spelling.
    /// </summary>
    public const string SUMMARY_DISPLAY = "summarydisplay";
    public const string SEARCHABLE = "searchable";
    public const string REPLACEMENT = "replacement";
    #endregion Constants
  }
}
