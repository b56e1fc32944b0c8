/*
 * Describes one matter for a ledger listing. It holds the client and matter IDs and numbers, the
 * client name, matter details, the responsible and acting persons as strings, and the matter's
 * LedgerSummary.
 */
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class MatterLedgerSummary
    {
        [DataMember]
        public string ClientName { get; set; }

        /// <summary>
        /// MatterID and ClientID are not nullable, so they default to 0 when unset.
        /// </summary>
        [DataMember]
        public long MatterID { get; set; }

        [DataMember]
        public long ClientID {get; set;}

        [DataMember]
        public string ClientNumber { get; set; }

        [DataMember]
        public string MatterNumber { get; set; }

        [DataMember]
        public string MatterDetails { get; set; }

        [DataMember]
        public string ResponsiblePerson { get; set; }

        [DataMember]
        public string ActingPerson { get; set; }

        [DataMember]
        public LedgerSummary LedgerSummary { get; set; }
    }
}
