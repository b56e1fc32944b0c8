/*
 * Holds the filters for a reconciliation lookup: an optional account, a list of IDs, a date window
 * and a flag. Null members and a null array arrive as unset.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
    [DataContract]
    public class ReconciliationCriteria
    {
        [DataMember]
        public long? AccountID
        {
            get;
            set;
        }

        [DataMember]
        public long[] ReconciliationIDs
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? MinDate
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? MaxDate
        {
            get;
            set;
        }

        /// <summary>
        /// This is a plain bool, so it arrives as false when the caller omits it.
        /// </summary>
        [DataMember]
        public bool ShowMostRecent
        {
            get;
            set;
        }
    }
}
