using System;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Security
{
    /// <summary>
    /// Represent operation assigned to roles for different approval operations.
    /// </summary>
    [Flags]
    public enum ApprovalOperations
    {
        /// <summary>
        /// Approve Operation.
        /// </summary>
        [EnumInfo("Approve")]
        Approve = 1
    }
}
