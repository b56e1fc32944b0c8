/*
 * Returns a matter profitability report. It holds header text for the client, division, matter,
 * statuses and people, the time and opening period bounds, and a list of result rows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class MatterProfitabilityReportData
    {
        [DataMember]
        public String ClientName { get; set; }
        [DataMember]
        public String DivisionName { get; set; }
        [DataMember]
        public String MatterDisplayName { get; set; }
        [DataMember]
        public String MatterCategory { get; set; }
        [DataMember]
        public String MatterStatuses { get; set; }
        [DataMember]
        public String ResponsiblePerson { get; set; }
        [DataMember]
        public String ActingPerson { get; set; }
        [DataMember]
        public String ClientPartner { get; set; }
        [DataMember]
        public String FeeEarnerName { get; set; }
        /// <summary>
        /// Each bound is nullable on its own, so a period may have a start without an end, or
        /// neither.
        /// </summary>
        [DataMember]
        public DateTime? TimePeriodStart { get; set; }
        [DataMember]
        public DateTime? TimePeriodEnd { get; set; }
        [DataMember]
        public DateTime? OpenPeriodStart { get; set; }
        [DataMember]
        public DateTime? OpenPeriodEnd { get; set; }
        [DataMember]
        public List<MatterProfitabilityReportRow> Rows { get; set; }
    }
}
