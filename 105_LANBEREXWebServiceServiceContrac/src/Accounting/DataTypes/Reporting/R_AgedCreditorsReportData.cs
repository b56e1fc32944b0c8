/*
 * Defines the request and result contracts for the aged creditors report. The criteria pick a
 * journal, an as-at date and age ranges, and say whether to group by ageing. The result repeats
 * the ranges, journal name and as-at date beside its rows. Each row carries supplier details,
 * purchase and due dates, debit and owing totals, and four ageing totals.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class AgedCreditorsReportCriteria
    {
        #region constructors
        #endregion
        #region private properties
        #endregion
        #region public properties
        [DataMember]
        public long? JournalID { get; set; }
        [DataMember]
        public DateTime? CreditorsAsAt { get; set; }
        /// <summary>
        /// The range type is built on nullable dates, so a bound of a range may be null.
        /// </summary>
        [DataMember]
        public Range<DateTime?>[] AgeRanges { get; set; }
        [DataMember]
        public bool GroupByAgeing { get; set; }
        #endregion
    }

    [DataContract]
    public class AgedCreditorsReportData
    {
        #region constructors
        #endregion

        #region private properties
        #endregion

        #region public properties
        [DataMember]
        public Range<DateTime?>[] AgeRanges { get; set; }
        [DataMember]
        public string JournalName { get; set; }
        [DataMember]
        public DateTime? CreditorsAsAt { get; set; }
        [DataMember]
        public AgedCreditorsReportDataRow[] Rows { get; set; }
        #endregion
    }

    [DataContract]
    public class AgedCreditorsReportDataRow
    {
        #region constructors
        #endregion

        #region private properties
        #endregion

        #region public properties
        [DataMember]
        public long SupplierID { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public decimal TotalDebits { get; set; }
        [DataMember]
        public string SupplierRef { get; set; }
        [DataMember]
        public DateTime? PurchaseDate { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public decimal TotalOwing { get; set; }
        /// <summary>
        /// A row has exactly four ageing total fields, AgingPeriod0Total to AgingPeriod3Total,
        /// however many age ranges the criteria send.
        /// </summary>
        [DataMember]
        public decimal AgingPeriod0Total { get; set; }
        [DataMember]
        public decimal AgingPeriod1Total { get; set; }
        [DataMember]
        public decimal AgingPeriod2Total { get; set; }
        [DataMember]
        public decimal AgingPeriod3Total { get; set; }
        #endregion
    }
}
