using System;
using System.Linq;

using Lucene.Net.Index;
using Lucene.Net.Documents;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.QueryParsers;
using Lucene.Net.Search;
using Lucene.Net.Analysis;

using CMS.Business.Doc;
using CMS.Business.Search;
using CMS.Business.Util;
using CMS.Business.Client;
using CMS.Business.Exceptions;

namespace CMS.Business.Search
{
    /// <summary>
    /// Index Crawler Action interface for performing arbitrary actions on a Lucene index 'crawl'. Typically the
    /// ICrawleableSearchMgmtSession will start at 0 and end at MaxDocument crawling every document in the index.
    /// An Index Crawler with no registered actions will do nothing.
    /// </summary>
    public interface IIndexCrawlerAction
    {
        /// <summary>
        /// Name of the action.
        /// </summary>
        string Name {get;}
        
        /// <summary>
        /// Whethere the action is enabled or disabled (which prevents evaluation from occuring).
        /// </summary>
        bool Enabled {get;}
        
        /// <summary>
        /// Action to be evaluated for each crawled index document.
        /// </summary>
        /// <param name="luceneDocumentId">id of Lucene document being crawled.</param>
        /// <param name="doc">The Lucene document being crawled.</param>
        /// <returns>The result of the action for the specified index.</returns>
        IndexCrawlResult Action(int luceneDocumentId, Document doc);

        /// <summary>
        /// In the event that a single action in a list of actions executed by the crawler is interrupted
        /// proceeding actions may wish to complete an operation. This method allows that to occur.
        /// </summary>
        /// <returns>The result of the completion process.</returns>
        IProcessIndexCrawlCompletionResult ProcessIndexCrawlCompletion();
    }

    /// <summary>
    /// Same signature as IIndexCrawlerAction.Action, so that method can be passed wherever a plain
    /// callback is wanted. The id is the Lucene document number inside the range given to Crawl. A
    /// result is returned for every crawled document.
    /// </summary>
    public delegate IndexCrawlResult IndexCrawlAction(int luceneDocumentId, Document document);
}
