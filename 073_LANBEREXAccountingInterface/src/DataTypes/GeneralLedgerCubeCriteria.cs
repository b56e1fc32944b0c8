/*
 * Filter for a general ledger cube request: a date period, an optional budget set id, a journal
 * id, and lists of nullable cost centre and division ids.
 */
using LANBEREX.Infrastructure.Library.DataTypes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    [DataContract]
    public class GeneralLedgerCubeCriteria
    {
        [DataMember]
        public Range<DateTime> Period { get; set; }

        [DataMember]
        public long? BudgetSetID { get; set; }

        [DataMember]
        public long JournalID { get; set; }

        [DataMember]
        public IList<long?> CostCentreIDs { get; set; }

        [DataMember]
        public IList<long?> DivisionIDs { get; set; }
    }
}
