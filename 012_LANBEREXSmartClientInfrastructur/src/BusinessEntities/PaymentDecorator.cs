/*
 * Wraps a Payment so that every property reads and writes the wrapped object, and each write that
 * actually changes a value is bracketed by changing and changed notifications inherited from
 * Decorator<Payment>. The class declares no fields, so the decorator and Inner always show the
 * same data, but writes made directly on Inner raise no notifications. Scalar columns take part in
 * data contract serialization and are hidden from XmlSerializer, while navigation properties take
 * part in neither. Account and PaymentMethod also keep their foreign-key columns in step.
 * Transaction presents the Transactions set as a single item and wires the transaction's
 * back-references to the wrapped payment.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// With DataContract on the class, only members marked DataMember are serialized by the data
    /// contract serializer. So the navigation properties further down (Account, PaymentMethod, the
    /// ObservableSet collections and Transaction) are left out of that output, and only the scalar
    /// column values travel.
    /// </summary>
    [DataContract]
    public class PaymentDecorator : Decorator<Payment>
    {
        /// <summary>
        /// The wrapped Payment is passed unchanged to the base and becomes Inner, which every
        /// property below dereferences. The decorator adds no copy of the data, so one Payment can
        /// be shared between this wrapper and other code.
        /// </summary>
        public PaymentDecorator(Payment inner)
            : base(inner)
        {
        }

        /// <summary>
        /// Every scalar property follows this pattern: the DataMember attribute puts it in data
        /// contract output, and XmlIgnore keeps it out of XmlSerializer output. A new column added
        /// here needs both attributes to serialize the same way as its neighbours.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long PaymentID
        {
            // The getter is a plain pass-through with no caching, so a value changed directly on
            // Inner shows up here at once, though without any notification.
            get { return this.Inner.PaymentID; }
            set
            {
                // The guard makes a write of the current value a no-op, so no notifications fire.
                // This stops a binding that writes back what it just read from raising events
                // endlessly. For long, the comparison is by value: setting 42 when Inner already
                // holds 42 does nothing.
                if (this.Inner.PaymentID != value)
                {
                    // The order is changing first, then the write to Inner, then changed.
                    // Listeners on the changing notification still see the old value on Inner, and
                    // listeners on the changed notification see the new one.
                    this.NotifyPropertyChanging("PaymentID");
                    this.Inner.PaymentID = value;
                    this.NotifyPropertyChanged("PaymentID");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual long PaymentMethodID
        {
            get { return this.Inner.PaymentMethodID; }
            set
            {
                if (this.Inner.PaymentMethodID != value)
                {
                    this.NotifyPropertyChanging("PaymentMethodID");
                    this.Inner.PaymentMethodID = value;
                    this.NotifyPropertyChanged("PaymentMethodID");
                }

            }
        }

        /// <summary>
        /// AccountID is nullable, so a payment can exist with no account. This column is also
        /// overwritten by the Account setter below, which writes Inner.AccountID directly.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual Nullable<long> AccountID
        {
            get { return this.Inner.AccountID; }
            set
            {
                // Lifted nullable comparison: two nulls are equal and skip the notifications. A
                // change from null to 5, or from 5 to null, counts as a change and raises them.
                if (this.Inner.AccountID != value)
                {
                    this.NotifyPropertyChanging("AccountID");
                    this.Inner.AccountID = value;
                    this.NotifyPropertyChanged("AccountID");
                }

            }
        }

        /// <summary>
        /// PaymentStatus is a raw Int16 code. The decorator does no range checks, so any short
        /// value is written to Inner and announced.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual Int16 PaymentStatus
        {
            get { return this.Inner.PaymentStatus; }
            set
            {
                if (this.Inner.PaymentStatus != value)
                {
                    this.NotifyPropertyChanging("PaymentStatus");
                    this.Inner.PaymentStatus = value;
                    this.NotifyPropertyChanged("PaymentStatus");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Int16 ReceiptStatus
        {
            get { return this.Inner.ReceiptStatus; }
            set
            {
                if (this.Inner.ReceiptStatus != value)
                {
                    this.NotifyPropertyChanging("ReceiptStatus");
                    this.Inner.ReceiptStatus = value;
                    this.NotifyPropertyChanged("ReceiptStatus");
                }

            }
        }

        /// <summary>
        /// For String, the != operator compares contents, not references. So assigning an equal
        /// string built elsewhere raises no notification. Null and the empty string count as
        /// different values, and switching between them does notify.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual String Memo
        {
            get { return this.Inner.Memo; }
            set
            {
                if (this.Inner.Memo != value)
                {
                    this.NotifyPropertyChanging("Memo");
                    this.Inner.Memo = value;
                    this.NotifyPropertyChanged("Memo");
                }

            }
        }

        /// <summary>
        /// Amount is a non-nullable Decimal and is passed through as is, with no rounding or sign
        /// check.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual Decimal Amount
        {
            get { return this.Inner.Amount; }
            set
            {
                // Decimal equality ignores scale. Changing 10.5m to 10.50m is treated as no
                // change: no notification is raised and Inner keeps 10.5m, so the stored scale
                // stays as it was.
                if (this.Inner.Amount != value)
                {
                    this.NotifyPropertyChanging("Amount");
                    this.Inner.Amount = value;
                    this.NotifyPropertyChanged("Amount");
                }

            }
        }

        /// <summary>
        /// DateTime equality compares only ticks and ignores Kind. A value with the same ticks but
        /// a different Kind (for example Utc instead of Local) is treated as unchanged, and Inner
        /// keeps the old Kind.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime CreatedOn
        {
            get { return this.Inner.CreatedOn; }
            set
            {
                if (this.Inner.CreatedOn != value)
                {
                    this.NotifyPropertyChanging("CreatedOn");
                    this.Inner.CreatedOn = value;
                    this.NotifyPropertyChanged("CreatedOn");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String CreatedBy
        {
            get { return this.Inner.CreatedBy; }
            set
            {
                if (this.Inner.CreatedBy != value)
                {
                    this.NotifyPropertyChanging("CreatedBy");
                    this.Inner.CreatedBy = value;
                    this.NotifyPropertyChanged("CreatedBy");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual DateTime LastUpdatedOn
        {
            get { return this.Inner.LastUpdatedOn; }
            set
            {
                if (this.Inner.LastUpdatedOn != value)
                {
                    this.NotifyPropertyChanging("LastUpdatedOn");
                    this.Inner.LastUpdatedOn = value;
                    this.NotifyPropertyChanged("LastUpdatedOn");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String LastUpdatedBy
        {
            get { return this.Inner.LastUpdatedBy; }
            set
            {
                if (this.Inner.LastUpdatedBy != value)
                {
                    this.NotifyPropertyChanging("LastUpdatedBy");
                    this.Inner.LastUpdatedBy = value;
                    this.NotifyPropertyChanged("LastUpdatedBy");
                }

            }
        }

        /// <summary>
        /// Timestamp is a byte array, used here as an opaque value that is only passed through.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual Byte[] Timestamp
        {
            get { return this.Inner.Timestamp; }
            set
            {
                // For Byte[], != compares references, not contents. Assigning a new array with
                // identical bytes still counts as a change and raises both notifications. Changing
                // bytes inside the array that is already stored raises nothing.
                if (this.Inner.Timestamp != value)
                {
                    this.NotifyPropertyChanging("Timestamp");
                    this.Inner.Timestamp = value;
                    this.NotifyPropertyChanged("Timestamp");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String BSBCode
        {
            get { return this.Inner.BSBCode; }
            set
            {
                if (this.Inner.BSBCode != value)
                {
                    this.NotifyPropertyChanging("BSBCode");
                    this.Inner.BSBCode = value;
                    this.NotifyPropertyChanged("BSBCode");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String EFTReference
        {
            get { return this.Inner.EFTReference; }
            set
            {
                if (this.Inner.EFTReference != value)
                {
                    this.NotifyPropertyChanging("EFTReference");
                    this.Inner.EFTReference = value;
                    this.NotifyPropertyChanged("EFTReference");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String EFTNumber
        {
            get { return this.Inner.EFTNumber; }
            set
            {
                if (this.Inner.EFTNumber != value)
                {
                    this.NotifyPropertyChanging("EFTNumber");
                    this.Inner.EFTNumber = value;
                    this.NotifyPropertyChanged("EFTNumber");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String EFTBankReference
        {
            get { return this.Inner.EFTBankReference; }
            set
            {
                if (this.Inner.EFTBankReference != value)
                {
                    this.NotifyPropertyChanging("EFTBankReference");
                    this.Inner.EFTBankReference = value;
                    this.NotifyPropertyChanged("EFTBankReference");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String AccountNumber
        {
            get { return this.Inner.AccountNumber; }
            set
            {
                if (this.Inner.AccountNumber != value)
                {
                    this.NotifyPropertyChanging("AccountNumber");
                    this.Inner.AccountNumber = value;
                    this.NotifyPropertyChanged("AccountNumber");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String AccountName
        {
            get { return this.Inner.AccountName; }
            set
            {
                if (this.Inner.AccountName != value)
                {
                    this.NotifyPropertyChanging("AccountName");
                    this.Inner.AccountName = value;
                    this.NotifyPropertyChanged("AccountName");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String CreditCardNumber
        {
            get { return this.Inner.CreditCardNumber; }
            set
            {
                if (this.Inner.CreditCardNumber != value)
                {
                    this.NotifyPropertyChanging("CreditCardNumber");
                    this.Inner.CreditCardNumber = value;
                    this.NotifyPropertyChanged("CreditCardNumber");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String CreditCardType
        {
            get { return this.Inner.CreditCardType; }
            set
            {
                if (this.Inner.CreditCardType != value)
                {
                    this.NotifyPropertyChanging("CreditCardType");
                    this.Inner.CreditCardType = value;
                    this.NotifyPropertyChanged("CreditCardType");
                }

            }
        }

        /// <summary>
        /// The nullable DateTime comparison applies the same tick-only rule as CreatedOn. In
        /// addition, null differs from every date, so clearing the expiry notifies.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual Nullable<DateTime> CreditCardExpiry
        {
            get { return this.Inner.CreditCardExpiry; }
            set
            {
                if (this.Inner.CreditCardExpiry != value)
                {
                    this.NotifyPropertyChanging("CreditCardExpiry");
                    this.Inner.CreditCardExpiry = value;
                    this.NotifyPropertyChanged("CreditCardExpiry");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String CreditCardName
        {
            get { return this.Inner.CreditCardName; }
            set
            {
                if (this.Inner.CreditCardName != value)
                {
                    this.NotifyPropertyChanging("CreditCardName");
                    this.Inner.CreditCardName = value;
                    this.NotifyPropertyChanged("CreditCardName");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String ChequeNumber
        {
            get { return this.Inner.ChequeNumber; }
            set
            {
                if (this.Inner.ChequeNumber != value)
                {
                    this.NotifyPropertyChanging("ChequeNumber");
                    this.Inner.ChequeNumber = value;
                    this.NotifyPropertyChanged("ChequeNumber");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String BankBranch
        {
            get { return this.Inner.BankBranch; }
            set
            {
                if (this.Inner.BankBranch != value)
                {
                    this.NotifyPropertyChanging("BankBranch");
                    this.Inner.BankBranch = value;
                    this.NotifyPropertyChanged("BankBranch");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String Drawer
        {
            get { return this.Inner.Drawer; }
            set
            {
                if (this.Inner.Drawer != value)
                {
                    this.NotifyPropertyChanging("Drawer");
                    this.Inner.Drawer = value;
                    this.NotifyPropertyChanged("Drawer");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String Payee
        {
            get { return this.Inner.Payee; }
            set
            {
                if (this.Inner.Payee != value)
                {
                    this.NotifyPropertyChanging("Payee");
                    this.Inner.Payee = value;
                    this.NotifyPropertyChanged("Payee");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String Institution
        {
            get { return this.Inner.Institution; }
            set
            {
                if (this.Inner.Institution != value)
                {
                    this.NotifyPropertyChanging("Institution");
                    this.Inner.Institution = value;
                    this.NotifyPropertyChanged("Institution");
                }

            }
        }

        /// <summary>
        /// ChequeType, like ChequeStatus and EftProcessStatus below, is a nullable Int16 code. Null
        /// and 0 are distinct: going from null to 0 raises notifications.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual Nullable<Int16> ChequeType
        {
            get { return this.Inner.ChequeType; }
            set
            {
                if (this.Inner.ChequeType != value)
                {
                    this.NotifyPropertyChanging("ChequeType");
                    this.Inner.ChequeType = value;
                    this.NotifyPropertyChanged("ChequeType");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Nullable<DateTime> IssueDate
        {
            get { return this.Inner.IssueDate; }
            set
            {
                if (this.Inner.IssueDate != value)
                {
                    this.NotifyPropertyChanging("IssueDate");
                    this.Inner.IssueDate = value;
                    this.NotifyPropertyChanged("IssueDate");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Nullable<Int32> DaysToClear
        {
            get { return this.Inner.DaysToClear; }
            set
            {
                if (this.Inner.DaysToClear != value)
                {
                    this.NotifyPropertyChanging("DaysToClear");
                    this.Inner.DaysToClear = value;
                    this.NotifyPropertyChanged("DaysToClear");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Nullable<Int16> ChequeStatus
        {
            get { return this.Inner.ChequeStatus; }
            set
            {
                if (this.Inner.ChequeStatus != value)
                {
                    this.NotifyPropertyChanging("ChequeStatus");
                    this.Inner.ChequeStatus = value;
                    this.NotifyPropertyChanged("ChequeStatus");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Nullable<DateTime> ClearanceDate
        {
            get { return this.Inner.ClearanceDate; }
            set
            {
                if (this.Inner.ClearanceDate != value)
                {
                    this.NotifyPropertyChanging("ClearanceDate");
                    this.Inner.ClearanceDate = value;
                    this.NotifyPropertyChanged("ClearanceDate");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String RequesterName
        {
            get { return this.Inner.RequesterName; }
            set
            {
                if (this.Inner.RequesterName != value)
                {
                    this.NotifyPropertyChanging("RequesterName");
                    this.Inner.RequesterName = value;
                    this.NotifyPropertyChanged("RequesterName");
                }

            }
        }

        /// <summary>
        /// CashNotes and CashCoins are independent nullable amounts. Nothing here sums them or
        /// checks them against Amount, so keeping them consistent is up to the callers.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual Nullable<Decimal> CashNotes
        {
            get { return this.Inner.CashNotes; }
            set
            {
                if (this.Inner.CashNotes != value)
                {
                    this.NotifyPropertyChanging("CashNotes");
                    this.Inner.CashNotes = value;
                    this.NotifyPropertyChanged("CashNotes");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Nullable<Decimal> CashCoins
        {
            get { return this.Inner.CashCoins; }
            set
            {
                if (this.Inner.CashCoins != value)
                {
                    this.NotifyPropertyChanging("CashCoins");
                    this.Inner.CashCoins = value;
                    this.NotifyPropertyChanged("CashCoins");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Nullable<Int16> EftProcessStatus
        {
            get { return this.Inner.EftProcessStatus; }
            set
            {
                if (this.Inner.EftProcessStatus != value)
                {
                    this.NotifyPropertyChanging("EftProcessStatus");
                    this.Inner.EftProcessStatus = value;
                    this.NotifyPropertyChanged("EftProcessStatus");
                }

            }
        }

        /// <summary>
        /// Guid uses value equality, so assigning a new Guid instance with the same 128-bit value
        /// does not notify.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual Guid UniqueID
        {
            get { return this.Inner.UniqueID; }
            set
            {
                if (this.Inner.UniqueID != value)
                {
                    this.NotifyPropertyChanging("UniqueID");
                    this.Inner.UniqueID = value;
                    this.NotifyPropertyChanged("UniqueID");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String ForeignBank
        {
            get { return this.Inner.ForeignBank; }
            set
            {
                if (this.Inner.ForeignBank != value)
                {
                    this.NotifyPropertyChanging("ForeignBank");
                    this.Inner.ForeignBank = value;
                    this.NotifyPropertyChanged("ForeignBank");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String ForeignCurrency
        {
            get { return this.Inner.ForeignCurrency; }
            set
            {
                if (this.Inner.ForeignCurrency != value)
                {
                    this.NotifyPropertyChanging("ForeignCurrency");
                    this.Inner.ForeignCurrency = value;
                    this.NotifyPropertyChanged("ForeignCurrency");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String ForeignCountry
        {
            get { return this.Inner.ForeignCountry; }
            set
            {
                if (this.Inner.ForeignCountry != value)
                {
                    this.NotifyPropertyChanging("ForeignCountry");
                    this.Inner.ForeignCountry = value;
                    this.NotifyPropertyChanged("ForeignCountry");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String IFTReference
        {
            get { return this.Inner.IFTReference; }
            set
            {
                if (this.Inner.IFTReference != value)
                {
                    this.NotifyPropertyChanging("IFTReference");
                    this.Inner.IFTReference = value;
                    this.NotifyPropertyChanged("IFTReference");
                }

            }
        }

        /// <summary>
        /// ForeignAmount and ExchangeRate are stored separately. Neither setter recomputes Amount
        /// or the other value; for example, setting ExchangeRate to 1.5 leaves ForeignAmount and
        /// Amount untouched.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual Nullable<Decimal> ForeignAmount
        {
            get { return this.Inner.ForeignAmount; }
            set
            {
                if (this.Inner.ForeignAmount != value)
                {
                    this.NotifyPropertyChanging("ForeignAmount");
                    this.Inner.ForeignAmount = value;
                    this.NotifyPropertyChanged("ForeignAmount");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual Nullable<Decimal> ExchangeRate
        {
            get { return this.Inner.ExchangeRate; }
            set
            {
                if (this.Inner.ExchangeRate != value)
                {
                    this.NotifyPropertyChanging("ExchangeRate");
                    this.Inner.ExchangeRate = value;
                    this.NotifyPropertyChanged("ExchangeRate");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String SWIFTCode
        {
            get { return this.Inner.SWIFTCode; }
            set
            {
                if (this.Inner.SWIFTCode != value)
                {
                    this.NotifyPropertyChanging("SWIFTCode");
                    this.Inner.SWIFTCode = value;
                    this.NotifyPropertyChanged("SWIFTCode");
                }

            }
        }

        [DataMember]
        [XmlIgnore]
        public virtual String EFTPurposeCode
        {
            get { return this.Inner.EFTPurposeCode; }
            set
            {
                if (this.Inner.EFTPurposeCode != value)
                {
                    this.NotifyPropertyChanging("EFTPurposeCode");
                    this.Inner.EFTPurposeCode = value;
                    this.NotifyPropertyChanged("EFTPurposeCode");
                }

            }
        }

        /// <summary>
        /// Account carries only XmlIgnore and no DataMember, so data contract serialization skips
        /// it. Only AccountID travels, and the receiver must look the account up again.
        /// </summary>
        [XmlIgnore]
        public virtual Account Account
        {
            get { return this.Inner.Account; }
            set
            {
                // The comparison uses Account's == operator as declared for that type.
                // Re-assigning the same instance therefore leaves both Account and AccountID
                // untouched.
                if (this.Inner.Account != value)
                {
                    this.NotifyPropertyChanging("Account");
                    this.Inner.Account = value;
                    // The foreign key is derived from the new entity so that the two cannot drift
                    // apart. Assigning an account whose AccountID is 7 stores 7, and assigning
                    // null stores null. The write goes to Inner directly, so only the Account
                    // notification is raised, not an AccountID one.
                    this.Inner.AccountID = (value == null ? null : value.AccountID);
                    this.NotifyPropertyChanged("Account");
                }		
            }
        }

        /// <summary>
        /// Collection properties replace the whole set reference. The guard compares references, so
        /// passing the set that is already stored does nothing. Adding or removing items inside the
        /// set does not go through this setter.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<ChequeRequisition> ChequeRequisitions
        {
            get { return this.Inner.ChequeRequisitions; }
            set
            {
                if (this.Inner.ChequeRequisitions != value)
                {
                    this.NotifyPropertyChanging("ChequeRequisitions");
                    this.Inner.ChequeRequisitions = value;
                    this.NotifyPropertyChanged("ChequeRequisitions");
                }		
            }
        }

        [XmlIgnore]
        public virtual ObservableSet<DepositSlipPayment> DepositSlipPayments
        {
            get { return this.Inner.DepositSlipPayments; }
            set
            {
                if (this.Inner.DepositSlipPayments != value)
                {
                    this.NotifyPropertyChanging("DepositSlipPayments");
                    this.Inner.DepositSlipPayments = value;
                    this.NotifyPropertyChanged("DepositSlipPayments");
                }		
            }
        }

        [XmlIgnore]
        public virtual ObservableSet<Lodgement> Lodgements
        {
            get { return this.Inner.Lodgements; }
            set
            {
                if (this.Inner.Lodgements != value)
                {
                    this.NotifyPropertyChanging("Lodgements");
                    this.Inner.Lodgements = value;
                    this.NotifyPropertyChanged("Lodgements");
                }		
            }
        }

        /// <summary>
        /// PaymentMethod has the same shape as Account: it is excluded from data contract output
        /// and kept in step with its key column.
        /// </summary>
        [XmlIgnore]
        public virtual PaymentMethod PaymentMethod
        {
            get { return this.Inner.PaymentMethod; }
            set
            {
                if (this.Inner.PaymentMethod != value)
                {
                    this.NotifyPropertyChanging("PaymentMethod");
                    this.Inner.PaymentMethod = value;
                    // PaymentMethodID is a non-nullable long, so clearing the navigation stores 0
                    // instead of null. Setting a method whose PaymentMethodID is 3 stores 3, and
                    // setting null stores 0. Only the PaymentMethod notification fires.
                    this.Inner.PaymentMethodID = (value == null ? 0 : value.PaymentMethodID);
                    this.NotifyPropertyChanged("PaymentMethod");
                }		
            }
        }

        [XmlIgnore]
        public virtual ObservableSet<PaymentSlipPayment> PaymentSlipPayments
        {
            get { return this.Inner.PaymentSlipPayments; }
            set
            {
                if (this.Inner.PaymentSlipPayments != value)
                {
                    this.NotifyPropertyChanging("PaymentSlipPayments");
                    this.Inner.PaymentSlipPayments = value;
                    this.NotifyPropertyChanged("PaymentSlipPayments");
                }		
            }
        }

        /// <summary>
        /// Transactions is the backing store for the single-item Transaction property below.
        /// Replacing it here also changes what Transaction returns.
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<Transaction> Transactions
        {
            get { return this.Inner.Transactions; }
            set
            {
                if (this.Inner.Transactions != value)
                {
                    this.NotifyPropertyChanging("Transactions");
                    this.Inner.Transactions = value;
                    this.NotifyPropertyChanged("Transactions");
                }		
            }
        }

        /// <summary>
        /// Transaction has no serialization attributes, and its setter has no equality guard or
        /// notification calls of its own. Setting the same transaction twice repeats the whole
        /// assignment.
        /// </summary>
        public virtual Transaction Transaction
        {
            // The getter reads the first element of Transactions, or null when the set is empty.
            // Because it goes through the Transactions property, Inner.Transactions must be
            // non-null, or LINQ's FirstOrDefault throws ArgumentNullException.
            get => Transactions.FirstOrDefault();
            set
            {
                // A null value means detach. Nothing happens when the set is already empty,
                // because existing is then null and the block is skipped.
                if (value == null)
                {
                    var existing = Transactions.FirstOrDefault();
                    if (existing != null)
                    {
                        // The back-references are cleared on the transaction being dropped before
                        // the set is emptied. This way the removed transaction no longer points at
                        // this payment by either key or reference.
                        existing.PaymentID = null;
                        existing.Payment = null;
                        // Clear empties the entire set, not just the first item. Only the first
                        // entry has had its back-references reset before this point.
                        Transactions.Clear();
                    }
                }
                else
                {
                    // The new transaction is handed to Assign as a one-element array. Afterwards,
                    // the getter returns it as the first element.
                    Transactions.Assign(new[] { value });
                    // The back-reference is set to Inner, the wrapped Payment, not to this
                    // decorator. Code that follows transaction.Payment reaches the plain entity
                    // and its writes raise no decorator notifications.
                    value.Payment = Inner;
                    // The key is copied once, at the moment of assignment. If PaymentID is still 0
                    // here and is set later, for example to 120, the transaction keeps 0 until
                    // Transaction is assigned again.
                    value.PaymentID = PaymentID;
                }
            }
        }
    }
}
