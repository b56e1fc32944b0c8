using Microsoft.Practices.CompositeUI;
using LANBEREX.Accounting.Interface.Constants;
using System.Collections.Generic;
using System;

namespace SelbeRa.SmartClient.Accounting.Interface.Services
{
    /// <summary>
    /// Contracts subject types to define how to interact with them
    /// in terms of selection and validation.
    /// </summary>
    public interface IApprovableUIController
    {
        /// <summary>
        /// The subject type this controller supports.
        /// </summary>
        string SubjectType { get; }

        /// <summary>
        /// Controller indicates which assigned types apply.
        /// </summary>
        IList<ApprovalAssigneeType> GetValidAssigneeTypes();

        /// <summary>
        /// Get approvable type.
        /// </summary>
        Type ApprovableType { get; }

        /// <summary>
        /// View the approvable using its ID.
        /// </summary>
        bool ViewApprovable(long subjectId);

        /// <summary>
        /// Open the approvable using its ID.
        /// </summary>
        bool OpenApprovable(long subjectId, Action onModified);

        /// <summary>
        /// Validate a workspace approval condition using the type as the context.
        /// </summary>
        bool ValidateCondition(string condition, out string error);

    }
}
