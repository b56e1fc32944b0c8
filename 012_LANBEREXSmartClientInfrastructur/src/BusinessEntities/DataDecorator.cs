/*
 * Wraps four entity types (payment slips, the links between slips and payments, profile types and
 * properties) in decorator classes. Each decorator exposes every entity field as a property that
 * reads from and writes to the wrapped Inner object. Each setter first compares the new value with
 * the current one. Only when they differ does it call NotifyPropertyChanging with the property
 * name, write the value to Inner, then call NotifyPropertyChanged, so a listener can read the old
 * value before the write and the new value after it. Setters that take a related entity also copy
 * that entity's key into the matching ID field. The decorators declare no fields of their own, so
 * all entity data stays in the wrapped instance.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System;
using System.Linq;
using System.Linq.Expressions;
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// Decorates a PaymentSlip. Scalar columns carry [DataMember], so the data contract serializer
	/// includes them. The Account reference and the PaymentSlipPayments set carry only [XmlIgnore],
	/// so both are left out of data contract and XML serialization.
	/// </summary>
	[DataContract]
	public class PaymentSlipDecorator: Decorator<PaymentSlip>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{
		/// <summary>
		/// The wrapped slip is handed to the Decorator base and read back through Inner by every
		/// property. Nothing else is set up, so all initial values are whatever the inner entity
		/// already holds.
		/// </summary>
		public PaymentSlipDecorator(PaymentSlip inner): base(inner)
        {
            #region Collection in Constructor
            #endregion Collection in Constructor
        }

		/// <summary>
		/// Pattern shared by all scalar properties: the getter returns the inner value, and the
		/// setter returns with no notification when the value is unchanged. Assigning 5 when
		/// PaymentSlipID is already 5 raises nothing; assigning 6 raises changing, stores 6, then
		/// raises changed.
		/// </summary>
		[DataMember]
		[XmlIgnore()]
        public virtual long PaymentSlipID
        {
            get { return Inner.PaymentSlipID; }
            set
            {
                if (Inner.PaymentSlipID != value)
                {
                    // Raised before the write, so a handler reading PaymentSlipID at this point
                    // still gets the old value.
                    NotifyPropertyChanging("PaymentSlipID");
                    Inner.PaymentSlipID = value;
                    // Raised only after Inner holds the new value, so a listener that refreshes
                    // now reads the updated number.
                    NotifyPropertyChanged("PaymentSlipID");
                }
            }
        }

		/// <summary>
		/// Writing AccountID changes only the key. The Account reference on the inner slip stays as
		/// it was, so the two can refer to different accounts until Account is assigned as well.
		/// </summary>
		[DataMember]
		[XmlIgnore()]
        public virtual long AccountID
        {
            get { return Inner.AccountID; }
            set
            {
                if (Inner.AccountID != value)
                {
                    NotifyPropertyChanging("AccountID");
                    Inner.AccountID = value;
                    NotifyPropertyChanged("AccountID");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual string PaymentNumber
        {
            get { return Inner.PaymentNumber; }
            set
            {
                // String != compares contents, so assigning an equal string built elsewhere raises
                // no notification. Changing null to an empty string, or back, counts as a change.
                if (Inner.PaymentNumber != value)
                {
                    NotifyPropertyChanging("PaymentNumber");
                    Inner.PaymentNumber = value;
                    NotifyPropertyChanged("PaymentNumber");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual string Memo
        {
            get { return Inner.Memo; }
            set
            {
                if (Inner.Memo != value)
                {
                    NotifyPropertyChanging("Memo");
                    Inner.Memo = value;
                    NotifyPropertyChanged("Memo");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual DateTime PaymentDate
        {
            get { return Inner.PaymentDate; }
            set
            {
                // DateTime equality compares ticks only. A value with the same ticks but a
                // different Kind is treated as unchanged and is not stored.
                if (Inner.PaymentDate != value)
                {
                    NotifyPropertyChanging("PaymentDate");
                    Inner.PaymentDate = value;
                    NotifyPropertyChanged("PaymentDate");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set
            {
                // Arrays compare by reference. Assigning a new array with identical bytes still
                // counts as a change and raises both events, while editing the bytes of the
                // current array in place goes through no setter and raises nothing.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

		/// <summary>
		/// CreatedOn, CreatedBy, LastUpdatedOn and LastUpdatedBy are plain pass-throughs. Nothing
		/// in this decorator stamps them, so they hold only what callers assign or what the inner
		/// entity already carries.
		/// </summary>
		[DataMember]
		[XmlIgnore()]
        public virtual DateTime CreatedOn
        {
            get { return Inner.CreatedOn; }
            set
            {
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual string CreatedBy
        {
            get { return Inner.CreatedBy; }
            set
            {
                if (Inner.CreatedBy != value)
                {
                    NotifyPropertyChanging("CreatedBy");
                    Inner.CreatedBy = value;
                    NotifyPropertyChanged("CreatedBy");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual DateTime LastUpdatedOn
        {
            get { return Inner.LastUpdatedOn; }
            set
            {
                if (Inner.LastUpdatedOn != value)
                {
                    NotifyPropertyChanging("LastUpdatedOn");
                    Inner.LastUpdatedOn = value;
                    NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual string LastUpdatedBy
        {
            get { return Inner.LastUpdatedBy; }
            set
            {
                if (Inner.LastUpdatedBy != value)
                {
                    NotifyPropertyChanging("LastUpdatedBy");
                    Inner.LastUpdatedBy = value;
                    NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }

		/// <summary>
		/// Guid comparison is by value, so reassigning the same identifier does nothing.
		/// </summary>
		[DataMember]
		[XmlIgnore()]
        public virtual Guid UniqueID
        {
            get { return Inner.UniqueID; }
            set
            {
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

		/// <summary>
		/// Has no [DataMember], so data contract serialization does not carry the related account
		/// object; only AccountID travels with the slip.
		/// </summary>
		[XmlIgnore()]
		public virtual Account Account
        {
            get { return Inner.Account; }
            set
            {
                if (Inner.Account != value)
                {
                    NotifyPropertyChanging("Account");
                    Inner.Account = value;
                    // Keeps the key in step with the reference: an account whose AccountID is 42
                    // stores 42, and null stores 0. The key is written on Inner directly, so no
                    // AccountID notifications are raised, only the Account ones around this line.
                    Inner.AccountID = (value == null ? 0 : value.AccountID);
                    NotifyPropertyChanged("Account");
                }
            }
        }

		/// <summary>
		/// Only replacing the whole set goes through this setter and raises notifications. Items
		/// added to or removed from the current set do not pass through the decorator.
		/// </summary>
		[XmlIgnore()]
        public virtual ObservableSet<PaymentSlipPayment> PaymentSlipPayments
        {
            get { return Inner.PaymentSlipPayments; }
            set
            {
                if (Inner.PaymentSlipPayments != value)
                {
                    NotifyPropertyChanging("PaymentSlipPayments");
                    Inner.PaymentSlipPayments = value;
                    NotifyPropertyChanged("PaymentSlipPayments");
                }
            }
        }
    }
	/// <summary>
	/// 
	/// Summary Description
	///     This class acts as a decorator for PaymentSlipPayment class. 
    ///     The decorator class helps us to separate the data logic from the object & to add extra functionality to the base class without modifying the base class.
	///     Using the decortor to link the business entities to the interface. This decorator automatically notifies the interface on any change in the Entities data.
    ///     It notifies the interface of the fact that the entity is changed before and after any data is changed on the entity.
    ///     This notification is useful for validation to work on the Entity.
   /// 
	/// </summary>
	[DataContract]
	public class PaymentSlipPaymentDecorator: Decorator<PaymentSlipPayment>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{
		/// <summary>
		/// Same pass-through construction as the slip decorator; the link's values come entirely
		/// from the wrapped instance.
		/// </summary>
		public PaymentSlipPaymentDecorator(PaymentSlipPayment inner): base(inner)
        {
            #region Collection in Constructor
            #endregion Collection in Constructor
        }

		/// <summary>
		/// Key of the link itself, separate from PaymentSlipID and PaymentID below, which refer to
		/// the two related entities.
		/// </summary>
		[DataMember]
		[XmlIgnore()]
        public virtual long PaymentSlipPaymentID
        {
            get { return Inner.PaymentSlipPaymentID; }
            set
            {
                if (Inner.PaymentSlipPaymentID != value)
                {
                    NotifyPropertyChanging("PaymentSlipPaymentID");
                    Inner.PaymentSlipPaymentID = value;
                    NotifyPropertyChanged("PaymentSlipPaymentID");
                }
            }
        }

		/// <summary>
		/// Setting PaymentSlipID directly leaves the PaymentSlip reference untouched. Only the
		/// PaymentSlip setter updates both together.
		/// </summary>
		[DataMember]
		[XmlIgnore()]
        public virtual long PaymentSlipID
        {
            get { return Inner.PaymentSlipID; }
            set
            {
                if (Inner.PaymentSlipID != value)
                {
                    NotifyPropertyChanging("PaymentSlipID");
                    Inner.PaymentSlipID = value;
                    NotifyPropertyChanged("PaymentSlipID");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual long PaymentID
        {
            get { return Inner.PaymentID; }
            set
            {
                if (Inner.PaymentID != value)
                {
                    NotifyPropertyChanging("PaymentID");
                    Inner.PaymentID = value;
                    NotifyPropertyChanged("PaymentID");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set
            {
                // Same reference comparison as the slip's Timestamp: a fresh array with equal
                // bytes still counts as a change.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

		/// <summary>
		/// These creation and update fields are stored exactly as assigned, with DateTime changes
		/// detected by ticks alone.
		/// </summary>
		[DataMember]
		[XmlIgnore()]
        public virtual DateTime CreatedOn
        {
            get { return Inner.CreatedOn; }
            set
            {
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual string CreatedBy
        {
            get { return Inner.CreatedBy; }
            set
            {
                if (Inner.CreatedBy != value)
                {
                    NotifyPropertyChanging("CreatedBy");
                    Inner.CreatedBy = value;
                    NotifyPropertyChanged("CreatedBy");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual DateTime LastUpdatedOn
        {
            get { return Inner.LastUpdatedOn; }
            set
            {
                if (Inner.LastUpdatedOn != value)
                {
                    NotifyPropertyChanging("LastUpdatedOn");
                    Inner.LastUpdatedOn = value;
                    NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual string LastUpdatedBy
        {
            get { return Inner.LastUpdatedBy; }
            set
            {
                if (Inner.LastUpdatedBy != value)
                {
                    NotifyPropertyChanging("LastUpdatedBy");
                    Inner.LastUpdatedBy = value;
                    NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual Guid UniqueID
        {
            get { return Inner.UniqueID; }
            set
            {
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

		/// <summary>
		/// Without [DataMember], data contract serialization leaves out the Payment object but
		/// includes PaymentID.
		/// </summary>
		[XmlIgnore()]
		public virtual Payment Payment
        {
            get { return Inner.Payment; }
            set
            {
                if (Inner.Payment != value)
                {
                    NotifyPropertyChanging("Payment");
                    Inner.Payment = value;
                    // A payment whose PaymentID is 7 stores 7 in the key; null stores 0. The key
                    // is written to Inner directly, so only Payment notifications fire for this
                    // change.
                    Inner.PaymentID = (value == null ? 0 : value.PaymentID);
                    NotifyPropertyChanged("Payment");
                }
            }
        }

		[XmlIgnore()]
		public virtual PaymentSlip PaymentSlip
        {
            get { return Inner.PaymentSlip; }
            set
            {
                if (Inner.PaymentSlip != value)
                {
                    NotifyPropertyChanging("PaymentSlip");
                    Inner.PaymentSlip = value;
                    // Same synchronisation for the slip: PaymentSlipID becomes the slip's own
                    // PaymentSlipID, or 0 when cleared. The slip's PaymentSlipPayments set is not
                    // updated by this setter.
                    Inner.PaymentSlipID = (value == null ? 0 : value.PaymentSlipID);
                    NotifyPropertyChanged("PaymentSlip");
                }
            }
        }
    }
	/// <summary>
	/// 
	/// Summary Description
	///     This class acts as a decorator for ProfileType class. 
    ///     The decorator class helps us to separate the data logic from the object & to add extra functionality to the base class without modifying the base class.
	///     Using the decortor to link the business entities to the interface. This decorator automatically notifies the interface on any change in the Entities data.
    ///     It notifies the interface of the fact that the entity is changed before and after any data is changed on the entity.
    ///     This notification is useful for validation to work on the Entity.
   /// 
	/// </summary>
	[DataContract]
	public class ProfileTypeDecorator: Decorator<ProfileType>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{
		/// <summary>
		/// Wraps a ProfileType. This decorator has no related-entity or collection properties, so
		/// every setter is the plain compare, notify, write, notify sequence.
		/// </summary>
		public ProfileTypeDecorator(ProfileType inner): base(inner)
        {
            #region Collection in Constructor
            #endregion Collection in Constructor
        }

		[DataMember]
		[XmlIgnore()]
        public virtual long ProfileTypeID
        {
            get { return Inner.ProfileTypeID; }
            set
            {
                if (Inner.ProfileTypeID != value)
                {
                    NotifyPropertyChanging("ProfileTypeID");
                    Inner.ProfileTypeID = value;
                    NotifyPropertyChanged("ProfileTypeID");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual string ProfileTypeName
        {
            get { return Inner.ProfileTypeName; }
            set
            {
                // Nothing here trims or checks the name; any string, including null, is stored as
                // given once it differs from the current one.
                if (Inner.ProfileTypeName != value)
                {
                    NotifyPropertyChanging("ProfileTypeName");
                    Inner.ProfileTypeName = value;
                    NotifyPropertyChanged("ProfileTypeName");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set
            {
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual DateTime CreatedOn
        {
            get { return Inner.CreatedOn; }
            set
            {
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual string CreatedBy
        {
            get { return Inner.CreatedBy; }
            set
            {
                if (Inner.CreatedBy != value)
                {
                    NotifyPropertyChanging("CreatedBy");
                    Inner.CreatedBy = value;
                    NotifyPropertyChanged("CreatedBy");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual DateTime LastUpdatedOn
        {
            get { return Inner.LastUpdatedOn; }
            set
            {
                if (Inner.LastUpdatedOn != value)
                {
                    NotifyPropertyChanging("LastUpdatedOn");
                    Inner.LastUpdatedOn = value;
                    NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual string LastUpdatedBy
        {
            get { return Inner.LastUpdatedBy; }
            set
            {
                if (Inner.LastUpdatedBy != value)
                {
                    NotifyPropertyChanging("LastUpdatedBy");
                    Inner.LastUpdatedBy = value;
                    NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual Guid UniqueID
        {
            get { return Inner.UniqueID; }
            set
            {
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }
    }
	/// <summary>
	/// 
	/// Summary Description
	///     This class acts as a decorator for Property class. 
    ///     The decorator class helps us to separate the data logic from the object & to add extra functionality to the base class without modifying the base class.
	///     Using the decortor to link the business entities to the interface. This decorator automatically notifies the interface on any change in the Entities data.
    ///     It notifies the interface of the fact that the entity is changed before and after any data is changed on the entity.
    ///     This notification is useful for validation to work on the Entity.
   /// 
	/// </summary>
	[DataContract]
	public class PropertyDecorator: Decorator<Property>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{
		/// <summary>
		/// Wraps a Property. It is the only entity here with a nullable parent key and a parent
		/// reference of its own type, so properties can form a tree through ParentProperty and
		/// Properties.
		/// </summary>
		public PropertyDecorator(Property inner): base(inner)
        {
            #region Collection in Constructor
            #endregion Collection in Constructor
        }

		[DataMember]
		[XmlIgnore()]
        public virtual long PropertyID
        {
            get { return Inner.PropertyID; }
            set
            {
                if (Inner.PropertyID != value)
                {
                    NotifyPropertyChanging("PropertyID");
                    Inner.PropertyID = value;
                    NotifyPropertyChanged("PropertyID");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual string PropertyName
        {
            get { return Inner.PropertyName; }
            set
            {
                if (Inner.PropertyName != value)
                {
                    NotifyPropertyChanging("PropertyName");
                    Inner.PropertyName = value;
                    NotifyPropertyChanged("PropertyName");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual Nullable<long> ParentPropertyID
        {
            get { return Inner.ParentPropertyID; }
            set
            {
                // Nullable comparison: null to null is unchanged, while null to 3 or 3 to null is
                // a change. Null here pairs with a cleared ParentProperty, whereas the
                // non-nullable keys above use 0 for a cleared reference.
                if (Inner.ParentPropertyID != value)
                {
                    NotifyPropertyChanging("ParentPropertyID");
                    Inner.ParentPropertyID = value;
                    NotifyPropertyChanged("ParentPropertyID");
                }
            }
        }

		/// <summary>
		/// Stored as a short with no range check here; any short value is accepted.
		/// </summary>
		[DataMember]
		[XmlIgnore()]
        public virtual short DataType
        {
            get { return Inner.DataType; }
            set
            {
                if (Inner.DataType != value)
                {
                    NotifyPropertyChanging("DataType");
                    Inner.DataType = value;
                    NotifyPropertyChanged("DataType");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual bool IsLookUp
        {
            get { return Inner.IsLookUp; }
            set
            {
                if (Inner.IsLookUp != value)
                {
                    NotifyPropertyChanging("IsLookUp");
                    Inner.IsLookUp = value;
                    NotifyPropertyChanged("IsLookUp");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual string PropertyDisplayName
        {
            get { return Inner.PropertyDisplayName; }
            set
            {
                if (Inner.PropertyDisplayName != value)
                {
                    NotifyPropertyChanging("PropertyDisplayName");
                    Inner.PropertyDisplayName = value;
                    NotifyPropertyChanged("PropertyDisplayName");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual string Description
        {
            get { return Inner.Description; }
            set
            {
                if (Inner.Description != value)
                {
                    NotifyPropertyChanging("Description");
                    Inner.Description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set
            {
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual DateTime CreatedOn
        {
            get { return Inner.CreatedOn; }
            set
            {
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual string CreatedBy
        {
            get { return Inner.CreatedBy; }
            set
            {
                if (Inner.CreatedBy != value)
                {
                    NotifyPropertyChanging("CreatedBy");
                    Inner.CreatedBy = value;
                    NotifyPropertyChanged("CreatedBy");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual DateTime LastUpdatedOn
        {
            get { return Inner.LastUpdatedOn; }
            set
            {
                if (Inner.LastUpdatedOn != value)
                {
                    NotifyPropertyChanging("LastUpdatedOn");
                    Inner.LastUpdatedOn = value;
                    NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual string LastUpdatedBy
        {
            get { return Inner.LastUpdatedBy; }
            set
            {
                if (Inner.LastUpdatedBy != value)
                {
                    NotifyPropertyChanging("LastUpdatedBy");
                    Inner.LastUpdatedBy = value;
                    NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual bool IsSystem
        {
            get { return Inner.IsSystem; }
            set
            {
                if (Inner.IsSystem != value)
                {
                    NotifyPropertyChanging("IsSystem");
                    Inner.IsSystem = value;
                    NotifyPropertyChanged("IsSystem");
                }
            }
        }

		/// <summary>
		/// IsLookUp, IsSystem and this flag are only stored. The decorator does not act on them, so
		/// setting IsReadOnly to true does not stop later setters on this object from writing.
		/// </summary>
		[DataMember]
		[XmlIgnore()]
        public virtual bool IsReadOnly
        {
            get { return Inner.IsReadOnly; }
            set
            {
                if (Inner.IsReadOnly != value)
                {
                    NotifyPropertyChanging("IsReadOnly");
                    Inner.IsReadOnly = value;
                    NotifyPropertyChanged("IsReadOnly");
                }
            }
        }

		[DataMember]
		[XmlIgnore()]
        public virtual Guid UniqueID
        {
            get { return Inner.UniqueID; }
            set
            {
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

		/// <summary>
		/// Optional key; setting it alone leaves the WorkflowDefinition reference as it was.
		/// </summary>
		[DataMember]
		[XmlIgnore()]
        public virtual Nullable<long> WorkflowDefinitionID
        {
            get { return Inner.WorkflowDefinitionID; }
            set
            {
                if (Inner.WorkflowDefinitionID != value)
                {
                    NotifyPropertyChanging("WorkflowDefinitionID");
                    Inner.WorkflowDefinitionID = value;
                    NotifyPropertyChanged("WorkflowDefinitionID");
                }
            }
        }

		/// <summary>
		/// The value sets and Properties follow the same rule: swapping the set object notifies,
		/// but editing its contents does not, and none of them is a data member.
		/// </summary>
		[XmlIgnore()]
        public virtual ObservableSet<ClientPropertyValue> ClientPropertyValues
        {
            get { return Inner.ClientPropertyValues; }
            set
            {
                if (Inner.ClientPropertyValues != value)
                {
                    NotifyPropertyChanging("ClientPropertyValues");
                    Inner.ClientPropertyValues = value;
                    NotifyPropertyChanged("ClientPropertyValues");
                }
            }
        }

		[XmlIgnore()]
        public virtual ObservableSet<EmployeePropertyValue> EmployeePropertyValues
        {
            get { return Inner.EmployeePropertyValues; }
            set
            {
                if (Inner.EmployeePropertyValues != value)
                {
                    NotifyPropertyChanging("EmployeePropertyValues");
                    Inner.EmployeePropertyValues = value;
                    NotifyPropertyChanged("EmployeePropertyValues");
                }
            }
        }

		[XmlIgnore()]
        public virtual ObservableSet<MatterPropertyValue> MatterPropertyValues
        {
            get { return Inner.MatterPropertyValues; }
            set
            {
                if (Inner.MatterPropertyValues != value)
                {
                    NotifyPropertyChanging("MatterPropertyValues");
                    Inner.MatterPropertyValues = value;
                    NotifyPropertyChanged("MatterPropertyValues");
                }
            }
        }

		/// <summary>
		/// Takes a plain Property rather than a PropertyDecorator, so assigning a parent neither
		/// wraps it nor listens to its changes.
		/// </summary>
		[XmlIgnore()]
		public virtual Property ParentProperty
        {
            get { return Inner.ParentProperty; }
            set
            {
                if (Inner.ParentProperty != value)
                {
                    NotifyPropertyChanging("ParentProperty");
                    Inner.ParentProperty = value;
                    // Copies the parent's PropertyID into ParentPropertyID, or null when the
                    // parent is cleared; a parent with PropertyID 12 stores 12. Only this child's
                    // key changes: the parent's Properties set is not touched, and no
                    // ParentPropertyID notifications are raised.
                    Inner.ParentPropertyID = (value == null ? null : value.PropertyID);
                    NotifyPropertyChanged("ParentProperty");
                }
            }
        }

		/// <summary>
		/// Holds the child properties. Replacing this set does not reset the children's
		/// ParentProperty or ParentPropertyID.
		/// </summary>
		[XmlIgnore()]
        public virtual ObservableSet<Property> Properties
        {
            get { return Inner.Properties; }
            set
            {
                if (Inner.Properties != value)
                {
                    NotifyPropertyChanging("Properties");
                    Inner.Properties = value;
                    NotifyPropertyChanged("Properties");
                }
            }
        }

		[XmlIgnore()]
        public virtual ObservableSet<PropertyValue> PropertyValues
        {
            get { return Inner.PropertyValues; }
            set
            {
                if (Inner.PropertyValues != value)
                {
                    NotifyPropertyChanging("PropertyValues");
                    Inner.PropertyValues = value;
                    NotifyPropertyChanged("PropertyValues");
                }
            }
        }

		[XmlIgnore()]
        public virtual ObservableSet<SupplierPropertyValue> SupplierPropertyValues
        {
            get { return Inner.SupplierPropertyValues; }
            set
            {
                if (Inner.SupplierPropertyValues != value)
                {
                    NotifyPropertyChanging("SupplierPropertyValues");
                    Inner.SupplierPropertyValues = value;
                    NotifyPropertyChanged("SupplierPropertyValues");
                }
            }
        }

		/// <summary>
		/// No [DataMember], so in data contract serialization only the nullable key is carried with
		/// the property.
		/// </summary>
		[XmlIgnore()]
		public virtual WorkflowDefinition WorkflowDefinition
        {
            get { return Inner.WorkflowDefinition; }
            set
            {
                if (Inner.WorkflowDefinition != value)
                {
                    NotifyPropertyChanging("WorkflowDefinition");
                    Inner.WorkflowDefinition = value;
                    // Same key synchronisation for the workflow definition: its
                    // WorkflowDefinitionID, or null when cleared, with notifications raised only
                    // for WorkflowDefinition.
                    Inner.WorkflowDefinitionID = (value == null ? null : value.WorkflowDefinitionID);
                    NotifyPropertyChanged("WorkflowDefinition");
                }
            }
        }
    }
}
