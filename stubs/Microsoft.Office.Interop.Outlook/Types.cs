// Stand-in for Microsoft.Office.Interop.Outlook (Outlook's interop types): the folder, item and recurrence
// types the code reads and writes. Outlook is a host that is not here; these are only reached through it.
using System;
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0,
        olAppointmentItem = 1,
        olContactItem = 2,
        olTaskItem = 3,
    }

    /// <summary>
    /// Only some of the default folders are declared in this stub, with the same numbers Outlook
    /// gives them. Outlook's OlDefaultFolders has more, such as the outbox and drafts folders.
    /// </summary>
    public enum OlDefaultFolders
    {
        olFolderDeletedItems = 3,
        olFolderSentMail = 5,
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderTasks = 13,
    }

    [Flags]
    public enum OlDaysOfWeek
    {
        olSunday = 1,
        olMonday = 2,
        olTuesday = 4,
        olWednesday = 8,
        olThursday = 16,
        olFriday = 32,
        olSaturday = 64,
    }

    public enum OlRecurrenceType
    {
        olRecursDaily = 0,
        olRecursWeekly = 1,
        olRecursMonthly = 2,
        olRecursMonthNth = 3,
        olRecursYearly = 5,
        olRecursYearNth = 6,
    }

    public enum OlRecurrenceState
    {
        olApptNotRecurring = 0,
        olApptMaster = 1,
        olApptOccurrence = 2,
        olApptException = 3,
    }

    public enum OlTaskStatus
    {
        olTaskNotStarted = 0,
        olTaskInProgress = 1,
        olTaskComplete = 2,
        olTaskWaiting = 3,
        olTaskDeferred = 4,
    }

    /// <summary>
    /// Only olDateTime is declared in this stub. Outlook's OlUserPropertyType has other property
    /// kinds as well, such as olText, which code built against this stub can't name.
    /// </summary>
    public enum OlUserPropertyType
    {
        olDateTime = 5,
    }

    public enum OlBodyFormat
    {
        olFormatPlain = 1,
        olFormatHTML = 2,
        olFormatRichText = 3,
    }

    public enum OlInspectorClose
    {
        olSave = 0,
        olDiscard = 1,
        olPromptForSave = 2,
    }

    public interface _NameSpace
    {
        void Logon(object profile, object password, object showDialog, object newSession);

        void Logoff();

        MAPIFolder GetDefaultFolder(OlDefaultFolders folderType);

        MAPIFolder GetFolderFromID(string entryIDFolder, object entryIDStore);

        object GetItemFromID(string entryIDItem, object entryIDStore);

        MAPIFolder PickFolder();

        Recipient CreateRecipient(string recipientName);
    }

    public interface NameSpace : _NameSpace
    {
    }

    public interface MAPIFolder
    {
        string EntryID { get; }

        string StoreID { get; }

        string FullFolderPath { get; }

        Items Items { get; }
    }

    public interface Items : IEnumerable
    {
        int Count { get; }

        object this[object index] { get; }

        object Add(object type);

        object Find(string filter);

        object FindNext();
    }

    public interface Attachment
    {
        string DisplayName { get; }

        string FileName { get; }

        void SaveAsFile(string path);
    }

    public interface Attachments : IEnumerable
    {
        int Count { get; }

        Attachment this[object index] { get; }

        Attachment Add(object source, object type, object position, object displayName);
    }

    public interface PropertyAccessor
    {
        object GetProperty(string schemaName);
    }

    public interface ExchangeUser
    {
        string PrimarySmtpAddress { get; }
    }

    public interface AddressEntry
    {
        ExchangeUser GetExchangeUser();
    }

    public interface Recipient
    {
        string Name { get; }

        string Address { get; }

        PropertyAccessor PropertyAccessor { get; }

        AddressEntry AddressEntry { get; }
    }

    public interface Recipients : IEnumerable
    {
        int Count { get; }
    }

    public interface UserProperty
    {
        object Value { get; set; }
    }

    public interface UserProperties
    {
        UserProperty this[object index] { get; }

        UserProperty Add(string name, OlUserPropertyType type, object addToFolderFields, object displayFormat);
    }

    public interface _MailItem
    {
        string EntryID { get; }

        string Subject { get; set; }

        string Body { get; set; }

        string HTMLBody { get; set; }

        OlBodyFormat BodyFormat { get; set; }

        string To { get; set; }

        string CC { get; set; }

        string BCC { get; set; }

        string SentOnBehalfOfName { get; set; }

        string Categories { get; set; }

        string SenderName { get; }

        string SenderEmailAddress { get; }

        string SenderEmailType { get; }

        bool Sent { get; }

        DateTime SentOn { get; }

        DateTime ReceivedTime { get; }

        Recipients Recipients { get; }

        Attachments Attachments { get; }

        void Display(object modal);

        void Save();

        void SaveAs(string path, object type = null);

        void Close(OlInspectorClose saveMode);
    }

    public interface MailItem : _MailItem
    {
    }

    public interface _AppointmentItem
    {
        string EntryID { get; }

        string Subject { get; set; }

        string Body { get; set; }

        string Location { get; set; }

        DateTime Start { get; set; }

        DateTime End { get; set; }

        bool ReminderSet { get; set; }

        int ReminderMinutesBeforeStart { get; set; }

        bool IsRecurring { get; }

        OlRecurrenceState RecurrenceState { get; }

        DateTime LastModificationTime { get; }

        UserProperties UserProperties { get; }

        RecurrencePattern GetRecurrencePattern();

        void ClearRecurrencePattern();

        void Display(object modal);

        void Save();

        void Delete();
    }

    public interface AppointmentItem : _AppointmentItem
    {
    }

    public interface _TaskItem
    {
        string EntryID { get; }

        string Subject { get; set; }

        string Body { get; set; }

        DateTime StartDate { get; set; }

        DateTime DueDate { get; set; }

        DateTime DateCompleted { get; set; }

        OlTaskStatus Status { get; set; }

        bool ReminderSet { get; set; }

        DateTime ReminderTime { get; set; }

        DateTime LastModificationTime { get; }

        UserProperties UserProperties { get; }

        void Display(object modal);

        void Save();

        void Delete();
    }

    public interface TaskItem : _TaskItem
    {
    }

    public interface ContactItem
    {
        string EntryID { get; }

        string Title { get; set; }

        string FirstName { get; set; }

        string LastName { get; set; }

        string FullName { get; set; }

        string CompanyName { get; set; }

        string Body { get; set; }

        string Categories { get; set; }

        string BusinessAddress { get; set; }

        string BusinessAddressStreet { get; set; }

        string BusinessAddressCity { get; set; }

        string BusinessAddressState { get; set; }

        string BusinessAddressPostalCode { get; set; }

        string BusinessAddressCountry { get; set; }

        string BusinessTelephoneNumber { get; set; }

        string BusinessFaxNumber { get; set; }

        string MobileTelephoneNumber { get; set; }

        string Email1Address { get; set; }

        DateTime LastModificationTime { get; }

        UserProperties UserProperties { get; }

        void Save();

        void Delete();
    }

    public interface RecurrencePattern
    {
        OlRecurrenceType RecurrenceType { get; set; }

        int Interval { get; set; }

        OlDaysOfWeek DayOfWeekMask { get; set; }

        int DayOfMonth { get; set; }

        int MonthOfYear { get; set; }

        int Instance { get; set; }

        int Duration { get; set; }

        DateTime StartTime { get; set; }

        DateTime EndTime { get; set; }

        DateTime PatternStartDate { get; set; }

        DateTime PatternEndDate { get; set; }

        bool NoEndDate { get; set; }

        int Occurrences { get; set; }

        Exceptions Exceptions { get; }

        AppointmentItem GetOccurrence(DateTime startDate);
    }

    public interface Exceptions : IEnumerable
    {
        int Count { get; }
    }

    /// <summary>An occurrence of a recurring appointment that was changed or deleted.</summary>
    public interface Exception
    {
        AppointmentItem AppointmentItem { get; }

        DateTime OriginalDate { get; }

        bool Deleted { get; }
    }
}
