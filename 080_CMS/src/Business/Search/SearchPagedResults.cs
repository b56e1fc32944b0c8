/*
 * Splits one search's raw hits into numbered SearchPagedResult pages that all share this object's
 * id, and keeps the search details, query and user alongside. Pages are looked up by number
 * through the indexer, which throws CMSException for a page that does not exist.
 */
using CMS.Business.Exceptions;
using CMS.Business.User;
using Lucene.Net.Search;
using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Config;

namespace CMS.Business.Search
{
    public class SearchPagedResults : ISearchPagedResults
    {
        private Guid id = Guid.NewGuid();
        private Dictionary<int, SearchPagedResult> iterators = new Dictionary<int, SearchPagedResult>();
        private ISearchDetails searchDetails = null;
        private Query query = null;
        public IUserInfo User = null;

        public int TotalPages
        {
            get
            {
                return this.iterators.Count;
            }
        }

        public Guid Id
        {
            get { return id; }
        }

        public ISearchPagedResult this[int page]
        {
            get
            {
                if (!this.iterators.ContainsKey(page))
                {
                    throw new CMSException(String.Format("The page {0} is not available", page));
                }

                return this.iterators[page];
            }
        }

        public Dictionary<Int32, ISearchPagedResult> Iterators
        {
            get
            {
                // Builds a new dictionary on each call; the page objects in it are the same
                // instances, not copies.
                return this.iterators.ToDictionary(i => i.Key, i => i.Value as ISearchPagedResult);
            }
        }

        public ISearchDetails SearchDetails
        {
            get { return searchDetails; }
        }

        public Query Query
        {
            get { return query; }
        }

        /// <summary>
        /// Pages fill in order, each holding searchDetails.Total hits before the next starts. For
        /// example, 25 hits with Total 10 give pages 0, 1 and 2 holding 10, 10 and 5 hits, each
        /// reporting 25 results and 3 pages. No hits give no pages, and a Total of zero or below
        /// puts every hit on page 0.
        /// </summary>
        public SearchPagedResults(List<SearchMgmtSession.ResultBag> results, ISearchDetails searchDetails, Query query, IUserInfo userInfo)
        {
            int startPage = 0;
            this.searchDetails = searchDetails;
            this.query = query;
            this.User = userInfo;

            foreach (SearchMgmtSession.ResultBag r in results)
            {
                if (this.iterators.ContainsKey(startPage) && this.iterators[startPage].RawResults.Count == this.searchDetails.Total)
                {
                    startPage++;
                }

                if (!this.iterators.ContainsKey(startPage))
                {
                    iterators.Add(startPage, new SearchPagedResult());
                    iterators[startPage].Id = this.id;
                    iterators[startPage].TotalResults = results.Count;
                    iterators[startPage].Page = startPage;
                }

                iterators[startPage].RawResults.Add(r);
            }

            foreach (SearchPagedResult i in iterators.Values)
            {
                i.TotalPages = iterators.Count;
            }
        }

        public SearchPagedResults(Dictionary<int, SearchPagedResult> iterators, ISearchDetails searchDetails, Query query, IUserInfo userInfo)
        {
            // The given dictionary is kept, not copied, and each page's Id is overwritten with
            // this instance's id; TotalPages on the pages is left as it was.
            this.iterators = iterators;
            foreach (KeyValuePair<Int32, SearchPagedResult> iterator in iterators)
            {
                iterator.Value.Id = this.id;
            }
            this.searchDetails = searchDetails;
            this.query = query;
            this.User = userInfo;
        }
    }
}
