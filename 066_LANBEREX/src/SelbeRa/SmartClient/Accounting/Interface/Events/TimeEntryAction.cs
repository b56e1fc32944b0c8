namespace SelbeRa.SmartClient.Accounting.Interface.Events
{
    /// <summary>
    /// Indicates the type of time entry action that was performed.
    /// </summary>
    public enum TimeEntryAction
    {
        /// <summary>
        /// Start and Stop mark the start and end of a running time entry.
        /// </summary>
        Start,
        Stop
    }    
}
