/*
 * Defines the statuses a call log entry can hold, and its kinds.
 */
namespace CMS.Business.CallLog
{
    public enum CallLogStatus 
    {
        NotTaken,

        Taken,

        Returned,

        Called,

        Emailed
    }


    public enum CallLogType
    {
        Phone,

        Memo,

        Text
    }
}
