/*
 * Serializable fact record, dated by Date and keyed to a matter, fee earner, responsible and
 * acting persons, client and division, that holds hours, values, units, fee, disbursement and
 * write-off amounts and matter open and close counts. It only carries data: every value is an
 * auto-property marked [DataMember], so the whole record travels through DataContractSerializer,
 * and no member is computed from another. The constructor and the OnDeserializing callback both
 * route through Initialise, the one place for defaults. Initialise sets none here, so numbers
 * start at zero and strings and Timestamp start as null.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract(Name = "FeeAnalysisFact")]
    public class FeeAnalysisFact : EntityBase
    {
        public FeeAnalysisFact()
        {
            Initialise();
        }

        /// <summary>
        /// DataContractSerializer creates instances without running the constructor, so this
        /// callback, which runs before any member is read, is how Initialise reaches deserialized
        /// objects; values in the payload then overwrite whatever Initialise set.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        /// <summary>
        /// Shared default hook, empty here; a default added here applies to both new and
        /// deserialized instances.
        /// </summary>
        private void Initialise()
        {
        }

        [DataMember]
        public long FeeAnalysisFactID { get; set; }
        [DataMember]
        public System.DateTime Date { get; set; }
        [DataMember]
        public long MatterID { get; set; }
        [DataMember]
        public long FeeEarnerID { get; set; }
        [DataMember]
        public long ResponsiblePersonID { get; set; }
        [DataMember]
        public long ActingPersonID { get; set; }
        [DataMember]
        public long ClientID { get; set; }
        [DataMember]
        public long DivisionID { get; set; }
        /// <summary>
        /// The only nullable ID in this record; the other IDs cannot be null and read 0 when unset.
        /// </summary>
        [DataMember]
        public Nullable<long> IntroducerID { get; set; }
        /// <summary>
        /// Category, department and job title are held as text rather than as IDs.
        /// </summary>
        [DataMember]
        public string MatterCategory { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public string JobTitle { get; set; }
        [DataMember]
        public decimal ChargeableHours { get; set; }
        [DataMember]
        public decimal ChargeableValue { get; set; }
        [DataMember]
        public decimal ChargeableBillingValue { get; set; }
        /// <summary>
        /// ChargeableUnits is a whole number (long) while ChargeableBillingUnits is decimal, so
        /// calculations mixing them convert between the two types.
        /// </summary>
        [DataMember]
        public long ChargeableUnits { get; set; }
        [DataMember]
        public decimal ChargeableBillingUnits { get; set; }
        [DataMember]
        public decimal FeesBilled { get; set; }
        [DataMember]
        public decimal FeesCredited { get; set; }
        [DataMember]
        public decimal FeesCollected { get; set; }
        [DataMember]
        public decimal FeesWrittenOff { get; set; }
        [DataMember]
        [Obsolete("Not in use")]
        public decimal DiscountGiven { get; set; }
        [DataMember]
        public decimal DisbursementBilled { get; set; }
        [DataMember]
        public decimal DisbursementCollected { get; set; }
        [DataMember]
        public decimal DisbursementWrittenOff { get; set; }
        [DataMember]
        public decimal WIPWrittenOff { get; set; }
        [DataMember]
        public decimal BillableValue { get; set; }
        [DataMember]
        public decimal BillableBillingValue { get; set; }
        [DataMember]
        public decimal NonChargeableHours { get; set; }
        [DataMember]
        public decimal NonChargeableValue { get; set; }
        [DataMember]
        public long NonChargeableUnits { get; set; }
        [DataMember]
        public long BillableUnits { get; set; }
        [DataMember]
        public long BillableBillingUnits { get; set; }
        [DataMember]
        public decimal WrittenOffHours { get; set; }
        [DataMember]
        public long WrittenOffUnits { get; set; }
        [DataMember]
        public decimal WIPBilled { get; set; }
        [DataMember]
        public decimal WIPWrittenUp { get; set; }
        [DataMember]
        public decimal WIPWrittenDown { get; set; }
        [DataMember]
        public decimal WIPBilledHours { get; set; }
        /// <summary>
        /// Matter counts are split by acting and responsible role, each as opened and closed, in
        /// line with the separate ActingPersonID and ResponsiblePersonID fields.
        /// </summary>
        [DataMember]
        public int MattersActingOpened { get; set; }
        [DataMember]
        public int MattersActingClosed { get; set; }
        [DataMember]
        public int MattersResponsibleOpened { get; set; }
        [DataMember]
        public int MattersResponsibleClosed { get; set; }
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
        /// <summary>
        /// Nullable, so readers must handle three states: true, false and not set.
        /// </summary>
        [DataMember]
        public Nullable<bool> Historic { get; set; }
        /// <summary>
        /// Held as one string rather than a collection; this class puts no format on it.
        /// </summary>
        [DataMember]
        public string MatterLabelIDs { get; set; }

    }
}
