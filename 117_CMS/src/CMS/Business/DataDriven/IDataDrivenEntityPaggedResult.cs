using System;
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
  /// <summary> Holds the paginated results for data driven entities          
  ///</summary>
  public interface IDataDrivenEntityPaggedResult
  {
    /// <summary>
    /// ID of the cached search results.
    /// </summary>
    Guid Id { get; set; }

    /// <summary>
    /// Gets or sets the total number of search results.
    /// </summary>
    int TotalResults { get; set; }

    /// <summary>
    /// Gets or sets the number of the page.
    /// </summary>
    int Page { get; set; }

    /// <summary>
    /// Gets or sets the total number of pages.
    /// </summary>
    int TotalPages { get; set; }

    /// <summary>
    ///Gets or sets the list of search results.
    /// </summary>
    List<int> Results { get; set; }

    /// <summary>
    /// Gets or sets the list of filter chars.
    /// </summary>
    List<char> Filters { get; set; }
  }
}
