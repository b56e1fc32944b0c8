/*
 * Holds a payment request's details as public fields and properties, plus three display types for
 * the request type, payment method and approver, whose ToString methods each return one name. Both
 * PaymentRequestData constructors first apply the same defaults. The full one then overwrites most
 * of them from its arguments, leaving FileNote, EntryType, Rate, Duration, Units, Mandatory and
 * the IDs at their defaults.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class PaymentRequestData
    {
        public PaymentRequestData()
        {
            FileNote = string.Empty;
            EntryType = string.Empty;
            // TaxInclusive defaults to true, so a request read from JSON without that member
            // counts as tax inclusive.
            TaxInclusive = true;
            // new decimal() is 0, so Rate starts at 0 rather than null.
            Rate = new decimal();
            Address = string.Empty;
            BeingFor = string.Empty;
            // Taken from the local clock at construction, so two objects built on either side of
            // midnight get different dates.
            RequiredOn = DateTime.Today;
            TaxCode = string.Empty;
            PaymentTo = "";
            AttachmentCollection = string.Empty;
            // Each PaymentRequestData gets its own method object with only PaymentChequeMethodID
            // preset; the method ID and both names stay null.
            Paymentmethod = new PaymentMethodAggregate() { PaymentChequeMethodID = 1 };
            CollectionStorageIds = new List<string>();
            CollectionFilenames = new List<string>();
            Duration = TimeSpan.Zero;
        }

        public PaymentRequestData(bool taxInclusive, string taxCode, PaymentRequestTypeAggregate requisitionType
            , string address, decimal amount, DateTime requiredOn, bool holdUntilReleased, string beingFor, string paymentTo
            , string attachmentCollection, PaymentMethodAggregate paymentMethod, List<string> collectionStorageIds, List<string> collectionFilenames, ApproverAggregate approver)
        {
            // Defaults are set first, so the fields this constructor does not assign below still
            // match the parameterless form.
            FileNote = string.Empty;
            EntryType = string.Empty;
            TaxInclusive = true;
            Rate = new decimal();
            Address = string.Empty;
            BeingFor = string.Empty;
            RequiredOn = DateTime.Today;
            TaxCode = string.Empty;
            PaymentTo = "";
            AttachmentCollection = string.Empty;
            Paymentmethod = new PaymentMethodAggregate() { PaymentChequeMethodID = 1 };
            CollectionStorageIds = new List<string>();
            CollectionFilenames = new List<string>();
            Duration = TimeSpan.Zero;

            TaxInclusive = taxInclusive;
            TaxCode = taxCode;
            RequisitionType = requisitionType;
            Address = address;
            HoldUntilReleased = holdUntilReleased;
            BeingFor = beingFor;
            Amount = amount;
            RequiredOn = requiredOn;
            PaymentTo = paymentTo;
            AttachmentCollection = attachmentCollection;
            // Arguments replace the defaults even when null, so passing a null paymentMethod or a
            // null list leaves that field null.
            Paymentmethod = paymentMethod;
            CollectionStorageIds = collectionStorageIds;
            CollectionFilenames = collectionFilenames;
            Approver = approver;
        }
        public int? BillingUserID { get; set; }
        public int? CaseID { get; set; }
        public long? MatterID;
        public string FileNote;
        public string EntryType;
        public bool TaxInclusive;
        public int Units;
        public decimal? Rate;
        public PaymentRequestTypeAggregate RequisitionType;
        public ApproverAggregate Approver;
        public string Address;
        public bool HoldUntilReleased;
        public string BeingFor;
        /// <summary>
        /// Amount has no default and is 0 in the parameterless form.
        /// </summary>
        public decimal Amount;
        public DateTime RequiredOn;
        public string TaxCode;
        public string PaymentTo;
        public string AttachmentCollection;
        public PaymentMethodAggregate Paymentmethod;
        public List<string> CollectionStorageIds;
        public List<string> CollectionFilenames;
        public bool Mandatory;
        public TimeSpan Duration;
    }

    [Serializable]
    public class PaymentRequestTypeAggregate
    {
        public short? PaymentRequestTypeID { get; set; }
        public string PaymentRequestTypeName { get; set; }

        public override string ToString()
        {
            return PaymentRequestTypeName;
        }
    }

    [Serializable]
    public class PaymentMethodAggregate
    {
        public long? PaymentMethodID { get; set; }
        public string PaymentMethodName { get; set; }
        public long? PaymentChequeMethodID { get; set; }
        public string PaymentChequeMethodName { get; set; }

        public override string ToString()
        {
            return PaymentMethodName;
        }
    }

    [Serializable]
    public class ApproverAggregate
    {
        public long? ApproverTypeID { get; set; }
        public string ApproverTypeName { get; set; }
        public long? ApproverUserID { get; set; }
        public string ApproverUserName { get; set; }

        /// <summary>
        /// Shows the approver type name, not the user name; either may be null.
        /// </summary>
        public override string ToString()
        {
            return ApproverTypeName;
        }
    }
}
