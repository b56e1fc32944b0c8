/*
 * Shared string constants for distributed library synchronisation: the three sync mode values, and
 * the names of two attributes that hold a producer's sync mode and a consumer's updating state.
 */
namespace CMS.Business.DataDriven.Archive
{
    public static class DistributedSync
    {
        public const string SYNC_MODE_SYNCHRONIZED = "synchronised";
        public const string SYNC_MODE_NOT_SYNCHRONIZED = "not synchronised";
        public const string SYNC_MODE_PAUSED = "paused";

        public const string PRODUCER_SYNC_MODE_ROLE_ATTRIBUTE = "Sync Library Mode";
        public const string CONSUMER_UPDATING_LIBRARY_ATTRIBUTE = "Updating Library";
    }
}
