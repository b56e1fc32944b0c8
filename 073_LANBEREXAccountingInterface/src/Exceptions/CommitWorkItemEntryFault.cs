/*
 * Accounting fault for a failed commit of work item entries: it always uses the
 * CommitWorkItemEntryFailed code and keeps one argument exception for each rejected entry.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Exceptions;
using ErrorCode = LANBEREX.Accounting.Interface.Exceptions.AccountingErrorCode;
using LANBEREX.Accounting.Interface.Resources;

namespace LANBEREX.Accounting.Interface.Exceptions
{
    [DataContract]
    public class CommitWorkItemEntryFault : AccountingFault
    {
        public CommitWorkItemEntryFault(DataArgumentException[] failedEntries)
            : base(AccountingErrorCode.CommitWorkItemEntryFailed)
        {
            // The array reference is stored as given, not copied, and null or empty is accepted
            // unchecked.
            FailedWorkItemEntries = failedEntries;
        }

        public DataArgumentException[] FailedWorkItemEntries { get; private set; }
    }
}
