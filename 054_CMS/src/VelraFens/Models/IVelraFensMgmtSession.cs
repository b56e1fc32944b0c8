using System.Collections.Generic;

namespace CMS.VelraFens.Models
{
    /// <summary>
    /// Session operations for tag mappings and matter-to-form mappings.
    /// </summary>
    public interface IVelraFensMgmtSession
    {
        List<VelraFensTagMap> GetTagMapping(string category, string instance);
        void SaveTagMapping(List<VelraFensTagMap> maps, string category, string instance);

        List<string> GetMatterMappingMatterCategories();
        List<string> GetMatterMappingForms(string matterType);
        /// <summary>
        /// Returns the new mapping id, or 0 when the mapping already exists, if it follows
        /// VelrafenMatterMapping.Save.
        /// </summary>
        int SaveMapping(string matterType, string velrafen_name);
    }
}
