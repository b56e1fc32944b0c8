/*
 * Holds one row of matter profitability results. It identifies a matter, its client and an
 * employee, then gives Decimal figures for chargeable and non-chargeable time, write-offs,
 * write-ups and write-downs, billing, collection and billed chargeable time.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class MatterProfitabilityReportRow
    {
        [DataMember]
        public Int64 MatterID { get; set; }
        [DataMember]
        public String MatterNumber { get; set; }
        [DataMember]
        public String MatterTitle { get; set; }
        [DataMember]
        public String MatterCategory { get; set; }
        [DataMember]
        public String ActingPerson { get; set; }
        [DataMember]
        public String ResponsiblePerson { get; set; }
        [DataMember]
        public Int64 ClientID { get; set; }
        [DataMember]
        public String ClientReference { get; set; }
        [DataMember]
        public String ClientName { get; set; }

        /// <summary>
        /// Each row carries both a matter identifier and an employee identifier, and neither can be
        /// null.
        /// </summary>
        [DataMember]
        public Int64 EmployeeID { get; set; }
        [DataMember]
        public String EmployeeName { get; set; }
        [DataMember]
        public String EmployeeDepartmentName { get; set; }

        [DataMember]
        public DateTime? DateOpened { get; set; }

        /// <summary>
        /// Hours and value come as separate pairs for chargeable, non-chargeable and written-off
        /// WIP time, while fees written off, billed and collected carry only a value.
        /// </summary>
        [DataMember]
        public Decimal ChargeableHours { get; set; }
        [DataMember]
        public Decimal ChargeableValue { get; set; }

        [DataMember]
        public Decimal NonChargeableHours { get; set; }
        [DataMember]
        public Decimal NonChargeableValue { get; set; }

        [DataMember]
        public Decimal WIPWrittenOffHours { get; set; }
        [DataMember]
        public Decimal WIPWrittenOffValue { get; set; }

        [DataMember]
        public Decimal FeesWrittenOffValue { get; set; }

        [DataMember]
        public Decimal BilledValue { get; set; }

        [DataMember]
        public Decimal CollectedValue { get; set; }

        /// <summary>
        /// Stored as its own field rather than computed from other members, so it holds whatever
        /// ratio the producer set.
        /// </summary>
        [DataMember]
        public Decimal BillingRatio { get; set; }

        [DataMember]
        public Decimal WIPWrittenUpValue { get; set; }
        [DataMember]
        public Decimal WIPWrittenDownValue { get; set; }

        [DataMember]
        public Decimal ChargeableValueBilled { get; set; }
        [DataMember]
        public Decimal ChargeableHoursBilled { get; set; }
    }
}
