/*
 * Holds safe-custody packet search filters entered in the UI, as a serializable SearchCriteria
 * subclass. GetServiceCriteria maps them onto the DocumentPacketCriteria type used for the service
 * call.
 */
using System.Runtime.Serialization;

using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;

namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
    [DataContract]
    public class UISafeCustodySearchCriteria : SearchCriteria
    {
        [DataMember]
        public bool ShowUnassigned
        {
            get;
            set;
        }

        [DataMember]
        public string PacketNumber
        {
            get;
            set;
        }

        [DataMember]
        public string PacketName
        {
            get;
            set;
        }

        [DataMember]
        public string ClientName 
        {
            get;
            set;
        }

        [DataMember]
        public string MatterNumber
        {
            get;
            set;
        }

        [DataMember]
        public long? ClientID
        {
            get;
            set;
        }

        [DataMember]
        public long? MatterID
        {
            get;
            set;
        }

        [DataMember]
        public long? PacketID
        {
            get;
            set;
        }

        /// <summary>
        /// Builds a new DocumentPacketCriteria by copying every filter field one-to-one, with the
        /// base class's Keyword going to Keywords. Unset values (null IDs or strings, false flag)
        /// pass through unchanged, so the result has the same unset fields as this object.
        /// </summary>
        public DocumentPacketCriteria GetServiceCriteria()
        {
            return new DocumentPacketCriteria
            {
                Keywords = this.Keyword,
                PacketName = this.PacketName,
                PacketNumber = this.PacketNumber,
                ClientID = this.ClientID,
                MatterID = this.MatterID,
                ClientName = this.ClientName,
                MatterNumber = this.MatterNumber,
                ShowUnassigned = this.ShowUnassigned,
                PacketID = this.PacketID
            };
        }
    }
}
