namespace CMS.Business.Search
{
    /// <summary>
    /// Result of an index crawl action's completion process.
    /// </summary>
    public interface IProcessIndexCrawlCompletionResult
    {
        /// <summary>
        /// Whether the action is to be removed from the actions executed by the crawler.
        /// </summary>
        bool RemoveAction { get; set; }
    }
}
