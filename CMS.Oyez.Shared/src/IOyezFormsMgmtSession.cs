using System.Collections.Generic;

namespace CMS.Oyez.Shared
{
    /// <summary>
    /// Session "OyezFormsMgmtSession": the Oyez form label to merge-tag mappings of each matter
    /// category and instance.
    /// </summary>
    public interface IOyezFormsMgmtSession
    {
        List<OyezTagMap> GetTagMapping(string category, string instance);

        /// <summary>
        /// The maps replace all mappings of each category and instance they name.
        /// </summary>
        void SaveTagMapping(List<OyezTagMap> maps);
    }
}
