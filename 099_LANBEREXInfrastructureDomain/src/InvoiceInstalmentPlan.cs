/*
 * Serializable instalment plan for one invoice: the total, the regular instalment amount, a final
 * payment amount, an instalment count, a start date and a gap in days. The class only stores these
 * values and does not check that they add up to TotalAmount. The Invoice navigation property is
 * not a [DataMember], so only InvoiceID is serialized.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract(Name = "InvoiceInstalmentPlan")]
    public class InvoiceInstalmentPlan : EntityBase
    {
        public InvoiceInstalmentPlan()
        {
            Initialise();
        }

        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
        }

        [DataMember]
        public long InvoiceInstalmentPlanID { get; set; }
        [DataMember]
        public long InvoiceID { get; set; }
        [DataMember]
        public decimal TotalAmount { get; set; }
        [DataMember]
        public decimal InstalmentAmount { get; set; }
        [DataMember]
        public decimal FinalPaymentAmount { get; set; }
        [DataMember]
        public int InstalmentNumber { get; set; }
        [DataMember]
        public System.DateTime StartDate { get; set; }
        /// <summary>
        /// Integer day gap; no range is enforced, so 0 or negative values are stored as given.
        /// </summary>
        [DataMember]
        public int DaysBetween { get; set; }
        [DataMember]
        public byte[] Timestamp { get; set; }
        [DataMember]
        public System.DateTime CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public System.DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public System.Guid UniqueID { get; set; }

        public virtual Invoice Invoice { get; set; }
    }
}
