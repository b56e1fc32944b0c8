/*
 * Names a report and a variation by string ID, with a display name and a description. All four
 * strings are null until set.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class ReportDefinitionInfo
    {
        [DataMember]
        public string ReportName { get; set; }

        [DataMember]
        public string VariationID { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
