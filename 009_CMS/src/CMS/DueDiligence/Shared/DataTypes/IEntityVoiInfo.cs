/*
 * Contract for one entity's VOI and PEP view; its status strings are what
 * EntityAggregatedVoiInfo.AllCompleted compares against.
 */
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Person;
using System.Collections.Generic;

namespace CMS.DueDiligence.Shared.DataTypes
{
    public interface IEntityVoiInfo
    {
        int EntityID { get; }
        IDataDrivenInfo EntityInfo { get; set; }
        /// <summary>
        /// In EntityVoiInfo, setting VoiInfo or PepInfo persists the record at once.
        /// </summary>
        IDataDrivenInfo VoiInfo { get; set; }

        IDataDrivenInfo PepInfo { get; set; }
        string PepStatus { get; }

        string RoleName { get; set; }
        string ParentName { get; }
        string EntityName { get; }
        string VoiStatus { get; }
        string VoiType { get; }
        IList<VoiDocumentInfo> VoiDocuments { get; }
        string VoiMainDocumentName { get; }
        System.DateTime VoiExpires { get; }
        bool Excluded { get; set; }
    }
}
