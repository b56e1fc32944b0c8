using System;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{

    /// <summary>
    /// Represent the type of statuses that a work item can be in.
    /// </summary>
    [Flags]
    public enum WorkItemStatusType
    {

        /// <summary>
        /// Work item has not been finalised and does not occur in ledger and debtor entries.
        /// </summary>
        [EnumInfo("Pending")]
        Pending = 1,

        /// <summary>
        /// Work item has been finalised and occurs in ledger and debtor entries.
        /// </summary>
        [EnumInfo("Finalised")]
        Finalized = 2,

        // another version's statuses that 107's time entry list names, with no counterpart here:
        // an invoiced entry is not moved to another matter; an invalid one is offered in the status editor
        [EnumInfo("Invoiced")]
        Invoiced = 4,
        [EnumInfo("Invalid")]
        Invalid = 8
    }
}
