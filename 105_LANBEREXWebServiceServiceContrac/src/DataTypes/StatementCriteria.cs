using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class StatementCriteria
    {
        /// <summary>
        /// Filter by specific matter
        /// </summary>
        [DataMember]
        public Nullable<long> MatterID { get; set; }

        /// <summary>
        /// Filter by specific division ID
        /// </summary>
        [DataMember]
        public Nullable<long> DivisionID { get; set; }

        /// <summary>
        /// Filter by billing entity
        /// </summary>
        [DataMember]
        public Nullable<long> BillingEntityID { get; set; }

        /// <summary>
        /// Include all outstanding matters
        /// </summary>
        [DataMember]
        public bool IncludeAllOpen { get; set; }

        /// <summary>
        /// Include matter summaries
        /// </summary>
        [DataMember]
        public bool IncludeMatterSummaries { get; set; }

        /// <summary>
        /// Setting this to true means INCLUDE Closed matters!
        /// </summary>
        [DataMember]
        public bool ShowClosed { get; set; }

        /// <summary>
        /// These two dates bound the invoice date.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> InvoiceMinDate { get; set; }

        [DataMember]
        public Nullable<DateTime> InvoiceMaxDate { get; set; }

        /// <summary>
        /// This selects matters whose last statement was issued before this date.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> LastStatementIssuedBefore { get; set; }

        [DataMember]
        public Nullable<long> ActingPersonID { get; set; }

        [DataMember]
        public Nullable<long> ResponsiblePersonID { get; set; }

        /// <summary>
        /// Ages of debt in days used for aging buckets. For example, 30, 60 and 90.
        /// </summary>
        [DataMember]
        public IList<Int32> AgingPeriods { get; set; }

        /// <summary>
        /// The point in time against which debts are aged.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> DebtorsAsAt { get; set; }

        [DataMember]
        public Nullable<long> CreditControllerID { get; set; }
    }
}
