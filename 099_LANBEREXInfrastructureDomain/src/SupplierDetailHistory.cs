/*
 * SupplierDetailHistory is a flat data-contract record of one action on a supplier, identified by
 * SupplierID, with action type, activity, notes and audit fields. It has no collections or object
 * references, so Initialise is empty and only scalar fields travel.
 */
#region --- Using ---
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class SupplierDetailHistory : EntityBase
    {
        #region Constructor
        public SupplierDetailHistory()
        {
            Initialise();
        }


        #region IDeserializationCallback members

        [OnDeserializing()]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
        }

        #endregion

        #endregion

        #region Properties
        [DataMember]
        public long SupplierDetailHistoryID { get; set; }
        /// <summary>
        /// The only link to the supplier; this class holds no Supplier object.
        /// </summary>
        [DataMember]
        public long SupplierID { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string ActionType { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public Guid UniqueID { get; set; }
        [DataMember]
        public string Activity { get; set; }

        #endregion
    }
}
