/*
 * Selects a journal, an accrual flag and a reporting period. The period dates are not nullable and
 * hold DateTime.MinValue if never set.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class GSTReportingCriteria
    {
        [DataMember]
        public long JournalID { get; set; }

        [DataMember]
        public bool AccrualBasis { get; set; }

        [DataMember]
        public DateTime PeriodStart { get; set; }

        [DataMember]
        public DateTime PeriodEnd { get; set; }

        /// <summary>
        /// Nullable here means Range is a struct, and null leaves the billing period unset.
        /// </summary>
        [DataMember]
        public Nullable<Range<DateTime>> BillingPeriod { get; set; }
    }
}
