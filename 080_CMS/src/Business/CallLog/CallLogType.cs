namespace CMS.Business.CallLog
{
    /// <summary>
    /// Members take implicit values from zero, so inserting one shifts every later value.
    /// </summary>
    public enum CallLogStatus 
    {
        NotTaken,

        Taken,

        Returned,

        Called,

        Emailed,

        // The names the dashboard's call log widget gives the same states
        Queued = NotTaken,

        Actioned = Returned,

        // The name the business core's call log widget gives the calls still to make
        Incomplete = NotTaken
    }


    /// <summary>
    /// Implicit values: Phone is 0, Memo 1, Text 2.
    /// </summary>
    public enum CallLogType
    {
        Phone,

        Memo,

        Text,

        // The name the business core's call log widget gives a call to make
        Outgoing = Phone
    }
}
