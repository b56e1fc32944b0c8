/*
 * Holds approval task IDs and an EventHandler<string> for rejections.
 */
using System;

namespace LANBEREX.SmartClient.Accounting
{
    public class RejectApprovableTarget
    {
        public EventHandler<string> OnRejected { get; set; }
        public long[] ApprovalTaskIDs { get; set; }
    }
}
