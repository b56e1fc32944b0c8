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
        Finalized = 2
    }
}
