/*
 * State keys for recording receipts and payments, one for each operation's journal entry and one
 * for its allocation, each value equal to its name.
 */
namespace LANBEREX.SmartClient.Accounting.Constants
{
    public class StatePropertyNames
    {
        public const string RecordReceipt_JournalEntry = "RecordReceipt_JournalEntry";
        public const string RecordReceipt_Allocation = "RecordReceipt_Allocation";
        
        public const string RecordPayment_JournalEntry = "RecordPayment_JournalEntry";
        public const string RecordPayment_Allocation = "RecordPayment_Allocation";
    }
}
