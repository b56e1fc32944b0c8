/*
 * Sets out the criteria for a general ledger report. Journals, cost centres and divisions are
 * chosen by identifier, with matching name strings carried alongside, plus account identifiers,
 * tax codes, a date span, grouping and options. GeneralLedgerReportGroupingInfo only forwards to
 * the EnumInfo base constructor and adds no members.
 */
using System;
using System.Collections.Generic;
using LANBEREX.Infrastructure.Interface;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class GeneralLedgerReportCriteria
    {
        [DataMember]
        public String JournalName { get; set; }


        [DataMember]
        public String CostCentresNames { get; set; }


        [DataMember]
        public String DivisionsNames { get; set; }


        [DataMember]
        public IList<Int64> JournalIDs { get; set; }


        [DataMember]
        public IList<Int64?> CostCentreIDs { get; set; }


        [DataMember]
        public IList<Int64?> DivisionIDs { get; set; }


        [DataMember]
        public Boolean IsCashBasis { get; set; }


        [DataMember]
        public Int64[] AccountIDs { get; set; }


        /// <summary>
        /// StartDate and EndDate are non-nullable, so when a message leaves them out they keep
        /// DateTime's default value rather than null.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }


        [DataMember]
        public DateTime EndDate { get; set; }


        [DataMember]
        public Boolean ShowJournalEntries { get; set; }


        [DataMember]
        public Boolean ShowAllAccounts { get; set; }


        [DataMember]
        public Int16[] TaxCodes { get; set; }


        [DataMember]
        public GeneralLedgerReportGrouping Grouping { get; set; }

        /// <summary>
        /// Nullable, unlike StartDate and EndDate, so it can be left out entirely.
        /// </summary>
        [DataMember]
        public DateTime? ExcludeClosingEntriesAfter { get; set; }

    }

    public class GeneralLedgerReportGroupingInfo : EnumInfo
    {
        public GeneralLedgerReportGroupingInfo()
            : base()
        {
        }
    }
}
