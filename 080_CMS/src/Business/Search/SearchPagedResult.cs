/*
 * Holds one page of search results, first as raw Lucene hits (ResultBag entries) and then, after
 * Retrieve, as built ISearchResult objects. Retrieve groups the raw hits by model and asks each
 * model's index contributer to build results for its ids. It then fills in rank, abstract and
 * indexed fields, and orders everything by descending ResultIndex. The copy constructor and
 * AddResults let pages be cloned and merged. Raw hits are excluded from serialization and released
 * once Retrieve has run.
 */
using CMS.Business.DataDriven;
using CMS.Business.User;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Search;
using Lucene.Net.Search.Highlight;
using Lucene.Net.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Config;
using CMS.Business.Util;

namespace CMS.Business.Search
{
    [Serializable]
    public class SearchPagedResult : ISearchPagedResult
    {
        /// <summary>
        /// Shared page with an empty id, page -1 and no results; every caller holding it shares one
        /// mutable instance.
        /// </summary>
        [NonSerialized]
        public static readonly ISearchPagedResult Empty = new SearchPagedResult();

        private Guid id = Guid.Empty;
        private Int32 totalResults = 0;
        private Int32 page = -1;
        private Int32 totalPages = 0;
        [NonSerialized]
        private List<SearchMgmtSession.ResultBag> rawresults = new List<SearchMgmtSession.ResultBag>();
        private List<ISearchResult> results = new List<ISearchResult>();

        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }

        public Int32 TotalResults
        {
            get { return totalResults; }
            set { totalResults = value; }
        }

        public Int32 Page
        {
            get { return page; }
            set { page = value; }
        }

        public Int32 TotalPages
        {
            get { return totalPages; }
            set { totalPages = value; }
        }

        public List<SearchMgmtSession.ResultBag> RawResults
        {
            get { return rawresults; }
            set { rawresults = value; }
        }

        public List<ISearchResult> Results
        {
            get { return results; }
            set { results = value; }
        }

        public SearchPagedResult() { }

        public SearchPagedResult(
            Guid id,
            Int32 totalResults,
            Int32 page,
            Int32 totalPages,
            List<ISearchResult> results)
        {
            this.Id = id;
            this.TotalResults = totalResults;
            this.Page = page;
            this.TotalPages = totalPages;
            if (results != null)
            {
                this.Results = results;
            }
        }

        public SearchPagedResult(SearchPagedResult orig)
        {
            // The copy gets a fresh id rather than the original's; the lists are new, but the
            // result and bag objects in them are shared.
            this.Id = Guid.NewGuid();
            this.TotalResults = orig.TotalResults;
            this.Page = orig.Page;
            this.TotalPages = orig.TotalPages;
            this.Results = new List<ISearchResult>(orig.Results);
            if (orig.RawResults != null)
            {
                this.RawResults = new List<SearchMgmtSession.ResultBag>(orig.RawResults);
            }
        }

        public void AddResults(SearchPagedResult orig)
        {
            // Merging adds the totals, keeps the larger page count and appends both lists; Page
            // and Id stay those of this instance.
            this.TotalResults += orig.TotalResults;
            this.TotalPages = Math.Max(this.TotalPages, orig.TotalPages);
            this.Results.AddRange(orig.Results);
            if (orig.RawResults != null)
            {
                this.RawResults.AddRange(orig.RawResults);
            }
        }

        /// <summary>
        /// Builds the serch result objects
        /// </summary>
        public void Retrieve(
            Dictionary<string, IIndexContributer> contributers,
            Query query,
            ISearchDetails searchDetails,
             IUserInfo userInfo)
        {
            // Retrieve runs once: it sets rawresults to null at the end, so a second call returns
            // here and leaves Results unchanged.
            if (this.rawresults == null)
            {
                return;
            }

            // Hits are grouped by model id, ignoring case, so each contributer builds all of its
            // results in one call.
            Dictionary<string, List<SearchMgmtSession.ResultBag>> parsedResults =
              new Dictionary<string, List<SearchMgmtSession.ResultBag>>(StringComparer.OrdinalIgnoreCase);

            SortedDictionary<float, List<ISearchResult>> sortedResults = new SortedDictionary<float, List<ISearchResult>>();
            foreach (SearchMgmtSession.ResultBag bag in this.rawresults)
            {
                if (!parsedResults.ContainsKey(bag.ModelId))
                {
                    parsedResults[bag.ModelId] = new List<SearchMgmtSession.ResultBag>();
                }
                parsedResults[bag.ModelId].Add(bag);
            }

            Highlighter highlighter = new Highlighter(new QueryScorer(query, SearchConstants.CONTENT));
            // Abstract fragments are cut to the configured size, 100 characters by default, and
            // scored against the query's terms in the content field.
            highlighter.TextFragmenter = new SimpleFragmenter(CMSConfigurationSettings.GetConfigInt(SearchConstants.FRAGMENT_SIZE_KEY, 100));

            // Text is analyzed with stop words removed and accents folded, so a plain query term
            // can highlight an accented word.
            Analyzer analyzer = new ASCIIFoldingAnalyzer(new StandardAnalyzer(LuceneVersion.LUCENE_30, new Lucene.Net.Analysis.Util.CharArraySet(LuceneVersion.LUCENE_30, new HashSet<string>(SearchConstants.STOP_WORDS), false)));

            foreach (String modelId in parsedResults.Keys)
            {
                try
                {
                    // Shortcut hits are dropped when any one search option excludes shortcuts;
                    // this model id comparison is case-sensitive.
                    if (String.Compare(modelId, "oe.docshortcut") == 0 &&
                        searchDetails.SearchOptions.Any(so => !so.IncludeShortcuts))
                    {
                        continue;
                    }

                    // A model with no entry throws KeyNotFoundException, which the catch below
                    // logs only at debug level, dropping that model's hits; the null check covers
                    // a stored null.
                    IIndexContributer c = contributers[modelId];
                    if (c == null)
                    {
                        CMSLogger.Logger.Info("Bad contrib for " + modelId);
                        continue;
                    }

                    System.Collections.Concurrent.ConcurrentDictionary<Int32, ISearchResult> buildRes = c.BuildSearchResults(
                    parsedResults[modelId].Select(r => r.ResultID).ToList(),
                    searchDetails,
                    userInfo);

                    foreach (Int32 resultId in buildRes.Keys)
                    {
                        // Each built id is matched to the first raw hit with that id in this
                        // model, which supplies its Lucene document and ResultIndex.
                        SearchMgmtSession.ResultBag resultBag = parsedResults[modelId].Where(
                            r => r.ResultID == resultId).First();

                        Lucene.Net.Documents.Document doc = resultBag.Document;
                        ISearchResult res = buildRes[resultId];
                        res.Rank = resultBag.ResultIndex;

                        // Document results keep the abstract their contributer built. Other models
                        // get a highlighted abstract, or an empty one when the hit has no abstract
                        // field.
                        if (!modelId.Equals(KnownDataDrivenEntities.DOCUMENT))
                        {
                            if (doc.GetField(LuceneHelper.ABSTRACT) == null)
                            {
                                res.Abstract = string.Empty;
                            }
                            else
                            {
                                res.Abstract = c.GetAbstract(doc, analyzer, highlighter);
                            }
                        }

                        res.IndexedFields = c.GetIndexedFields(doc);

                        if (!sortedResults.ContainsKey(resultBag.ResultIndex))
                        {
                            sortedResults[resultBag.ResultIndex] = new List<ISearchResult>();
                        }

                        sortedResults[resultBag.ResultIndex].Add(res);
                    }
                }
                catch (Exception e)
                {
                    // A failure skips the rest of this model, but results already added to
                    // sortedResults for it stay in the output.
                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        CMSLogger.Logger.Debug("Failed to build search result due to: ", e);
                    }
                }
            }

            // Highest ResultIndex comes first, and within one index the insertion order is
            // reversed; for example, A at 0.5 and then B and C at 0.9 give C, B, A.
            foreach (var key in sortedResults.Keys.Reverse())
            {
                List<ISearchResult> results = sortedResults[key];
                results.Reverse();
                this.results.AddRange(results);
            }

            // TotalResults now counts only the results actually built, not the raw hits.
            this.TotalResults = this.results.Count;
            this.rawresults = null;
        }
    }
}
