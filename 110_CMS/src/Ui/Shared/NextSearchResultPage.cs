using System;
using System.Collections.Generic;

using CMS.Business.Search;

namespace CMS.Ui.Shared
{

    /// <summary>
    /// Persistent object to store searching requirements for next page
    /// </summary>
    [Serializable]
    public class NextSearchResultPage
    {
        public bool IsLastPage { get; set; }

        public List<ISearchResult> Results { get; set; }
    }
}
