/*
 * Carries the filters and options for a fee earner WIP, billing and collection report request, as
 * a data contract with no logic of its own. Scope filters are nullable ids or id arrays, so each
 * can be left unset. Matter labels come as separate included and excluded id arrays, each paired
 * with its own nullable combination operator. Flags sit beside them for details, leave-adjusted
 * budgets, recalculation, cumulative data and budgets.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    [DataContract]
    public class FeeEarnerWIPBillingCollectionReportCriteria
    {
        [DataMember]
        public long? DivisionID { get; set; }

        [DataMember]
        public long? ClientID { get; set; }

        [DataMember]
        public long? MatterID { get; set; }
        
        /// <summary>
        /// MatterIDs is a separate array next to the single MatterID, and both are serialized, so a
        /// request can carry either or both.
        /// </summary>
        [DataMember]
        public long[] MatterIDs { get; set; }
        
        [DataMember]
        public long? FeeEarnerID { get; set; }

        [DataMember]
        public long? ActingPersonID { get; set; }

        [DataMember]
        public long? ResponsiblePersonID { get; set; }

        [DataMember]
        public long? ClientPartnerID { get; set; }

        [DataMember]
        public long? ClientIntroducerID { get; set; }

        [DataMember]
        public long[] ClientLabelIDs { get; set; }

        [DataMember]
        public Range<DateTime> Period { get; set; }
        
        [DataMember]
        public WIPBillingCollectionGrouping Grouping { get; set; }
        
        [DataMember]
        public bool ShowDetails { get; set; }

        [DataMember]
        public String Department { get; set; }

        [DataMember]
        public LANBEREX.Infrastructure.Library.TimeResolution TimeResolution { get; set; }

        [DataMember]
        public bool AdjustBudgetForLeave { get; set; }

        [DataMember]
        public bool Recalculate { get; set; }
        
        [DataMember]
        public String MatterCategory { get; set; }

        [DataMember]
        public LANBEREX.BusinessCore.Interface.Constants.MatterStatusType[] MatterStatuses { get; set; }

        [DataMember]
        public Range<DateTime>? OpenPeriod { get; set; }

        [DataMember]
        public long[] IncludedMatterLabelIds { get; set; }
        
        [DataMember]
        public LANBEREX.BusinessCore.Interface.Constants.SelectionCombinationOperator? IncludedMatterLabelsOperator { get; set; }
        
        [DataMember]
        public long[] ExcludedMatterLabelIds { get; set; }

        [DataMember]
        public LANBEREX.BusinessCore.Interface.Constants.SelectionCombinationOperator? ExcludedMatterLabelsOperator { get; set; }

        /// <summary>
        /// These two flags default to true only when the object is built in code.
        /// DataContractSerializer creates instances without running constructors or initializers,
        /// so a payload that lacks either member deserializes it as false.
        /// </summary>
        [DataMember]
        public bool IncludeCumulativeData { get; set; } = true;

        [DataMember]
        public bool IncludeBudgets { get; set; } = true;
    }
}
