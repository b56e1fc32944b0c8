using CMS.Business.Case;
using CMS.DueDiligence.Shared.DataTypes;
using CMS.Jalravel.Interface.DataTypes;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace CMS.DueDiligence.Shared
{
    public interface IDueDiligenceMgmtSession
    {
        /// <summary>
        /// Keyed by int; each entry holds an expiry and a VOI level string.
        /// </summary>
        ConcurrentDictionary<int, DueDiligenceCacheData> IdentityCache { get; }
        DueDiligenceDashboardNumbers GetDueDiligenceDashBoardNumbers();

        /// <summary>
        /// Returns an ICaseAMLInfo object for a given case
        /// </summary>
        ICaseAMLInfo GetCaseAMLInfo(int caseId);

        /// <summary>
        /// Returns the default assessmentlevel for a given case
        /// </summary>
        string GetDefaultAssessmentLevelByCategoryInstance(string category, string instance);

        /// <summary>
        /// Returns the default assessmentlevel for a given case
        /// </summary>
        string GetDefaultAssessmentLevelByCaseID(int caseID);

        /// <summary>
        /// This takes a client whose entity type is to be included in the VOI list and returns all persons connectod to the client who are not an agent
        /// </summary>
        List<IEntityVoiInfo> GetVoiForClient(int parentEntityID);

        /// <summary>
        /// Keyed by string; each value is the default level for that key.
        /// </summary>
        Dictionary<string, AmlAssessmentLevels> GetDefaultAssessmentLevels();

        bool SaveDefaultAssessmentLevels(Dictionary<string, AmlAssessmentLevels> list);

        /// <summary>
        /// Results are limited by the given criteria.
        /// </summary>
        IList<CaseAMLInfoListItem> GetCaseAMLInfoListByUserID(int userId, Jalravel.Interface.DataTypes.MatterDueDiligenceCriteria criteria);


        /// <summary>
        /// Returns an ICaseAMLInfo object for a given ClientId
        /// </summary>
        ICaseAMLInfo GetClientAMLInfo(int clientId);

        /// <summary>
        /// This will update the assessemnt levels dictionary from the server
        /// </summary>
        Dictionary<AmlAssessmentLevels, AMLCustomAssessmentLevelName> GetCustomAmlAssessmentLevels();

        /// <summary>
        /// This will save out the assessment levels
        /// </summary>
        bool SetCustomAmlAssessmentLevels(List<AMLCustomAssessmentLevelName> levels);
    }
}
