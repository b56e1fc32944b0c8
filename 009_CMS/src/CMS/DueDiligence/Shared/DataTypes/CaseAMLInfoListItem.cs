/*
 * Serializable flat row for one case: plain auto-properties with no logic, holding case and client
 * ids and names, status and level text, and the StatusVer and AssmntLevelVer flags, whose By and
 * On values are kept as strings.
 */
using System;
namespace CMS.DueDiligence.Shared.DataTypes
{
    [Serializable]
    public class CaseAMLInfoListItem
    {
        public int CaseID { get; set; }
        public int ClientID { get; set; }
        public string CaseName { get; set; }
        public string ClientName { get; set; }
        public string Status { get; set; }
        public string AssesementLevel { get; set; }
        public string Level { get; set; }
        public bool StatusVer { get; set; }
        public string StatusVerBy { get; set; }
        public string StatusVerOn { get; set; }
        public bool AssmntLevelVer { get; set; }
        public string AssmntLevelVerBy { get; set; }
        public string AssmntLevelVerOn { get; set; }
    }
}
