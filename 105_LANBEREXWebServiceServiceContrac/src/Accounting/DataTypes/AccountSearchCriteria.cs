/*
 * Carries the filters for an account search as a DataContractSerializer contract. Nullable and
 * array members arrive as null when a caller omits them. ShowDeleted arrives as false when
 * omitted.
 */
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
    [DataContract]
    public class AccountSearchCriteria
    {
        [DataMember]
        public long? JournalID { get; set; }

        [DataMember]
        public JournalType? JournalType { get; set; }

        /// <summary>
        /// The three array filters can be null or empty independently of each other, and this
        /// contract places no limit on their length or on duplicate values.
        /// </summary>
        [DataMember]
        public AccountCategoryIDs[] Categories { get; set; }

        [DataMember]
        public AccountType[] AccountTypes { get; set; }

        [DataMember]
        public long[] AccountIDs { get; set; }

        /// <summary>
        /// This is a single free-text string; any splitting or matching of the words happens
        /// outside this type.
        /// </summary>
        [DataMember]
        public string Keywords { get; set; }
        
        [DataMember]
        public bool ShowDeleted { get; set; }

    }
}
