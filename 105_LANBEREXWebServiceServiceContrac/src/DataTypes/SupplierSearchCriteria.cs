/*
 * Holds the filters for a supplier search: an optional supplier or entity ID, an array of entity
 * IDs, quick-search text and an external ID. ShowDeleted is a plain bool that defaults to false.
 */
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class SupplierSearchCriteria
    {
        [DataMember]
        public long? SupplierID { get; set; }

        [DataMember]
        public long? EntityID { get; set; }

        [DataMember]
        public long[] EntityIds { get; set; }

        [DataMember]
        public string QuickSearchText { get; set; }

        [DataMember]
        public bool ShowDeleted { get; set; }

        [DataMember]
        public string ExternalID { get; set; }
    }
}
