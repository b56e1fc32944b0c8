/*
 * Input filters for the staged billing report. They hold optional commencement, completion and
 * in-progress date ranges, nullable fixed-fee and completed flags, and an invoiced flag. The
 * invoiced flag is a plain bool, so it always carries true or false, unlike the nullable flags.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    // Used as input criteria.
    [DataContract]
    public class StagedBillingReportCriteria
    {
        /// <summary>
        /// Both the Range and its bounds are nullable, so the whole range or either end can be
        /// absent.
        /// </summary>
        [DataMember]
        public Range<DateTime?>? CommencePeriod { get; set; }

        [DataMember]
        public Range<DateTime?>? CompletePeriod { get; set; }

        [DataMember]
        public bool? FixedFee { get; set; }

        [DataMember]
        public bool IsInvoiced { get; set; }

        [DataMember]
        public bool? IsCompleted { get; set; }

        [DataMember]
        public Range<DateTime?>? InProgressPeriod { get; set; }
    }
}
