/*
 * Contract for the client-level VOI list that EntityAggregatedVoiInfo implements, with exclusion
 * updates and an all-complete check.
 */
using CMS.Business.DataDriven;
using System.Collections.Generic;

namespace CMS.DueDiligence.Shared.DataTypes
{
    public interface IEntityAggregatedVoiInfo
    {
        int ParentEntityID { get; set; }
        List<IEntityVoiInfo> Infos { get; }
        void UpdateExclusions(List<int> value);
        bool AllCompleted { get; }
    }
}
