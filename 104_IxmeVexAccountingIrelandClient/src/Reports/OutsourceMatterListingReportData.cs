/*
 * Holds the data bound to the outsourced matter listing report: a header object with filter
 * descriptions and totals, plus one row per matter. Only Rows and the row fields are marked as
 * data members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    [DataContract]
    public class OutsourceMatterListingReportData
    {
        public string FeeEarner { get; set; }
        public string ResponsiblePerson { get; set; }
        public string ClientPartner { get; set; }
        public DateTime? BalancesAsAt { get; set; }
        public string Department { get; set; }
        public string WorkType { get; set; }
        public string Client { get; set; }
        public string MatterStatuses { get; set; }
        public string Division { get; set; }
        public string ReportTitle { get; set; }
        /// <summary>
        /// Total tax on unbilled disbursements, subtracted from the sum of office balances to give
        /// ControlBalance.
        /// </summary>
        public decimal VATNotRecharged { get; set; }
        public decimal ControlBalance { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Under DataContract serialization, Rows is the only member of this class that gets
        /// serialized; the header strings and totals are skipped.
        /// </summary>
        [DataMember]
        public List<OutsourceMatterListingReportDataRow> Rows { get; set; }
        public string ClientLabels { get; set; }
        public string MatterLabels { get; set; }
    }

    /// <summary>
    /// One matter's line in the listing. The balances and dates are nullable, so a missing value
    /// shows as blank rather than zero.
    /// </summary>
    [DataContract]
    public class OutsourceMatterListingReportDataRow
    {
        [DataMember]
        public string MatterNumber { get; set; }
        [DataMember]
        public string MatterName { get; set; }
        [DataMember]
        public string ClientNumber { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string WorkType { get; set; }
        [DataMember]
        public string FeeEarnerName { get; set; }
        [DataMember]
        public decimal? UnbilledFees { get; set; }
        [DataMember]
        public decimal? OfficeBalance { get; set; }
        /// <summary>
        /// Holds the trust balance, or trust plus office balance when the combined ledger view is
        /// on.
        /// </summary>
        [DataMember]
        public decimal? ClientBalance { get; set; }
        [DataMember]
        public decimal? DepositBalance { get; set; }
        [DataMember]
        public DateTime? InstructionDate { get; set; }
        [DataMember]
        public DateTime? LastTimeEntry { get; set; }
        [DataMember]
        public DateTime? LastOfficeEntry { get; set; }
    }
}
