/*
 * Presents a ChequeRequisition domain object through a change-notifying wrapper, so that a bound
 * client can observe edits made through it. Each property reads straight from the wrapped object
 * held in Inner. On write it first checks whether the new value differs, then raises the changing
 * notification, stores the value into the inner object and raises the changed notification, in
 * that order. Scalar properties are opted into data contract serialization, while the
 * object-reference properties carry no DataMember and so stay out of a data contract; every
 * property is excluded from XmlSerializer output. Setting an object reference also copies that
 * object's key into the matching scalar ID on the inner object, but writing a scalar ID alone
 * leaves the reference untouched.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;
using System.ComponentModel;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Wraps a cheque requisition and raises change notifications for its properties.
    /// </summary>
    [DataContract]
    public class ChequeRequisitionDecorator : Decorator<ChequeRequisition>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ChequeRequisitionDecorator"/> class.
        /// </summary>
        /// <param name="inner">The inner domain object.</param>
        public ChequeRequisitionDecorator(ChequeRequisition inner)
            : base(inner)
        { }
        #endregion

        #region properties
        /// <summary>
        /// DataMember opts this property into serialization because the class is marked
        /// DataContract, which serializes only members carrying the attribute; XmlIgnore keeps it
        /// out of XmlSerializer output. The same pair of attributes appears on every scalar
        /// property below.
        /// </summary>
        [DataMember, XmlIgnore]
        public virtual System.Int64 ChequeRequisitionID
        {
            // The getter keeps no copy and reads the inner object on each call. A value written
            // directly to the wrapped ChequeRequisition therefore shows up here at once, though
            // this class raises no notification for that write.
            get { return Inner.ChequeRequisitionID; }
            set
            {
                // The guard skips both notifications when the value is unchanged, so assigning 42
                // over a stored 42 fires nothing. Int64.Equals compares the numbers themselves.
                if (!Inner.ChequeRequisitionID.Equals(value))
                {
                    // The changing event goes out while Inner still holds the old value, so a
                    // listener can read the before state. The changed event follows the write, so
                    // a listener reading the property then sees the new value. The name string
                    // must match the property name exactly for binding listeners to match it.
                    NotifyPropertyChanging("ChequeRequisitionID");
                    Inner.ChequeRequisitionID = value;
                    NotifyPropertyChanged("ChequeRequisitionID");
                }
            }
        }

        /// <summary>
        /// Also written indirectly by the AccountingMatter setter, which assigns the inner field
        /// directly. That path bypasses this setter, so it raises no AccountingMatterID
        /// notification.
        /// </summary>
        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.Int64> AccountingMatterID
        {
            get { return Inner.AccountingMatterID; }
            set
            {
                // Nullable.Equals treats two nulls as equal and a null as different from any
                // value. Null over null is silent, while null to 5 or 5 to null notifies.
                if (!Nullable.Equals(Inner.AccountingMatterID, value))
                {
                    NotifyPropertyChanging("AccountingMatterID");
                    Inner.AccountingMatterID = value;
                    NotifyPropertyChanged("AccountingMatterID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.DateTime RequiredOn
        {
            get { return Inner.RequiredOn; }
            set
            {
                // DateTime.Equals compares only the tick count. A value that differs from the
                // stored one only in Kind, for example Utc instead of Local with the same ticks,
                // counts as unchanged: nothing fires and the stored Kind stays as it was.
                if (!Inner.RequiredOn.Equals(value))
                {
                    NotifyPropertyChanging("RequiredOn");
                    Inner.RequiredOn = value;
                    NotifyPropertyChanged("RequiredOn");
                }
            }
        }

        /// <summary>
        /// Stored as Int16, and this wrapper applies no range check, so any short from -32768 to
        /// 32767 is passed through to the inner object.
        /// </summary>
        [DataMember, XmlIgnore]
        public virtual System.Int16 RequisitionType
        {
            get { return Inner.RequisitionType; }
            set
            {
                if (!Inner.RequisitionType.Equals(value))
                {
                    NotifyPropertyChanging("RequisitionType");
                    Inner.RequisitionType = value;
                    NotifyPropertyChanged("RequisitionType");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string Description
        {
            get { return Inner.Description; }
            set
            {
                // String.Equals here is ordinal and case sensitive and accepts null on either
                // side. "abc" to "ABC" notifies, and so does null to an empty string, since those
                // are different values.
                if (!String.Equals(Inner.Description, value))
                {
                    NotifyPropertyChanging("Description");
                    Inner.Description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string Notes
        {
            get { return Inner.Notes; }
            set
            {
                // Same ordinal string rule as Description; Notes and Description are stored
                // independently, and neither is trimmed or normalized before comparison.
                if (!String.Equals(Inner.Notes, value))
                {
                    NotifyPropertyChanging("Notes");
                    Inner.Notes = value;
                    NotifyPropertyChanged("Notes");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual decimal Amount
        {
            get { return Inner.Amount; }
            set
            {
                // decimal.Equals compares numeric value and ignores scale. Writing 10.00m over
                // 10.0m is treated as no change: no event fires, and the stored value keeps its
                // single decimal place.
                if (!Inner.Amount.Equals(value))
                {
                    NotifyPropertyChanging("Amount");
                    Inner.Amount = value;
                    NotifyPropertyChanged("Amount");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual decimal Tax
        {
            get { return Inner.Tax; }
            set
            {
                // Same decimal rule as Amount. This wrapper does not relate Tax to Amount or
                // TaxCode; each is stored and announced on its own.
                if (!Inner.Tax.Equals(value))
                {
                    NotifyPropertyChanging("Tax");
                    Inner.Tax = value;
                    NotifyPropertyChanged("Tax");
                }
            }
        }

        /// <summary>
        /// Unlike most Int64 keys in this class, TaxCode is not nullable, and no object-reference
        /// property here writes it. It changes only through this setter.
        /// </summary>
        [DataMember, XmlIgnore]
        public virtual System.Int64 TaxCode
        {
            get { return Inner.TaxCode; }
            set
            {
                if (!Inner.TaxCode.Equals(value))
                {
                    NotifyPropertyChanging("TaxCode");
                    Inner.TaxCode = value;
                    NotifyPropertyChanged("TaxCode");
                }
            }
        }

        /// <summary>
        /// Also written by the Transaction setter, which assigns the inner field directly. That
        /// path raises only the Transaction notification, not this one.
        /// </summary>
        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.Int64> TransactionID
        {
            get { return Inner.TransactionID; }
            set
            {
                if (!Nullable.Equals(Inner.TransactionID, value))
                {
                    NotifyPropertyChanging("TransactionID");
                    Inner.TransactionID = value;
                    NotifyPropertyChanged("TransactionID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string StatusReason
        {
            get { return Inner.StatusReason; }
            set
            {
                // StatusReason and Status are separate setters. Changing one neither clears nor
                // validates the other, and each raises its own pair of notifications.
                if (!String.Equals(Inner.StatusReason, value))
                {
                    NotifyPropertyChanging("StatusReason");
                    Inner.StatusReason = value;
                    NotifyPropertyChanged("StatusReason");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.Int16 Status
        {
            get { return Inner.Status; }
            set
            {
                if (!Inner.Status.Equals(value))
                {
                    NotifyPropertyChanging("Status");
                    Inner.Status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }

        /// <summary>
        /// RequesterID is the only employee key here that is not nullable. For that reason the
        /// Requester setter stores 0 rather than null when given no employee.
        /// </summary>
        [DataMember, XmlIgnore]
        public virtual System.Int64 RequesterID
        {
            get { return Inner.RequesterID; }
            set
            {
                if (!Inner.RequesterID.Equals(value))
                {
                    NotifyPropertyChanging("RequesterID");
                    Inner.RequesterID = value;
                    NotifyPropertyChanged("RequesterID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.DateTime RequestedDate
        {
            get { return Inner.RequestedDate; }
            set
            {
                // RequestedDate and RequiredOn are independent DateTime values; no ordering
                // between them is enforced here, and both use the tick-only comparison.
                if (!Inner.RequestedDate.Equals(value))
                {
                    NotifyPropertyChanging("RequestedDate");
                    Inner.RequestedDate = value;
                    NotifyPropertyChanged("RequestedDate");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.Int64> ApproverID
        {
            get { return Inner.ApproverID; }
            set
            {
                if (!Nullable.Equals(Inner.ApproverID, value))
                {
                    NotifyPropertyChanging("ApproverID");
                    Inner.ApproverID = value;
                    NotifyPropertyChanged("ApproverID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.DateTime> ApprovedDate
        {
            get { return Inner.ApprovedDate; }
            set
            {
                // Nullable.Equals on DateTime? combines the null rule with tick comparison. Null
                // to null is silent, and two values with equal ticks but different Kind also count
                // as unchanged.
                if (!Nullable.Equals(Inner.ApprovedDate, value))
                {
                    NotifyPropertyChanging("ApprovedDate");
                    Inner.ApprovedDate = value;
                    NotifyPropertyChanged("ApprovedDate");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.DateTime> IssuedOn
        {
            get { return Inner.IssuedOn; }
            set
            {
                // IssuedOn is set only through this setter; assigning Issuer fills IssuerID but
                // leaves IssuedOn as it was.
                if (!Nullable.Equals(Inner.IssuedOn, value))
                {
                    NotifyPropertyChanging("IssuedOn");
                    Inner.IssuedOn = value;
                    NotifyPropertyChanged("IssuedOn");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.Int64> IssuerID
        {
            get { return Inner.IssuerID; }
            set
            {
                if (!Nullable.Equals(Inner.IssuerID, value))
                {
                    NotifyPropertyChanging("IssuerID");
                    Inner.IssuerID = value;
                    NotifyPropertyChanged("IssuerID");
                }
            }
        }

        /// <summary>
        /// Can be set directly here, with its own notifications, or from the Account setter.
        /// Writing it here leaves Inner.Account pointing at whatever object it held before, so key
        /// and reference can disagree until Account is assigned.
        /// </summary>
        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.Int64> AccountID
        {
            get { return Inner.AccountID; }
            set
            {
                if (!Nullable.Equals(Inner.AccountID, value))
                {
                    NotifyPropertyChanging("AccountID");
                    Inner.AccountID = value;
                    NotifyPropertyChanged("AccountID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string OtherEntityName
        {
            get { return Inner.OtherEntityName; }
            set
            {
                if (!String.Equals(Inner.OtherEntityName, value))
                {
                    NotifyPropertyChanging("OtherEntityName");
                    Inner.OtherEntityName = value;
                    NotifyPropertyChanged("OtherEntityName");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string OtherEntityAddress
        {
            get { return Inner.OtherEntityAddress; }
            set
            {
                if (!String.Equals(Inner.OtherEntityAddress, value))
                {
                    NotifyPropertyChanging("OtherEntityAddress");
                    Inner.OtherEntityAddress = value;
                    NotifyPropertyChanged("OtherEntityAddress");
                }
            }
        }

        /// <summary>
        /// This is the key kept in step with the Entity property. OtherEntityName and
        /// OtherEntityAddress are not touched when Entity changes and keep their stored text.
        /// </summary>
        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.Int64> OtherEntityID
        {
            get { return Inner.OtherEntityID; }
            set
            {
                if (!Nullable.Equals(Inner.OtherEntityID, value))
                {
                    NotifyPropertyChanging("OtherEntityID");
                    Inner.OtherEntityID = value;
                    NotifyPropertyChanged("OtherEntityID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.Int64> SupplierID
        {
            get { return Inner.SupplierID; }
            set
            {
                if (!Nullable.Equals(Inner.SupplierID, value))
                {
                    NotifyPropertyChanging("SupplierID");
                    Inner.SupplierID = value;
                    NotifyPropertyChanged("SupplierID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string SupplierName
        {
            get { return Inner.SupplierName; }
            set
            {
                // SupplierName and SupplierAddress are plain stored strings. Assigning Supplier
                // updates only SupplierID, so these keep whatever text they already held.
                if (!String.Equals(Inner.SupplierName, value))
                {
                    NotifyPropertyChanging("SupplierName");
                    Inner.SupplierName = value;
                    NotifyPropertyChanged("SupplierName");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string SupplierAddress
        {
            get { return Inner.SupplierAddress; }
            set
            {
                if (!String.Equals(Inner.SupplierAddress, value))
                {
                    NotifyPropertyChanging("SupplierAddress");
                    Inner.SupplierAddress = value;
                    NotifyPropertyChanged("SupplierAddress");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.Int16 BillingStatus
        {
            get { return Inner.BillingStatus; }
            set
            {
                if (!Inner.BillingStatus.Equals(value))
                {
                    NotifyPropertyChanging("BillingStatus");
                    Inner.BillingStatus = value;
                    NotifyPropertyChanged("BillingStatus");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set
            {
                // Byte arrays are compared by reference, not by contents. Assigning a fresh array
                // with the same bytes still fires both events, while editing the stored array in
                // place and assigning it back fires none.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        /// <summary>
        /// The audit values CreatedOn, CreatedBy, LastUpdatedOn and LastUpdatedBy are ordinary
        /// settable properties here; this wrapper never fills them in by itself.
        /// </summary>
        [DataMember, XmlIgnore]
        public virtual System.DateTime CreatedOn
        {
            get { return Inner.CreatedOn; }
            set
            {
                if (!Inner.CreatedOn.Equals(value))
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string CreatedBy
        {
            get { return Inner.CreatedBy; }
            set
            {
                if (!String.Equals(Inner.CreatedBy, value))
                {
                    NotifyPropertyChanging("CreatedBy");
                    Inner.CreatedBy = value;
                    NotifyPropertyChanged("CreatedBy");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.DateTime LastUpdatedOn
        {
            get { return Inner.LastUpdatedOn; }
            set
            {
                if (!Inner.LastUpdatedOn.Equals(value))
                {
                    NotifyPropertyChanging("LastUpdatedOn");
                    Inner.LastUpdatedOn = value;
                    NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string LastUpdatedBy
        {
            get { return Inner.LastUpdatedBy; }
            set
            {
                if (!String.Equals(Inner.LastUpdatedBy, value))
                {
                    NotifyPropertyChanging("LastUpdatedBy");
                    Inner.LastUpdatedBy = value;
                    NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.Int64> TargetDivisionID
        {
            get { return Inner.TargetDivisionID; }
            set
            {
                if (!Nullable.Equals(Inner.TargetDivisionID, value))
                {
                    NotifyPropertyChanging("TargetDivisionID");
                    Inner.TargetDivisionID = value;
                    NotifyPropertyChanged("TargetDivisionID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.Guid UniqueID
        {
            get { return Inner.UniqueID; }
            set
            {
                // Guid.Equals compares the full 128-bit value, so only a different identifier
                // raises the changing and changed pair.
                if (!Inner.UniqueID.Equals(value))
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.Int64> PaymentID
        {
            get { return Inner.PaymentID; }
            set
            {
                if (!Nullable.Equals(Inner.PaymentID, value))
                {
                    NotifyPropertyChanging("PaymentID");
                    Inner.PaymentID = value;
                    NotifyPropertyChanged("PaymentID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string StorageID
        {
            get { return Inner.StorageID; }
            set
            {
                if (!String.Equals(Inner.StorageID, value))
                {
                    NotifyPropertyChanging("StorageID");
                    Inner.StorageID = value;
                    NotifyPropertyChanged("StorageID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string InvoiceNumber
        {
            get { return Inner.InvoiceNumber; }
            set
            {
                // InvoiceNumber is held as text, so leading zeros and letters are kept and
                // comparison is ordinal: "007" and "7" differ, and switching between them
                // notifies.
                if (!String.Equals(Inner.InvoiceNumber, value))
                {
                    NotifyPropertyChanging("InvoiceNumber");
                    Inner.InvoiceNumber = value;
                    NotifyPropertyChanged("InvoiceNumber");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.DateTime> InvoiceDate
        {
            get { return Inner.InvoiceDate; }
            set
            {
                if (!Nullable.Equals(Inner.InvoiceDate, value))
                {
                    NotifyPropertyChanging("InvoiceDate");
                    Inner.InvoiceDate = value;
                    NotifyPropertyChanged("InvoiceDate");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.DateTime> DueDate
        {
            get { return Inner.DueDate; }
            set
            {
                // DueDate and InvoiceDate are separate nullable dates; no check here keeps DueDate
                // on or after InvoiceDate.
                if (!Nullable.Equals(Inner.DueDate, value))
                {
                    NotifyPropertyChanging("DueDate");
                    Inner.DueDate = value;
                    NotifyPropertyChanged("DueDate");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string InvoiceDescription
        {
            get { return Inner.InvoiceDescription; }
            set
            {
                if (!String.Equals(Inner.InvoiceDescription, value))
                {
                    NotifyPropertyChanging("InvoiceDescription");
                    Inner.InvoiceDescription = value;
                    NotifyPropertyChanged("InvoiceDescription");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.Int64> BillingStageID
        {
            get { return Inner.BillingStageID; }
            set
            {
                if (!Nullable.Equals(Inner.BillingStageID, value))
                {
                    NotifyPropertyChanging("BillingStageID");
                    Inner.BillingStageID = value;
                    NotifyPropertyChanged("BillingStageID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string BillingStageName
        {
            get { return Inner.BillingStageName; }
            set
            {
                // BillingStageName is stored independently of BillingStageID, and no
                // object-reference property exists for the billing stage. Both change only through
                // their own setters.
                if (!String.Equals(Inner.BillingStageName, value))
                {
                    NotifyPropertyChanging("BillingStageName");
                    Inner.BillingStageName = value;
                    NotifyPropertyChanged("BillingStageName");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.Int64> DisbursementCategoryID
        {
            get { return Inner.DisbursementCategoryID; }
            set
            {
                if (!Nullable.Equals(Inner.DisbursementCategoryID, value))
                {
                    NotifyPropertyChanging("DisbursementCategoryID");
                    Inner.DisbursementCategoryID = value;
                    NotifyPropertyChanged("DisbursementCategoryID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string DisbursementCategoryName
        {
            get { return Inner.DisbursementCategoryName; }
            set
            {
                // DisbursementCategoryName is likewise independent of DisbursementCategoryID;
                // changing the ID does not refresh the name.
                if (!String.Equals(Inner.DisbursementCategoryName, value))
                {
                    NotifyPropertyChanging("DisbursementCategoryName");
                    Inner.DisbursementCategoryName = value;
                    NotifyPropertyChanged("DisbursementCategoryName");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.Guid> NotifySID
        {
            get { return Inner.NotifySID; }
            set
            {
                // Nullable Guid compared with Nullable.Equals. Null against null is silent, and
                // two Guids notify only when their values differ.
                if (!Nullable.Equals(Inner.NotifySID, value))
                {
                    NotifyPropertyChanging("NotifySID");
                    Inner.NotifySID = value;
                    NotifyPropertyChanged("NotifySID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.Int64> TargetDisbursementID
        {
            get { return Inner.TargetDisbursementID; }
            set
            {
                if (!Nullable.Equals(Inner.TargetDisbursementID, value))
                {
                    NotifyPropertyChanging("TargetDisbursementID");
                    Inner.TargetDisbursementID = value;
                    NotifyPropertyChanged("TargetDisbursementID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual string Warning
        {
            get { return Inner.Warning; }
            set
            {
                if (!String.Equals(Inner.Warning, value))
                {
                    NotifyPropertyChanging("Warning");
                    Inner.Warning = value;
                    NotifyPropertyChanged("Warning");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual bool PreApproval
        {
            get { return Inner.PreApproval; }
            set
            {
                // bool compares by value, so only a true-to-false or false-to-true flip raises
                // events.
                if (!Inner.PreApproval.Equals(value))
                {
                    NotifyPropertyChanging("PreApproval");
                    Inner.PreApproval = value;
                    NotifyPropertyChanged("PreApproval");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.Int64> ReleasedByID
        {
            get { return Inner.ReleasedByID; }
            set
            {
                // Written either here or from the ReleasedBy setter; only the latter also replaces
                // the referenced Employee.
                if (!Nullable.Equals(Inner.ReleasedByID, value))
                {
                    NotifyPropertyChanging("ReleasedByID");
                    Inner.ReleasedByID = value;
                    NotifyPropertyChanged("ReleasedByID");
                }
            }
        }

        [DataMember, XmlIgnore]
        public virtual System.Nullable<System.DateTime> ReleasedDate
        {
            get { return Inner.ReleasedDate; }
            set
            {
                if (!Nullable.Equals(Inner.ReleasedDate, value))
                {
                    NotifyPropertyChanging("ReleasedDate");
                    Inner.ReleasedDate = value;
                    NotifyPropertyChanged("ReleasedDate");
                }
            }
        }

        /// <summary>
        /// Object-reference properties carry XmlIgnore but no DataMember, so under the class's
        /// DataContract they are left out of serialization. Only the scalar AccountID travels, and
        /// a receiving side gets the key without the object.
        /// </summary>
        [XmlIgnore]
        public virtual Account Account
        {
            get { return Inner.Account; }
            set
            {
                // ReferenceEquals checks identity, not content. A different Account instance for
                // the same record still counts as a change and fires events, while reassigning the
                // same instance does nothing, even if AccountID was changed separately.
                if (!ReferenceEquals(Inner.Account, value))
                {
                    NotifyPropertyChanging("Account");
                    Inner.Account = value;
                    // The key is copied after the reference and between the two events, so changed
                    // listeners see both updated. This write goes to Inner directly and bypasses
                    // the AccountID setter, so no AccountID notification is raised. Passing null
                    // clears the key to null.
                    Inner.AccountID = (value == null) ? null : value.AccountID;
                    NotifyPropertyChanged("Account");
                }
            }
        }

        [XmlIgnore]
        public virtual AccountingMatter AccountingMatter
        {
            get { return Inner.AccountingMatter; }
            set
            {
                if (!ReferenceEquals(Inner.AccountingMatter, value))
                {
                    NotifyPropertyChanging("AccountingMatter");
                    Inner.AccountingMatter = value;
                    // Same pattern as Account: the reference and AccountingMatterID change
                    // together inside a single AccountingMatter notification pair.
                    Inner.AccountingMatterID = (value == null) ? null : value.AccountingMatterID;
                    NotifyPropertyChanged("AccountingMatter");
                }
            }
        }

        [XmlIgnore]
        public virtual Employee Approver
        {
            get { return Inner.Approver; }
            set
            {
                if (!ReferenceEquals(Inner.Approver, value))
                {
                    NotifyPropertyChanging("Approver");
                    Inner.Approver = value;
                    // Approver, Issuer, ReleasedBy and Requester all take an Employee and copy its
                    // EmployeeID into their own key. One Employee instance can fill several roles
                    // without the keys affecting each other.
                    Inner.ApproverID = (value == null) ? null : value.EmployeeID;
                    NotifyPropertyChanged("Approver");
                }
            }
        }

        [XmlIgnore]
        public virtual Entity Entity
        {
            get { return Inner.Entity; }
            set
            {
                if (!ReferenceEquals(Inner.Entity, value))
                {
                    NotifyPropertyChanging("Entity");
                    Inner.Entity = value;
                    // The referenced Entity's EntityID goes into OtherEntityID. This is the only
                    // reference property whose key property does not follow the reference's own
                    // name.
                    Inner.OtherEntityID = (value == null) ? null : value.EntityID;
                    NotifyPropertyChanged("Entity");
                }
            }
        }

        [XmlIgnore]
        public virtual Employee Issuer
        {
            get { return Inner.Issuer; }
            set
            {
                if (!ReferenceEquals(Inner.Issuer, value))
                {
                    NotifyPropertyChanging("Issuer");
                    Inner.Issuer = value;
                    Inner.IssuerID = (value == null) ? null : value.EmployeeID;
                    NotifyPropertyChanged("Issuer");
                }
            }
        }

        [XmlIgnore]
        public virtual Payment Payment
        {
            get { return Inner.Payment; }
            set
            {
                if (!ReferenceEquals(Inner.Payment, value))
                {
                    NotifyPropertyChanging("Payment");
                    Inner.Payment = value;
                    // Same identity check and key copy as Account; assigning null clears PaymentID
                    // as well as the reference.
                    Inner.PaymentID = (value == null) ? null : value.PaymentID;
                    NotifyPropertyChanged("Payment");
                }
            }
        }

        [XmlIgnore]
        public virtual Employee ReleasedBy
        {
            get { return Inner.ReleasedBy; }
            set
            {
                if (!ReferenceEquals(Inner.ReleasedBy, value))
                {
                    NotifyPropertyChanging("ReleasedBy");
                    Inner.ReleasedBy = value;
                    Inner.ReleasedByID = (value == null) ? null : value.EmployeeID;
                    NotifyPropertyChanged("ReleasedBy");
                }
            }
        }

        [XmlIgnore]
        public virtual Employee Requester
        {
            get { return Inner.Requester; }
            set
            {
                if (!ReferenceEquals(Inner.Requester, value))
                {
                    NotifyPropertyChanging("Requester");
                    Inner.Requester = value;
                    // RequesterID cannot hold null, so a null Requester writes 0L instead. Setting
                    // Requester to an employee with EmployeeID 17 stores 17, and setting it back
                    // to null then stores 0.
                    Inner.RequesterID = (value == null) ? 0L : value.EmployeeID;
                    NotifyPropertyChanged("Requester");
                }
            }
        }
        [XmlIgnore]
        public virtual Supplier Supplier
        {
            get { return Inner.Supplier; }
            set
            {
                if (!ReferenceEquals(Inner.Supplier, value))
                {
                    NotifyPropertyChanging("Supplier");
                    Inner.Supplier = value;
                    // Updates SupplierID only; SupplierName and SupplierAddress are left as they
                    // were.
                    Inner.SupplierID = (value == null) ? null : value.SupplierID;
                    NotifyPropertyChanged("Supplier");
                }
            }
        }
        [XmlIgnore]
        public virtual Disbursement TargetDisbursement
        {
            get { return Inner.TargetDisbursement; }
            set
            {
                if (!ReferenceEquals(Inner.TargetDisbursement, value))
                {
                    NotifyPropertyChanging("TargetDisbursement");
                    Inner.TargetDisbursement = value;
                    // Copies the Disbursement's DisbursementID into TargetDisbursementID inside
                    // the TargetDisbursement notification pair. Listeners bound to
                    // TargetDisbursementID alone are not told.
                    Inner.TargetDisbursementID = (value == null) ? null : value.DisbursementID;
                    NotifyPropertyChanged("TargetDisbursement");
                }
            }
        }

        [XmlIgnore]
        public virtual Division TargetDivision
        {
            get { return Inner.TargetDivision; }
            set
            {
                if (!ReferenceEquals(Inner.TargetDivision, value))
                {
                    NotifyPropertyChanging("TargetDivision");
                    Inner.TargetDivision = value;
                    // The Division's DivisionID is copied into TargetDivisionID, with null
                    // clearing both, and only TargetDivision is announced.
                    Inner.TargetDivisionID = (value == null) ? null : value.DivisionID;
                    NotifyPropertyChanged("TargetDivision");
                }
            }
        }

        [XmlIgnore]
        public virtual Transaction Transaction
        {
            get { return Inner.Transaction; }
            set
            {
                if (!ReferenceEquals(Inner.Transaction, value))
                {
                    NotifyPropertyChanging("Transaction");
                    Inner.Transaction = value;
                    // Follows the same sequence as the other reference setters. It checks
                    // identity, raises changing, stores the reference, copies TransactionID (null
                    // when the transaction is null), then raises changed.
                    Inner.TransactionID = (value == null) ? null : value.TransactionID;
                    NotifyPropertyChanged("Transaction");
                }
            }
        }
        #endregion

    }
}
