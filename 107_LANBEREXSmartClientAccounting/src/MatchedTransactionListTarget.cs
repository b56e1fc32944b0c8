/*
 * Holds an optional journal type, journal ID and account ID as nullable settable properties, with
 * no logic.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;
using LANBEREX.SmartClient.Accounting.Reports;

namespace LANBEREX.SmartClient.Accounting
{
    public class MatchedTransactionListTarget
    {
        /// <summary>
        /// The enum is nullable, so null stays distinct from every defined JournalType value.
        /// </summary>
        public JournalType? JournalType { get; set; }
        public long? JournalID { get; set; }
        public long? AccountID { get; set; }
    }
}
