/*
 * Accounting fault for a work item entry error, with either a free-text message under the
 * CommitWorkItemEntryFailed code or any error code plus arguments.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Exceptions;
using ErrorCode = LANBEREX.Accounting.Interface.Exceptions.AccountingErrorCode;
using LANBEREX.Accounting.Interface.Resources;

namespace LANBEREX.Accounting.Interface.Exceptions
{
    [DataContract]
    public class WorkItemEntryFault : AccountingFault
    {
        public WorkItemEntryFault(string message) 
            : base(AccountingErrorCode.CommitWorkItemEntryFailed, message) { }

        /// <summary>
        /// Because args is params, callers may pass none, and the base then receives an empty
        /// array.
        /// </summary>
        public WorkItemEntryFault(AccountingErrorCode error, params object[] args): base(error, args) { }
    }
}
