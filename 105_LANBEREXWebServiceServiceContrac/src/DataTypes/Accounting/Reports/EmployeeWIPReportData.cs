/*
 * Defines the request and response shapes for an employee WIP report. EmployeeWIPReportCriteria
 * carries the filters and a Grouping choice. EmployeeWIPReportData echoes the chosen filters as
 * text and holds a list of EmployeeWIPReportDataRow figures. No class here computes or validates
 * anything; each one only carries values across serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports
{
    [DataContract]
    public class EmployeeWIPReportCriteria
    {
        /// <summary>
        /// Every filter except Grouping is nullable or a string, so each can be left out. Grouping
        /// is always sent and holds its default value when it is unset.
        /// </summary>
        [DataMember]
        public long? EmployeeID { get; set; }

        [DataMember]
        public long? ClientID { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string MatterNumber { get; set; }

        [DataMember]
        public long? DivisionID { get; set; }

        [DataMember]
        public string MatterCategory { get; set; }

        [DataMember]
        public DateTime? TimePeriodStart { get; set; }

        [DataMember]
        public DateTime? TimePeriodEnd { get; set; }

        /// <summary>
        /// The minimum thresholds are nullable decimals, so a missing threshold can be told apart
        /// from a threshold of zero.
        /// </summary>
        [DataMember]
        public decimal? MinWIPValue { get; set; }

        [DataMember]
        public decimal? MinDisbursementValue { get; set; }

        [DataMember]
        public decimal? MinOwingValue { get; set; }

        [DataMember]
        public EmployeeWIPReportGrouping Grouping { get; set; }
    }

    [DataContract]
    public class EmployeeWIPReportData
    {
        [DataMember]
        public string EmployeeName { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string MatterDetails { get; set; }

        [DataMember]
        public string MatterCategory { get; set; }

        [DataMember]
        public DateTime? TimePeriodStart { get; set; }

        [DataMember]
        public DateTime? TimePeriodEnd { get; set; }

        /// <summary>
        /// Unlike the lists in DisbursementData, Rows is never initialised, so it is null until it
        /// is assigned or supplied by the payload.
        /// </summary>
        [DataMember]
        public List<EmployeeWIPReportDataRow> Rows { get; set; }

    }

    [DataContract]
    public class EmployeeWIPReportDataRow
    {
        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string EmployeeName { get; set; }

        [DataMember]
        public decimal HourlyRate { get; set; }

        [DataMember]
        public string MatterCategory { get; set; }

        [DataMember]
        public decimal BilledFees { get; set; }

        /// <summary>
        /// Hours are doubles while money is decimal, so summed hours can carry binary rounding that
        /// the fee columns do not.
        /// </summary>
        [DataMember]
        public double BilledHours { get; set; }

        [DataMember]
        public decimal UnbilledFees { get; set; }

        [DataMember]
        public double UnbilledHours { get; set; }

        [DataMember]
        public decimal NonChargeableAmountRecorded { get; set; }

        [DataMember]
        public decimal ChargeableAmountRecorded { get; set; }

        [DataMember]
        public decimal ChargeableAmountBilled { get; set; }

        [DataMember]
        public decimal CollectedAmount { get; set; }

        [DataMember]
        public int NewFilesOpened { get; set; }
    }
}
