using System;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain.DataTypes;

namespace LANBEREX.Accounting.Interface.Services
{
    /// <summary>
    /// Represents an approval controller.
    /// </summary>
    public interface IApprovalController
    {
        /// <summary>
        /// Describes the type that this controller handles.
        /// </summary>
        string SubjectType { get; }

        /// <summary>
        /// Perform a match from a condition to the <paramref name="subject"/>.
        /// </summary>
        /// <param name="subject">The <see cref="IApprovable"/> to do the match on.</param>
        /// <param name="condition">The condition to match.</param>
        /// <returns></returns>
        bool Match(IApprovable subject, string condition);

        /// <summary>
        /// Returns the <see cref="IApprovable"/> for which the controller is assigned.
        /// </summary>
        /// <param name="id">The ID of the <see cref="IApprovable"/>.</param>
        /// <returns></returns>
        IApprovable GetApprovable(long id);

        /// <summary>
        /// Returns a possible assigned ID for a new approval.
        /// </summary>
        long? GetAssigneeID(long subjectID, ApprovalAssigneeType assigneeType);

        /// <summary>
        /// Approves a subject.
        /// </summary>
        /// <param name="subjectID">The ID of the <see cref="IApprovable"/>.</param>
        /// <param name="employeeId">The ID of the employee who approved.</param>
        /// <param name="approvedOn">The date/time stamp of when the subject has been approved.</param>
        void Approve(long subjectID, long employeeId, DateTime approvedOn);

        /// <summary>
        /// Rejects a subject.
        /// </summary>
        /// <param name="subjectID">The ID of the <see cref="IApprovable"/>.</param>
        /// <param name="employeeId">The ID of the employee who rejected.</param>
        /// <param name="rejectedOn">The date/time stamp of when the subject has been rejected.</param>
        /// <param name="reason">The reason for which the subject has been rejected.</param>
        void Reject(long subjectID, long employeeId, DateTime rejectedOn, string reason);

        /// <summary>
        /// Determines whether a condition is valid or not.
        /// </summary>
        /// <param name="condition">The condition to check.</param>
        /// <param name="error">The error message.</param>
        /// <returns></returns>
        bool ValidateCondition(string condition, out string error);
    }
}
