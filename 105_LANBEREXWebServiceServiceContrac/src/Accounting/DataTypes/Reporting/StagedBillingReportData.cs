/*
 * Output of the staged billing report. The header echoes the chosen commencement and completion
 * date bounds and the filter values as display strings: client, employee, responsible and acting
 * persons, matter category, division and invoice status. Rows then list one billing stage each,
 * with its matter, dates, invoice details and fee terms. Each row also gives actual value, costs
 * and disbursements, with projected disbursements to compare against. Every member is a data
 * member, and nothing is derived on this side.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class StagedBillingReportData
    {
        /// <summary>
        /// These four bounds are separate nullable dates, unlike the Range pairs in the criteria. A
        /// null bound is left unset.
        /// </summary>
        [DataMember]
        public DateTime? CommencedFrom { get; set; }

        [DataMember]
        public DateTime? CommencedTo { get; set; }

        [DataMember]
        public DateTime? CompletedFrom { get; set; }

        [DataMember]
        public DateTime? CompletedTo { get; set; }

        // Parameters
        // Client Name

        [DataMember]
        public string ClientName { get; set; }

        // Employee Name

        [DataMember]
        public string EmployeeName { get; set; }

        // Responsible Name

        [DataMember]
        public string ResponsiblePersonName { get; set; }

        // Acting Name

        [DataMember]
        public string ActingPersonName { get; set; }

        // Matter Category

        [DataMember]
        public string MatterCategory { get; set; }

        // Division

        [DataMember]
        public string DivisionName { get; set; }

        // Invoice Status

        [DataMember]
        public string InvoiceStatus { get; set; }

        /// <summary>
        /// Not initialised here, so Rows is null until it is assigned.
        /// </summary>
        [DataMember]
        public IList<StagedBillingReportRow> Rows { get; set; }
    }

    [DataContract]
    public class StagedBillingReportRow
    {
        /// <summary>
        /// The aggregate shared with other reports that identifies the matter the stage belongs to.
        /// </summary>
        [DataMember]
        public MatterReportAggregate Matter { get; set; }

        [DataMember]
        public DateTime? CommencedOn { get; set; }

        [DataMember]
        public DateTime? CompletedOn { get; set; }
        
        /// <summary>
        /// Invoiced is always set. InvoiceNumber and InvoiceDate are null or empty when no invoice
        /// is recorded.
        /// </summary>
        [DataMember]
        public bool Invoiced { get; set; }

        [DataMember]
        public string InvoiceNumber { get; set; }

        [DataMember]
        public DateTime? InvoiceDate { get; set; }

        [DataMember]
        public string BillingPlan { get; set; }

        [DataMember]
        public string StageName { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// FeesFixed marks a fixed fee. Value, minimum and maximum are each nullable, so a stage
        /// may give any combination of them.
        /// </summary>
        [DataMember]
        public bool FeesFixed { get; set; }

        [DataMember]
        public decimal? FeesValue { get; set; }

        [DataMember]
        public decimal? FeesMinimum { get; set; }

        [DataMember]
        public decimal? FeesMaximum { get; set; }

        /// <summary>
        /// ActualValue and ActualCosts are non-nullable and default to 0 when unset. StageCosts is
        /// carried as its own figure for comparison.
        /// </summary>
        [DataMember]
        public decimal ActualValue { get; set; }

        [DataMember]
        public decimal ActualCosts { get; set; }

        [DataMember]
        public decimal StageCosts { get; set; }

        /// <summary>
        /// Projected and actual disbursements sit side by side for comparison. Both default to 0.
        /// </summary>
        [DataMember]
        public decimal ProjectedDisbursements { get; set; }

        [DataMember]
        public decimal ActualDisbursements { get; set; }
    }
}
