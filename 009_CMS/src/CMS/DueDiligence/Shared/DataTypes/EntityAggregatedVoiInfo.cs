using System;
using System.Collections.Generic;
using System.Linq;


namespace CMS.DueDiligence.Shared.DataTypes
{
    [Serializable]
    public class EntityAggregatedVoiInfo : IEntityAggregatedVoiInfo
    {
        /// <summary>
        /// Each client may have multiple active VOI info attributes stored against EACH entity related to said client
        /// This class represents a friendly way of displaying that information 
        /// </summary>

        private int parentEntityID = -1;

        public int ParentEntityID
        {
            get
            {
                return parentEntityID;
            }
            set
            {
                parentEntityID = value;
            }
        }

        /// <summary>
        /// Sets each info's flag to whether its entity ID is in the list, so IDs not listed are
        /// un-excluded. A null list throws on the first info; an empty list clears every exclusion.
        /// </summary>
        public void UpdateExclusions(List<int> value)
        {
            foreach (IEntityVoiInfo info in Infos)
            {
                info.Excluded = value.Contains(info.EntityID);
            }
        }

        /// <summary>
        /// This will represent if all non-excluded entities currently have complete status
        /// </summary>
        public bool AllCompleted
        {
            get
            {
                // Reads through Infos, so the list is loaded on first use.
                var nonExcludedInfos = Infos.Where(i => !i.Excluded).ToList();
                // True when nothing is left after exclusions. Both checks must pass: VOI status
                // exactly "Complete" and PEP status exactly "Done".
                return !nonExcludedInfos.Any(i => i.VoiStatus != "Complete" || i.PepStatus != "Done");
            }
        }

        private List<IEntityVoiInfo> infos;
        /// <summary>
        /// This will contain all non-agent people with an active CDD object
        /// </summary>
        public List<IEntityVoiInfo> Infos
        {
            get
            {
                // Loaded once from the session and kept. A ParentEntityID of -1 gives a fresh
                // empty list each time and caches nothing, so a later valid ID still loads.
                if (infos == null)
                {
                    if (ParentEntityID == -1)
                    {
                        return new List<IEntityVoiInfo>();
                    }
                    infos = DueDiligenceMgmtSession.GetVoiForClient(parentEntityID);
                }
                return infos;
            }
            private set
            {
                infos = value;
            }
        }

        protected IDueDiligenceMgmtSession DueDiligenceMgmtSession
        {
            get
            {
                // Resolved on every access; the "as" cast gives null if the resolver returns
                // another type.
                return CMS.Business.Util.SessionResolver.Resolve(typeof(IDueDiligenceMgmtSession), "DueDiligenceMgmtSession") as IDueDiligenceMgmtSession;
            }
        }
    }
}
