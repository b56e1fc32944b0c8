namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// The kinds of work item entry that the aged WIP criteria filter by (sent as short codes); the aged cost
    /// recoveries report asks for work item entries.
    /// </summary>
    public enum WorkItemEntryType : short
    {
        WorkItemEntry = 0
    }
}
