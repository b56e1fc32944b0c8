/*
 * Carries the as-at date and two hide flags for a fee earner WIP review report request, as a data
 * contract.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    [DataContract]
    public class FeeEarnerWIPReviewReportCriteria
    {
        [DataMember]
        public DateTime AsAtDate { get; set; }
        
        [DataMember]
        public Boolean HideZeroBudgetFeeEarners { get; set; }

        [DataMember]
        public Boolean HideZeroWIPFeeEarners { get; set; }
    }
}
