/*
 * One queued search item: its long ID, the object ID and Modeld it refers to, event type,
 * priority, attempt count, and the object in raw and serialised forms.
 */
namespace CMS.Search.Data.Shared
{
    public interface ISearchQueueItem
    {
        long ID { get; }
        string Name { get; }
        int ObjectId { get; }
        string Modeld { get; }
        string EventType { get; }
        /// <summary>
        /// Attempts is the only member that can be set.
        /// </summary>
        int Attempts { set; get; }
        int Priority { get; }
        byte[] SerialisedObject { get; }
        object Object { get; }
    }
}
