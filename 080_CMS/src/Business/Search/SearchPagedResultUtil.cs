/*
 * Collects search results across pages until a minimum count is reached, fetching later pages from
 * the search session and moving the caller's page reference along. Afterwards it either disposes
 * the stored search or leaves the reference on the next unread page.
 */
using CMS.Business.DataDriven;
using CMS.Config;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CMS.Business.Search
{
    public class SearchPagedResultUtil
    {
        public static List<ISearchResult> GetResults(ref
            ISearchPagedResult page,
            bool dispose = false)
        {
            return GetResults(ref page,
                CMSConfigurationSettings.GetConfigInt("cms.search.list.total.max", 5000),
                dispose);
        }

        public static List<ISearchResult> GetResults(ref ISearchPagedResult page, int min, bool dispose = true)
        {
            if (page == null)
            {
                return new List<ISearchResult>();
            }

            List<ISearchResult> results =
                    new List<ISearchResult>(page.Results);

            if (results.Count < min)
            {
                // For example, a minimum of 5000 with 1000 results per page, starting at page 0,
                // reads pages 1 to 4 and stops at 5000.
                for (int c = page.Page + 1; c < page.TotalPages; c++)
                {
                    page = SearchMgmtSessionSingleton.Session.GetNextSearchResults(page.Id, c);
                    results.AddRange(page.Results);

                    if (results.Count >= min)
                    {
                        break;
                    }
                }
            }

            // Without disposal, the caller's page moves one past the last page read, and that
            // page's results are not in the returned list; in the example above it becomes page 5.
            if (page.Page != page.TotalPages - 1 && !dispose)
            {
                page = SearchMgmtSessionSingleton.Session.GetNextSearchResults(page.Id, page.Page + 1);
            }

            if (dispose)
            {
                SearchMgmtSessionSingleton.Session.DisposeSearchResults(page.Id);
            }

            return results;
        }
    }
}
