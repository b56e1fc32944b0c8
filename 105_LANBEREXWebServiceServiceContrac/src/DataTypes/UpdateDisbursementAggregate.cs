/*
 * Carries new values for one disbursement, named by DisbursementID, including its matter,
 * description, billing tax code, stage, category and storage ID.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class UpdateDisbursementAggregate
    {
        [DataMember]
        public long DisbursementID { get; set; }

        [DataMember]
        public long MatterID { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public long BillingTaxCode { get; set; }

        /// <summary>
        /// Stage and category can be sent as null, unlike the tax code, which always holds a number
        /// and defaults to 0.
        /// </summary>
        [DataMember]
        public Nullable<long> BillingStageID { get; set; }

        [DataMember]
        public Nullable<long> DisbursementCategoryID { get; set; }

        [DataMember]
        public string StorageID { get; set; }
    }
}
