/*
 * Describes the result of a matters summary report. It echoes the filters that were applied as
 * display-ready strings, dates and flags, and holds the list of per-matter account summaries. It
 * is a plain data contract with no logic.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.Accounting
{
    [DataContract]
    public class MattersSummaryReportData
    {
        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string DivisionName { get; set; }

        [DataMember]
        public string MatterDisplayName { get; set; }

        [DataMember]
        public string MatterCategory { get; set; }

        /// <summary>
        /// The statuses arrive as a single string rather than the enum array used in the criteria.
        /// </summary>
        [DataMember]
        public string MatterStatuses { get; set; }

        /// <summary>
        /// The wire name comes from this property name, so correcting its spelling would break
        /// callers bound to the current name.
        /// </summary>
        [DataMember]
        public string ReponsiblePerson { get; set; }

        [DataMember]
        public string ActingPerson { get; set; }

        [DataMember]
        public string AssistingPerson { get; set; }

        [DataMember]
        public string ClientPartner { get; set; }

        [DataMember]
        public DateTime? TimePeriodStart { get; set; }

        [DataMember]
        public DateTime? TimePeriodEnd { get; set; }

        [DataMember]
        public DateTime? OpenPeriodStart { get; set; }

        [DataMember]
        public DateTime? OpenPeriodEnd { get; set; }

        [DataMember]
        public bool IncludeAllActiveMatters { get; set; }

        [DataMember]
        public decimal? MinWIPValue { get; set; }

        [DataMember]
        public decimal? MinExpenseValue { get; set; }

        [DataMember]
        public decimal? MinExposureValue { get; set; }

        [DataMember]
        public string GroupingName { get; set; }

        /// <summary>
        /// The report rows. An IList lets the serializer fill it with any list type, and it can be
        /// null when nothing was set.
        /// </summary>
        [DataMember]
        public IList<MatterAccountSummary> Matters { get; set; }

        [DataMember]
        public string BillingContactName { get; set; }

        /// <summary>
        /// Label names are flattened into single strings for display.
        /// </summary>
        [DataMember]
        public string ClientLabelNames { get; set; }

        [DataMember]
        public string MatterLabelNames { get; set; }
    }
}
