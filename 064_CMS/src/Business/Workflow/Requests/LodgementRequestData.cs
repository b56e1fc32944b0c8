/*
 * Carries the fields of a new lodgement as plain text, along with optional billing user and case
 * IDs, a task type, a Mandatory flag and a Duration. Every string field starts as an empty string,
 * so an object made by either constructor has no null text unless a caller passes null.
 */
using System;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class LodgementRequestData
    {
        public LodgementRequestData() { }

        /// <summary>
        /// Parameter order differs from field order: narration comes first here but is declared
        /// near the end below, so match arguments by name when editing calls. Amount and Date stay
        /// as the caller's text, and nothing here parses them.
        /// </summary>
        public LodgementRequestData(string narration, string amount, string from, string address, string receivedOn, string lodgementState, string lodgementType, string reason, string memo, string allocationMemo, string account, string date, string paymentMethod)
        {
            Narration = narration;
            Amount = amount;
            From = from;
            Address = address;
            ReceivedOn = receivedOn;
            LodgementState = lodgementState;
            LodgementType = lodgementType;
            Reason = reason;
            Memo = memo;
            AllocationMemo = allocationMemo;
            Account = account;
            Date = date;
            PaymentMethod = paymentMethod;
        }

        public int? BillingUserID { get; set; }
        public int? CaseID { get; set; }

        public string Amount = string.Empty;
        public string From = string.Empty;
        public string Address = string.Empty;
        public string ReceivedOn = string.Empty;
        public string LodgementState = string.Empty;
        public string LodgementType = string.Empty;
        public string Reason = string.Empty;
        public string Memo = string.Empty;
        public string AllocationMemo = string.Empty;
        public string Account = string.Empty;
        public string Date = string.Empty;
        public string Narration = string.Empty;
        public string PaymentMethod = string.Empty;

        public TaskTypeAggregate TaskType;
        public bool Mandatory = false;
        public TimeSpan Duration = TimeSpan.Zero;
    }
}
