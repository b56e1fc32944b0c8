/*
 * Holds the filters for an invoice ledger report. It takes a date range, optional identifiers for
 * division, matter, client and people, a matter number span given as strings, matter categories
 * and transaction types. It also carries a grouping choice and included and excluded matter label
 * selections.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.BusinessCore.Interface.Constants;
using BL = LANBEREX.BusinessCore.Interface.Constants;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class InvoiceLedgerReportCriteria
    {
        /// <summary>
        /// Not nullable at the property level, unlike most other filters here.
        /// </summary>
        [DataMember]
        public Range<DateTime> Period { get; set; }

        [DataMember]
        public Int64? DivisionID { get; set; }

        [DataMember]
        public Int64? MatterID { get; set; }

        [DataMember]
        public Int64? ClientID { get; set; }

        [DataMember]
        public Int64? ResponsiblePersonID { get; set; }

        [DataMember]
        public Int64? ActingPersonID { get; set; }

        [DataMember]
        public String MinMatterNumber { get; set; }

        [DataMember]
        public String MaxMatterNumber { get; set; }

        [DataMember]
        public String[] MatterCategories { get; set; }

        /// <summary>
        /// Non-nullable, so a message without it arrives as false.
        /// </summary>
        [DataMember]
        public Boolean ExcludeReversals { get; set; }

        [DataMember]
        public IList<TransactionType> TransactionTypes { get; set; }

        [DataMember]
        public MatterLevelReportGrouping GroupBy { get; set; }

        /// <summary>
        /// The included and excluded label lists each have their own combination operator, and
        /// either operator may be null.
        /// </summary>
        [DataMember]
        public Int64[] IncludedMatterLabelIds { get; set; }

        [DataMember]
        public SelectionCombinationOperator? IncludedMatterLabelsOperator { get; set; }

        [DataMember]
        public Int64[] ExcludedMatterLabelIds { get; set; }

        [DataMember]
        public SelectionCombinationOperator? ExcludedMatterLabelsOperator { get; set; }
    }
}
