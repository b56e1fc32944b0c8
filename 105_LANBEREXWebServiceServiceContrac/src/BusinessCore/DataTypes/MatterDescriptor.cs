/*
 * Serializable matter descriptor implementing IObjectDescriptor. It holds the matter's id, number,
 * title, category, status and responsible employee id, plus a nested client descriptor.
 */
using System;

namespace LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes
{
    using System.Runtime.Serialization;
    using LANBEREX.BusinessCore.Interface.Constants;
    using LANBEREX.WebService.ServiceContracts.DataTypes;

    #region class MatterDescriptor
    [DataContract]
    public class MatterDescriptor : IObjectDescriptor
    {
        #region properties
        [DataMember]
        public Int64               MatterID                 { get; set; }
        /// <summary>
        /// A nested ClientDescriptor, so the client travels by display name only, with no client id
        /// in this contract.
        /// </summary>
        [DataMember]
        public ClientDescriptor    Client                   { get; set; }
        [DataMember]
        public string              MatterNumber             { get; set; }
        [DataMember]
        public string              MatterTitle              { get; set; }
        [DataMember]
        public string              MatterCategory           { get; set; }
        [DataMember]
        public MatterStatusType    MatterStatus             { get; set; }
        /// <summary>
        /// Non-nullable Int64, so a matter always carries a value here; an unset one serializes as
        /// 0.
        /// </summary>
        [DataMember]
        public Int64               ResponsibleEmployeeID    { get; set; }
        #endregion
    }
    #endregion
}
