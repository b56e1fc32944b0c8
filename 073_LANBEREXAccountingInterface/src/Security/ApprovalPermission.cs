using System;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Security
{
    /// <summary>
    /// Permissions an approval task's access list grants (InvoiceListView asks for the right to decide a task).
    /// </summary>
    [Flags]
    public enum ApprovalPermission
    {
        /// <summary>
        /// Permission to approve or reject the task.
        /// </summary>
        [EnumInfo("Decide")]
        ApprovalTaskDecide = 1
    }
}
