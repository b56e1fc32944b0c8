using System;
using CMS.Business.DataDriven;
using CMS.Business.User;

namespace CMS.Security
{
    /// <summary>
    /// Result of one security context check.
    /// </summary>
    [Serializable]
    public enum SecurityContext
    {
        /// <summary>
        /// Abstain means the context does not apply, so the decision is left to other contexts.
        /// </summary>
        Abstain,
        Allow,
        Deny
    }

    /// <summary>
    /// This interface is intended to enforce permissions for a user at a global level and is only 
    /// concerned with the action requested on data irrespective of the actual contents of that data.
    /// The contents of the data is enforced by the underlying Schema Handler.
    /// </summary>
    public interface ISecurityContext
    {
        /// <summary>
        /// The Data Driven Model ID that this context supports
        /// </summary>
        string ModelId { get; }

        /// <summary>
        /// Determines whether the implemented context has a higher precedence
        /// over another.
        /// </summary>
        int SecurityPriority { get; }

        /// <summary>
        /// Determines whether a user has permission to perform a specified task
        /// based on the url made at class instantiation time.
        /// </summary>
        /// <param name="infoDes">the specified descriptor to check the security for</param>
        /// <param name="uri">the original type of the request including the ID or filter that was requested</param>
        /// <param name="userInfo">the user to check the context for</param>
        /// <param name="requestedAction">the action the user is trying to perform</param>
        /// <returns>Abstain if this context does not match, Allow to permit access, Deny to restrict access</returns>
        SecurityContext IsSupported(IDDInfoDescriptor infoDes, IDDUri uri, IUserInfo userInfo, string requestedAction);
    }
}
