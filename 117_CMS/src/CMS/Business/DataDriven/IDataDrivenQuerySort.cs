namespace CMS.Business.DataDriven
{
  /// <summary> A single element for a data driven query sort, whcih tells us the attribute we want to sort on and by whtat order            
  ///</summary>
  public interface IDataDrivenQuerySort
  {
    /// <summary>
    /// Readonly access to thye sort attribute
    /// </summary>
    string SortAttributeName { get; }

    /// <summary>
    /// Readonly access to the sort order
    /// </summary>
    DataDrivenQuerySortOrder SortOrder { get; }
  }
}
