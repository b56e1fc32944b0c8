/*
 * Holds the filter values for choosing trust ledgers to print, on top of SearchCriteria: activity
 * and statement period ranges, cut-off dates, balance flags, matter statuses, client, matter,
 * division and person identifiers, and sort specifications. It has no logic of its own.
 */
using System;
using System.Collections.Generic;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class PrintTrustLedgerFilterCriteria : SearchCriteria
    {
        /// <summary>
        /// Both the range and each of its ends are nullable, so a caller can leave the whole range
        /// or either end unset.
        /// </summary>
        public Range<DateTime?>? LastActivityInPeriod { get; set; }

        public Range<DateTime?>? StatementPeriod { get; set; }

        public bool HasBalanceAndUnreportedActivity { get; set; }

        public DateTime? LastStatementPrintedBefore { get; set; }

        public DateTime? LastStatementPrintedOn { get; set; }

        public DateTime? BalanceAsAt { get; set; }

        public DateTime? MatterCreatedBefore { get; set; }

        public bool IncludeZeroBalance { get; set; }

        public MatterStatusType[] MatterStatuses { get; set; }

        public string ClientName { get; set; }

        public long? ClientID { get; set; }
        
        public string MatterNumber { get; set; }

        public long? DivisionID { get; set; }
        
        public long? ResponsiblePersonID { get; set; }

        public long? ActingPersonID { get; set; }    

        /// <summary>
        /// Sort order is kept as an ordered list of SortSpec entries.
        /// </summary>
        public IList<SortSpec> SortSpecs { get; set; }
    }
}
