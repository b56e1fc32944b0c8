/*
 * Serializable result that bundles a domain DocumentPacket with the simple client and matter
 * aggregates sent alongside it. A caller therefore receives the packet and both related summaries
 * as one data contract.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.Constants;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes
{
    using System;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.BusinessCore.Interface.Constants;
    using LANBEREX.Infrastructure.Library.DataTypes;
    using Range = LANBEREX.Infrastructure.Library.DataTypes.Range<System.DateTime?>;

    #region class DocumentPacketAggregate
    [DataContract]
    public class DocumentPacketAggregate
    {
        #region properties
        [DataMember]
        public DocumentPacket                   DocumentPacket                  { get; set; }
        /// <summary>
        /// Typed as the simple aggregate rather than the domain Client, unlike DocumentPacket
        /// above; Matter below follows the same pattern.
        /// </summary>
        [DataMember]
        public ClientSimpleAggregate            Client                          { get; set; }
        [DataMember]
        public MatterSimpleAggregate            Matter                          { get; set; }
        #endregion
    }
    #endregion
}
