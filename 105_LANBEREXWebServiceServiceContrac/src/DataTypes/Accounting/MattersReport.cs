/*
 * Carries the filters, grouping and display options a caller sends to request a matters report,
 * plus a wrapper that exposes a matter characteristics enum value with its proper type. The
 * criteria class is a plain data contract, so it is serialized member by member and holds no
 * logic. Most filter fields are nullable, so an unset value can be told apart from zero or false.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.Accounting
{
    /// <summary>
    /// Only members marked DataMember cross the wire, and each is named after its property, so
    /// renaming a property changes the contract seen by callers.
    /// </summary>
    [DataContract]
    public class MattersReportCriteria
    {
        [DataMember]
        public long? DivisionID { get; set; }

        [DataMember]
        public long? ClientID { get; set; }
        
        [DataMember]
        public long? MatterID { get; set; }

        [DataMember]
        public bool IncludeOnlyBillableMatters { get; set; }

        [DataMember]
        public bool IncludeAllActiveMatters { get; set; }

        [DataMember]
        public long? ResponsibleEmployeeID { get; set; }

        [DataMember]
        public long? ActingEmployeeID { get; set; }

        [DataMember]
        public long? ClientPartnerEmployeeID { get; set; }

        [DataMember]
        public long? AssistingEmployeeID { get; set; }

        /// <summary>
        /// ActivityPeriodStart and ActivityPeriodEnd form one date pair, separate from the
        /// OpenPeriod pair below.
        /// </summary>
        [DataMember]
        public DateTime? ActivityPeriodStart { get; set; }

        [DataMember]
        public DateTime? ActivityPeriodEnd { get; set; }

        [DataMember]
        public DateTime? OpenPeriodStart { get; set; }
        
        [DataMember]
        public DateTime? OpenPeriodEnd { get; set; }
        
        [DataMember]
        public decimal? MinWIPValue { get; set; }
        
        [DataMember]
        public decimal? MinExpenseValue { get; set; }

        [DataMember]
        public decimal? MinExposureValue { get; set; }
        
        [DataMember]
        public MatterCharacteristics? Characteristics { get; set; }
        
        [DataMember]
        public string ClientName { get; set; }
        
        [DataMember]
        public string MatterNumber { get; set; }
        
        [DataMember]
        public string MatterCategory { get; set; }
        
        /// <summary>
        /// An array, so several statuses can be given at once; it may also be null or empty.
        /// </summary>
        [DataMember]
        public MatterStatusType[] MatterStatuses { get; set; }
        
        [DataMember]
        public bool IncludeMatterComments { get; set; }
        
        [DataMember]
        public MatterLevelReportGrouping GroupBy { get; set; }

        [DataMember]
        public long? BillingContactID { get; set; }

        /// <summary>
        /// Each label id array is paired with the operator that follows it, which says how the
        /// listed labels combine.
        /// </summary>
        [DataMember]
        public long[] IncludedMatterLabelIds { get; set; }

        [DataMember]
        public SelectionCombinationOperator? IncludedMatterLabelsOperator { get; set; }

        [DataMember]
        public long[] ExcludedMatterLabelIds { get; set; }

        [DataMember]
        public SelectionCombinationOperator? ExcludedMatterLabelsOperator { get; set; }
    }

    /// <summary>
    /// The matter characteristics value is stored boxed as an object in EnumInfo.
    /// </summary>
    public class MatterCharacteristicsInfo : EnumInfo
    {
        /// <summary>The value as its enum, as the report views compare it (the base holds it as an object).</summary>
        public new MatterCharacteristics InternalValue
        {
            // Unboxing cast: this throws if the base holds anything other than a boxed
            // MatterCharacteristics. Because of the "new" modifier, code that reads the value
            // through an EnumInfo reference sees the base object property, not this typed one.
            get { return (MatterCharacteristics)base.InternalValue; }
            // The enum is boxed into the base member, so both views share one stored value.
            set { base.InternalValue = value; }
        }

    }
}
