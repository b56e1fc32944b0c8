/*
 * Runs searches on a thread-pool thread through the search management session and shows the
 * results in an ISearchView, one display page at a time. The results field holds the server-side
 * paged result, which is released with DisposeSearchResults when it is replaced, cleared or read
 * to the end. Display pages of DisplayTotal items are built on demand and cached by index in
 * resultPages, so paging back does not query again. The View property must be set before any
 * search, paging or ClearSearch call, since nearly every method uses it. Categorised searches run
 * one search per document, case and client type in parallel and show a single combined result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CMS.Config;
using CMS.Business;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Doc;
using CMS.Business.Search;
using CMS.Business.Util;
using CMS.Ui.Navigator;
using CMS.Ui.Shared;
using CMS.Ui.Forms;
using CMS.Ui.Util;

using System.Threading.Tasks;

namespace CMS.Ui
{
    public class SearchViewController : ISearchViewController
    {
        #region FIELDS

        #region Constructors

        public SearchViewController() {}

        #endregion Constructors

        public const string SEARCH_LIST_KEY = "cms.search.list";
        public const bool DEFAULT_SEARCH = true;

        /// <summary>
        /// Details of the search last started. These feed the UserDefinedFields, SearchText and
        /// SortAttribute properties, and the "Capped at" check in GetResultsLabelText.
        /// </summary>
        private ISearchDetails currentSearch = null;
        private List<SearchType> searchOptions = new List<SearchType>();

        private ISearchView view = null;
        private ISearchPagedResult results = null;
        private ISearchTextBox searchTextBox = null;

        /// <summary>
        /// resultPages maps a display page index to the items shown on it. resultPageResults maps
        /// the same index to the server page numbers read to build it. Both are filled lazily by
        /// SearchResults and rebuilt for each new search.
        /// </summary>
        private Dictionary<int, List<ISearchResult>> resultPages = null;
        private Dictionary<int, List<int>> resultPageResults = null;
        /// <summary>
        /// -1 means no results are shown; each successful search sets it to 0.
        /// </summary>
        private int currentPage = -1;

        /// <summary>
        /// Compared case-insensitively with the clicked link text. Any other text moves back one
        /// page.
        /// </summary>
        private const string NEXT_LINK = "Next";

        private const string TOO_GENERAL_EXCEPTION = "The search term you entered was too general - please enter a more specific search.";
        private const string SEARCH_TEXT_EXCEPTION = @"The search text {0} is not formatted correctly. Please review your search text and try again.";

        #endregion Fields

        #region PROPERTIES

        /// <summary>
        /// Read from configuration on every access (default 100), so a change affects the next page
        /// fetched.
        /// </summary>
        public int DisplayTotal
        {
            get
            {
                return CMSConfigurationSettings.GetConfigInt("cms.search.list.total", 100);
            }
        }

        public ISearchView View
        {
            get { return view; }
            // Assigning a view subscribes the controller to its page-link and close events, so
            // paging and result cleanup work only after this setter has run.
            set {
                view = value;
                view.SearchPageSelected += new Action<string>(OnSearchPageSelected);
                view.OnClose += OnViewClose;
            }
        }

        /// <summary>
        /// Releases the server-side results when the view closes. The local caches and currentPage
        /// are left as they are.
        /// </summary>
        private void OnViewClose(object sender, EventArgs e)
        {
            if (results != null)
            {
                SearchMgmtSessionSingleton.Session.DisposeSearchResults(results.Id);
            }
        }

        public ISearchTextBox SearchTextBox
        {
            get { return searchTextBox; }
            set { searchTextBox = value; }
        }

        public List<SearchType> SearchTypes
        {
            get { return searchOptions; }
            set { searchOptions = value; }
        }

        /// <summary>
        /// These three properties return empty defaults (an empty list, an empty string and null)
        /// until a search has started.
        /// </summary>
        public List<string> UserDefinedFields
        {
            get { return currentSearch != null ? currentSearch.UserDefinedFields : new List<string>(); }
        }

        public string SearchText
        {
            get { return currentSearch != null ? currentSearch.SearchText : string.Empty; }
        }

        public SearchAttribute SortAttribute
        {
            get { return currentSearch != null ? currentSearch.SortAttribute : null; }
        }

        #endregion PROPERTIES

        #region PUBLIC METHODS

        /// <summary>
        /// Returns the controller to its state before the first search: view emptied, server
        /// results disposed and caches dropped.
        /// </summary>
        public void ClearSearch()
        {
            view.Clear();

            if (results != null)
            {
                SearchMgmtSessionSingleton.Session.DisposeSearchResults(results.Id);
            }

            resultPages = null;
            resultPageResults = null;
            currentPage = -1;
            results = null;
        }

        #endregion PUBLIC METHODS

        #region PRIVATE MORTHODS

        /// <summary>
        /// Builds SearchDetails from raw inputs, stamps the logged-on user id, and takes
        /// DisplayTotal and the max result cap (default 1000) from configuration. currentSearch is
        /// replaced before the search runs. The inner overload catches its own errors, so this
        /// catch mainly covers building the details.
        /// </summary>
        private async Task<ISearchPagedResult> PerformSearchAsync(string searchText, List<SearchType> searchTypes, List<string> uniqueFields, bool displayResultDetails)
        {
            try
            {
                view.Clear();

                currentSearch = new SearchDetails(searchText, searchTypes);
                currentSearch.UserDefinedFields = uniqueFields;
                currentSearch.UserId = Authentication.Instance.LoggedOnUser.ID;
                currentSearch.Total = DisplayTotal;
                currentSearch.MaxResults = CMSConfigurationSettings.GetConfigInt("cms.search.list.max", 1000);

                ISearchPagedResult returnResult = await PerformSearchAsync(currentSearch, displayResultDetails);
                return returnResult;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        //search view lets us know it wants more results
        public NextSearchResultPage GetNextPage()
        {
            currentPage++;
            List<ISearchResult> results = SearchResults(currentPage);

            NextSearchResultPage returnPage = new NextSearchResultPage()
            {
                IsLastPage = this.results.TotalPages - 1 == currentPage,
                Results = results
            };

            return returnPage;
        }

        /// <summary>
        /// On a cache miss, GetResults reads DisplayTotal items starting at the handle's current
        /// page and may replace the handle through ref. The page numbers it moved across are
        /// recorded; for example, starting at 2 and ending at 4 records [2, 3, 4].
        /// </summary>
        private List<ISearchResult> SearchResults(int page)
        {
            if (!resultPages.ContainsKey(page))
            {
                int resultPage = results.Page;
                resultPages[page] = SearchPagedResultUtil.GetResults(ref results, DisplayTotal, false);

                resultPageResults[page] = new List<int>() { resultPage };

                for (int i = resultPage + 1; i <= results.Page; i++)
                {
                    resultPageResults[page].Add(i);
                }

                // Once the handle sits on its last server page, nothing more can be read, so the
                // server copy is released. Pages already cached can still be shown afterwards.
                if (results.Page == results.TotalPages - 1)
                {
                    SearchMgmtSessionSingleton.Session.DisposeSearchResults(results.Id);
                }
            }

            return resultPages[page];
        }

        /// <summary>
        /// Sets the wait cursor and drops the previous server results before the category searches
        /// start. Each category search's finally block restores the cursor, and the caches are
        /// rebuilt later in UpdateResultsFromCategorisedSearch.
        /// </summary>
        private void ClearResultsForCategorisedSearch()
        {
            // ensure we clear the form
            view.Clear();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            if (results != null)
            {
                SearchMgmtSessionSingleton.Session.DisposeSearchResults(results.Id);
            }
            results = null;
        }
        /// <summary>
        /// Installs the combined result as the current search, the same way a normal search's
        /// success path does. It also passes the per-category hit counts to the view and shows the
        /// first page without result details.
        /// </summary>
        private void UpdateResultsFromCategorisedSearch(ISearchDetails searchDetails, ISearchPagedResult pagedResults, Dictionary<string, Tuple<int, int>> categorisedHitCounts)
        {
            results = pagedResults;
            resultPages = new Dictionary<int, List<ISearchResult>>();
            resultPageResults = new Dictionary<int, List<int>>();
            currentPage = 0;
            currentSearch = searchDetails;

            view.SetCategorisedSearchLabelInfo(categorisedHitCounts);
            view.DisplayResults(SearchResults(currentPage), false);

            results.TotalResults = pagedResults.TotalResults;

            view.SetResultsLabelText(GetResultsLabelText(results));

            view.HideLoadingPanel();
        }

        /// <summary>
        /// Runs one category search; the session call itself runs on a further thread-pool task.
        /// Text-format and too-many-clauses errors are shown in the view, and other errors are only
        /// logged. After any error the method returns the results field, which
        /// ClearResultsForCategorisedSearch set to null before the categories started.
        /// </summary>
        private async Task<ISearchPagedResult> PerformCategorisedSearchAsync(ISearchDetails searchDetails)
        {
            try
            {
                searchDetails.Total = DisplayTotal;
                searchDetails.MaxResults = CMSConfigurationSettings.GetConfigInt("cms.search.list.max", 1000);

                ISearchPagedResult pagedResults = await System.Threading.Tasks.Task.Run(() => SearchMgmtSessionSingleton.Session.Search(searchDetails, false));
                return pagedResults;
            }
            catch (SearchTextException ste)
            {
                CMSLogger.Logger.Error(ste);
                view.DisplayError(string.Format(SEARCH_TEXT_EXCEPTION, searchDetails.SearchText));
            }
            catch (CMSLuceneTooManyClausesException ltmce)
            {
                CMSLogger.Logger.Error(ltmce);
                view.DisplayError(TOO_GENERAL_EXCEPTION);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

            return results;
        }

        /// <summary>
        /// Main search path, in order: clear the view, show the loading panel and wait cursor,
        /// release the previous server results, apply the totals from configuration, search on a
        /// thread-pool thread, reset the caches to page 0 and display the first page. On failure,
        /// the error is logged and sometimes shown, and the loading panel and cursor are reset in
        /// finally.
        /// </summary>
        private async Task<ISearchPagedResult> PerformSearchAsync(ISearchDetails searchDetails, bool displayResultDetails)
        {
            try
            {
                // ensure we clear the form
                view.Clear();

                // show the loading panel
                view.ShowLoadingPanel();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                if (results != null)
                {
                    SearchMgmtSessionSingleton.Session.DisposeSearchResults(results.Id);
                }
                searchDetails.Total = DisplayTotal;
                searchDetails.MaxResults = CMSConfigurationSettings.GetConfigInt("cms.search.list.max", 1000);

                // Cleared before the await because the old handle was just disposed. If the search
                // throws, the field is null rather than pointing at released results.
                results = null;
                // run the search
                results = await System.Threading.Tasks.Task.Run(() => SearchMgmtSessionSingleton.Session.Search(searchDetails, false));

                // The caches are reset only after the search succeeds. After a failure the old
                // caches remain, but results is null.
                resultPages = new Dictionary<int, List<ISearchResult>>();
                resultPageResults = new Dictionary<int, List<int>>();
                currentPage = 0;
                currentSearch = searchDetails;

                view.DisplayResults(SearchResults(currentPage), displayResultDetails);
                view.SetResultsLabelText(GetResultsLabelText(results));
                view.HideLoadingPanel();
                return results;
            }
            catch (SearchTextException ste)
            {
                CMSLogger.Logger.Error(ste);
                view.DisplayError(string.Format(SEARCH_TEXT_EXCEPTION, searchDetails.SearchText));
            }
            catch (CMSLuceneTooManyClausesException ltmce)
            {
                CMSLogger.Logger.Error(ltmce);
                view.DisplayError(TOO_GENERAL_EXCEPTION);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            finally
            {
                view.HideLoadingPanel();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

            return results;
        }



        /// <summary>
        /// Any text other than "Next" counts as Previous. For example, from currentPage 2
        /// "Previous" shows page 1 from the cache, while "Next" to an uncached page reads from the
        /// server and may throw PageExpiredException. Any error clears the whole search.
        /// </summary>
        private void OnSearchPageSelected(string text)
        {
            try
            {
                view.ClearCurrentPage();

                currentPage = (string.Compare(text, NEXT_LINK, true) == 0) ? currentPage + 1 : currentPage + -1;

                view.DisplayResults(SearchResults(currentPage), false);
                view.SetResultsLabelText(GetResultsLabelText(results));
            }
            catch (PageExpiredException pee)
            {
                System.Windows.Forms.MessageBox.Show("This search has expired, please run the search again.",
                    string.Format("{0} - Search Expired", DomainManager.Instance.Domain),
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                            System.Windows.Forms.MessageBoxIcon.Asterisk);
                ClearSearch();
                CMSLogger.Logger.Error(pee);
            }
            catch (Exception e)
            {
                ClearSearch();
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Also enables the Previous and Next links, before the zero-result check. Example label:
        /// 42 hits gives " 42 results (Page 1 of 5)", 1 hit gives " 1 result", and a count equal to
        /// MaxResults starts with "Capped at". The page suffix appears only when the view shows
        /// next and previous labels.
        /// </summary>
        private string GetResultsLabelText(ISearchPagedResult results)
        {
            if (view.DisplayNextPrevLabels())
            {
                view.EnablePrevious(currentPage != 0);
                view.EnableNext(currentPage + 1 != this.results.TotalPages);
            }
            else
            {
                view.EnableNext(false);
                view.EnablePrevious(false);
            }


            if (results.TotalResults == 0)
            {
                return string.Empty;
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(string.Format("{0} {1} result{2}", results.TotalResults == currentSearch.MaxResults ? "Capped at" : String.Empty, results.TotalResults, results.TotalResults == 1 ? String.Empty : "s"));
            if (view.DisplayNextPrevLabels())
            {
                sb.Append(string.Format(" (Page {0} of {1})", currentPage + 1, this.results.TotalPages));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Changing the style clears the list search page's current search; any failure is only
        /// logged.
        /// </summary>
        public static void ChangeSearchStyle(bool useGoogleStyleSearch)
        {
            try
            {
                ListSearchNavigatorPage.Instance.Controller.ClearSearch();
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }


        #endregion PRIVATE MORTHODS

        #region New Async Methods

        /// <summary>
        /// Public entry points; both overloads await the private implementation and return its
        /// result, which is null when the search failed.
        /// </summary>
        public async Task<ISearchPagedResult> PerformSearch(string searchText, List<SearchType> searchTypes, List<string> uniqueFields, bool displayResultDetails = false)
        {
            return await PerformSearchAsync(searchText, searchTypes, uniqueFields, displayResultDetails);
        }

        public async Task<ISearchPagedResult> PerformSearch(ISearchDetails searchDetails, bool displayResultDetails)
        {
            return await PerformSearchAsync(searchDetails, displayResultDetails);
        }

        /// <summary>
        /// Splits the request into one search per type present in SearchOptions, for documents,
        /// cases and clients. These run concurrently and are keyed by type name. If none of these
        /// types is present, no search runs and an empty id list is passed to the combine step.
        /// </summary>
        public async System.Threading.Tasks.Task PerformCategorisedSearches(ISearchDetails searchDetails)
        {
            // Clear any old results for these searches
            ClearResultsForCategorisedSearch();

            CMSLogger.Logger.Info($"Performing categorised search on {searchDetails.SearchText}");

            // We'll use a dictionary to track each async search categorically
            Dictionary<string, Task<ISearchPagedResult>> tasks = new Dictionary<string, Task<ISearchPagedResult>>();

            // Each category gets its own SearchDetails holding only that type's options and a copy
            // of the user-defined fields list. This way the parallel searches share no list
            // instance with each other or with the caller.
            if (searchDetails.SearchOptions.Any(s => s.Type == DefaultInfoTypes.Instance.DocumentType))
            {
                // We're searching documents, so child objects must also be loaded. Build new SearchDetails to perform that search.
                SearchDetails docSearchDetails = new SearchDetails(
                    searchDetails.SearchText,
                    new List<SearchType>(searchDetails.SearchOptions.Where(s => s.Type == DefaultInfoTypes.Instance.DocumentType).ToList()),
                    new List<string>(searchDetails.UserDefinedFields),
                    searchDetails.SortAttribute,
                    searchDetails.UserId
                );
                tasks.Add(DefaultInfoTypes.Instance.DocumentType, System.Threading.Tasks.Task.Run(() => PerformCategorisedSearchAsync(docSearchDetails)));
            }

            if (searchDetails.SearchOptions.Any(s => s.Type == DefaultInfoTypes.Instance.CaseType))
            {
                // We're searching cases, so child objects must also be loaded. Build new SearchDetails to perform that search.
                SearchDetails caseSearchDetails = new SearchDetails(
                    searchDetails.SearchText,
                    new List<SearchType>(searchDetails.SearchOptions.Where(s => s.Type == DefaultInfoTypes.Instance.CaseType).ToList()),
                    new List<string>(searchDetails.UserDefinedFields),
                    searchDetails.SortAttribute,
                    searchDetails.UserId
                );
                tasks.Add(DefaultInfoTypes.Instance.CaseType, System.Threading.Tasks.Task.Run(() => PerformCategorisedSearchAsync(caseSearchDetails)));
            }

            if (searchDetails.SearchOptions.Any(s => s.Type == DefaultInfoTypes.Instance.ClientType))
            {
                // We're searching clients, so child objects must also be loaded. Build new SearchDetails to perform that search.
                SearchDetails clientSearchDetails = new SearchDetails(
                    searchDetails.SearchText,
                    new List<SearchType>(searchDetails.SearchOptions.Where(s => s.Type == DefaultInfoTypes.Instance.ClientType).ToList()),
                    new List<string>(searchDetails.UserDefinedFields),
                    searchDetails.SortAttribute,
                    searchDetails.UserId
                );
                tasks.Add(DefaultInfoTypes.Instance.ClientType, System.Threading.Tasks.Task.Run(() => PerformCategorisedSearchAsync(clientSearchDetails)));
            }

            // Wait for all parallel searches to finish
            await System.Threading.Tasks.Task.WhenAll(tasks.Select(t => t.Value).ToArray());
            // A category search that failed returns null, so it is left out of the count here
            // and of the combined results below.
            CMSLogger.Logger.Info($"Categorised {tasks.Where(x => x.Value.Result != null).Sum(x => x.Value.Result.TotalResults)} search results returned");

            // We have multiple sets of results; combine them into a single result
            List<Guid> resultGuids = new List<Guid>();
            // Only the server-side ids of the successful category results are collected; the
            // session combines them into one result.
            foreach(var task in tasks)
            {
                if (task.Value.Result != null)
                {
                    resultGuids.Add(task.Value.Result.Id);
                }
            }

            CMSLogger.Logger.Info($"Combining paged results for {resultGuids.Count}");
            try
            {
                // Item1 holds the per-category hit counts given to the view, and Item2 is the
                // combined paged result. When Item1 is null, the view stays cleared and results
                // stays null.
                Tuple<Dictionary<string, Tuple<int, int>>, ISearchPagedResult> categorisedHitCounts = SearchMgmtSessionSingleton.Session.CombineCategorisedPagedResults(searchDetails, resultGuids);
                CMSLogger.Logger.Info($"Combined paged results [ {(categorisedHitCounts.Item1 == null ? "null" : categorisedHitCounts.Item1.Count.ToString())} ]");

                if (categorisedHitCounts.Item1 != null)
                {
                    UpdateResultsFromCategorisedSearch(searchDetails, categorisedHitCounts.Item2, categorisedHitCounts.Item1);
                }
            }
            catch(Exception ex)
            {
                // Failures while combining results are only logged, leaving the view empty.
                CMSLogger.Logger.Error(ex);
            }
        }
        #endregion
    }
}
