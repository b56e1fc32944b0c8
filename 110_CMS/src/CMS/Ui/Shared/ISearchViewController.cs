/*
 * Contract for the object that drives an ISearchView. It holds the view and search box, exposes
 * the current search text, types and sort attribute, and runs searches asynchronously, returning
 * paged results.
 */
using System.Collections.Generic;
using CMS.Business.Search;
using CMS.Ui.Forms;
using System.Threading.Tasks;

namespace CMS.Ui.Shared
{
    public interface ISearchViewController
    {
        int DisplayTotal { get; }

        ISearchView View { get; set; }
        ISearchTextBox SearchTextBox { get; set; }
        List<string> UserDefinedFields { get; }
        string SearchText { get; }
        SearchAttribute SortAttribute { get; }

        //This is the list of file types selected by the user which we then search over
        List<SearchType> SearchTypes { get; set; }

        void ClearSearch();
        /// <summary>
        /// Takes the text, types and unique fields as separate arguments, while the other overload
        /// takes one ISearchDetails. Both default displayResultDetails to false.
        /// </summary>
        Task<ISearchPagedResult> PerformSearch(string searchText, List<SearchType> searchTypes, List<string> uniqueFields, bool displayResultDetails = false);
        Task<ISearchPagedResult> PerformSearch(ISearchDetails searchDetails, bool displayResultDetails = false);
        /// <summary>
        /// Returns a plain Task with no result, unlike the PerformSearch overloads.
        /// </summary>
        System.Threading.Tasks.Task PerformCategorisedSearches(ISearchDetails searchDetails);
        NextSearchResultPage GetNextPage();
    }
}
