/*
 * Storage for the search queue. It fetches up to a total number of items up to a priority level,
 * either excluding some model IDs or limited to one model ID. It also counts, adds, checks,
 * deletes and retries items, and invalidates serialised objects for a model.
 */
using System.Collections.Generic;

namespace CMS.Search.Data.Shared
{
    public interface ISearchQueueDataSession
    {
        IList<ISearchQueueItem> GetQueueItems(int total, int priorityLevelToRetrieveTo, List<string> excludedModelds);
        IList<ISearchQueueItem> GetQueueItems(int total, int priorityLevelToRetrieveTo, string modelId);

        Dictionary<string, int> GetQueueCountInfo();
        bool SetQueueItem(ISearchQueueItem queueItem);
        bool QueueItemExists(int objectId, string modelId);

        /// <summary>
        /// Queue item IDs are long while object IDs are int; Delete has an overload for one ID and
        /// one for a list.
        /// </summary>
        bool Delete(long queueItemId);
        bool Delete(List<long> queueItemIds);

        void InvalidateSerialisedObjects(string modelId);
        void IncrementAttempts(long queueId);
    }
}
