/*
 * Event data carrying a WorkItemEntryPromptTarget. Its private setter fixes the value at
 * construction.
 */
using System;
using SelbeRa.SmartClient.Accounting.Interface.Data;

namespace SelbeRa.SmartClient.Accounting.Interface.Events
{
    public class WorkItemEntryPromptTargetEventArgs : EventArgs
    {
        public WorkItemEntryPromptTargetEventArgs(WorkItemEntryPromptTarget target)
        {
            this.Target = target;
        }
        
        public WorkItemEntryPromptTarget Target { get; private set; }
    }
}
