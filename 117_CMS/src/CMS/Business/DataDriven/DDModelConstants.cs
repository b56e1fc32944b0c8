/*
 * Plain string constants: because they are const, their values are copied into calling code at
 * compile time, so changing one means rebuilding every assembly that uses it.
 */
namespace CMS.Business.DataDriven
{
  /// <summary>
  /// Constants used for exchanging data with the schema
  /// </summary>
  public static class DDModelConstants
  {
    #region Constants
    public const string CASE_MODEL_ROLE = "case";
    public const string CLIENT_MODEL_ROLE = "client";
    public const string TIMESHEET_MODEL_ROLE = "timesheet";
    public const string ID_ROLE = "ID";
    public const string NAME_ROLE = "name";
    public const string CLOSED_ROLE = "closed";
    public const string SEARCH_NAME = "searchName";
    /// <summary>
    /// Same text as DDAttrModelConstants.SEARCHABLE.
    /// </summary>
    public const string SEARCHABLE = "searchable";
    public const string SEARCH_ABSTRACT = "searchAbstract";
    public const string UNIQUE_ID = "uniqueid";
    #endregion Constants
  }
}
