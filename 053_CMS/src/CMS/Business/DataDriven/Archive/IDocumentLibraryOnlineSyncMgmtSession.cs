using System.Collections.Generic;

namespace CMS.Business.DataDriven.Archive
{
    public interface IDocumentLibraryOnlineSyncMgmtSession
    {
        /// <summary>
        /// Get library sync mode for distributed consumers. If not a distibuted consumer library, null is returned.
        /// </summary>
        /// <returns>LibraryName, Sync Mode</returns>
        Dictionary<string, string> GetDistributedSyncModes();

        /// <summary>
        /// Update library sync modes for given libraries.
        /// </summary>
        /// <param name="librarySyncModes">LibraryName, Sync Mode</param>
        /// <returns>Indicate success of update</returns>
        bool UpdateDistributedSyncModes(Dictionary<string, string> librarySyncModes);

        bool IsConsumer { get; }
        bool IsProducer { get; }

        /// <summary>
        /// When forceSyncAll is true, every library is synced, not only those whose mode allows it.
        /// </summary>
        void PerformSync(bool forceSyncAll);

    }
}
