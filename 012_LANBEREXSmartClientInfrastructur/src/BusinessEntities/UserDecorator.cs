/*
 * Wraps a user domain object so callers edit it through properties that forward every read and
 * write to the wrapped Inner instance. Each setter does nothing when the new value equals Inner's
 * current one. Otherwise it calls NotifyPropertyChanging, writes Inner, then calls
 * NotifyPropertyChanged with the same property name. Each setter writes exactly one field of
 * Inner, so no property is kept in step with another. Scalar properties are tagged DataMember for
 * the data contract, while the five collection properties are not. XmlIgnore keeps every property
 * away from XML serialization.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

using System.ComponentModel;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Data contract serialization is opt-in under this attribute. Members without DataMember, here
    /// the five ObservableSet properties at the end, are not written.
    /// </summary>
    [DataContract]
	public class UserDecorator : Decorator<LANBEREX.Infrastructure.Domain.User>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{

		/// <summary>
		/// The wrapped user is passed to the base and reached afterwards only as Inner. The
		/// properties keep no values of their own, so edits made straight on the domain object are
		/// visible here but raise no notification from this class.
		/// </summary>
		public UserDecorator(LANBEREX.Infrastructure.Domain.User inner)
			:base(inner)
		{
        }
		[DataMember]
		[XmlIgnore()]
		public virtual long UserID
		{
			get
			{
				return Inner.UserID;
			}
			set

			{
	            // Assigning the current ID is a no-op. Any other value is written after
	            // NotifyPropertyChanging and before NotifyPropertyChanged, the order every setter
	            // in this class follows.
	            if (Inner.UserID != value)
	            {
    	            NotifyPropertyChanging("UserID");
        	        Inner.UserID = value;
		            NotifyPropertyChanged("UserID");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual string SID
		{
			get
			{
				return Inner.SID;
			}
			set

			{
	            // Strings compare by content here. Null to an empty string, or the reverse, counts
	            // as a change and notifies, while a new instance with the same text does not.
	            if (Inner.SID != value)
	            {
    	            NotifyPropertyChanging("SID");
        	        Inner.SID = value;
		            NotifyPropertyChanged("SID");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual string UserName
		{
			get
			{
				return Inner.UserName;
			}
			set

			{
	            if (Inner.UserName != value)
	            {
    	            NotifyPropertyChanging("UserName");
        	        Inner.UserName = value;
		            NotifyPropertyChanged("UserName");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual string Password
		{
			get
			{
				return Inner.Password;
			}
			set

			{
	            if (Inner.Password != value)
	            {
    	            NotifyPropertyChanging("Password");
        	        Inner.Password = value;
		            NotifyPropertyChanged("Password");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual byte[] Timestamp
		{
			get
			{
				return Inner.Timestamp;
			}
			set

			{
	            // Arrays compare by reference. A new array with identical bytes still triggers
	            // both notifications. Changing bytes inside the array returned by the getter
	            // bypasses the setter and raises none.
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
		public virtual System.DateTime CreatedOn
		{
			get
			{
				return Inner.CreatedOn;
			}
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
			get
			{
				return Inner.CreatedBy;
			}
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
		public virtual System.DateTime LastUpdatedOn
		{
			get
			{
				return Inner.LastUpdatedOn;
			}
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
			get
			{
				return Inner.LastUpdatedBy;
			}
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
		public virtual bool Inactive
		{
			get
			{
				return Inner.Inactive;
			}
			set

			{
	            if (Inner.Inactive != value)
	            {
    	            NotifyPropertyChanging("Inactive");
        	        Inner.Inactive = value;
		            NotifyPropertyChanged("Inactive");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual bool IsSystem
		{
			get
			{
				return Inner.IsSystem;
			}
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
		[DataMember]
		[XmlIgnore()]
		public virtual bool IsDeleted
		{
			get
			{
				return Inner.IsDeleted;
			}
			set

			{
	            if (Inner.IsDeleted != value)
	            {
    	            NotifyPropertyChanging("IsDeleted");
        	        Inner.IsDeleted = value;
		            NotifyPropertyChanged("IsDeleted");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual System.Guid SecurityGuid
		{
			get
			{
				return Inner.SecurityGuid;
			}
			set

			{
	            // Guid compares by value, so a separately created Guid with the same 16 bytes
	            // counts as unchanged and is not written again.
	            if (Inner.SecurityGuid != value)
	            {
    	            NotifyPropertyChanging("SecurityGuid");
        	        Inner.SecurityGuid = value;
		            NotifyPropertyChanged("SecurityGuid");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual string UPN
		{
			get
			{
				return Inner.UPN;
			}
			set

			{
	            if (Inner.UPN != value)
	            {
    	            NotifyPropertyChanging("UPN");
        	        Inner.UPN = value;
		            NotifyPropertyChanged("UPN");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual System.Guid UniqueID
		{
			get
			{
				return Inner.UniqueID;
			}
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
		[DataMember]
		[XmlIgnore()]
		public virtual bool NoInternalAuth
		{
			get
			{
				return Inner.NoInternalAuth;
			}
			set

			{
	            if (Inner.NoInternalAuth != value)
	            {
    	            NotifyPropertyChanging("NoInternalAuth");
        	        Inner.NoInternalAuth = value;
		            NotifyPropertyChanged("NoInternalAuth");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual string TimeZoneId
		{
			get
			{
				return Inner.TimeZoneId;
			}
			set

			{
	            if (Inner.TimeZoneId != value)
	            {
    	            NotifyPropertyChanging("TimeZoneId");
        	        // The identifier is stored as a raw string. The setter does no lookup or
        	        // validation, so any text is accepted as is.
        	        Inner.TimeZoneId = value;
		            NotifyPropertyChanged("TimeZoneId");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual string ConfirmationToken
		{
			get
			{
				return Inner.ConfirmationToken;
			}
			set

			{
	            if (Inner.ConfirmationToken != value)
	            {
    	            NotifyPropertyChanging("ConfirmationToken");
        	        Inner.ConfirmationToken = value;
		            NotifyPropertyChanged("ConfirmationToken");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual int PasswordFailedAttempts
		{
			get
			{
				return Inner.PasswordFailedAttempts;
			}
			set

			{
	            // This is a plain int with no range check here. The setter accepts any value and
	            // notifies whenever it differs; going from 2 to 3 raises each notification once.
	            if (Inner.PasswordFailedAttempts != value)
	            {
    	            NotifyPropertyChanging("PasswordFailedAttempts");
        	        Inner.PasswordFailedAttempts = value;
		            NotifyPropertyChanged("PasswordFailedAttempts");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual Nullable<System.DateTime> LastPasswordFailureOn
		{
			get
			{
				return Inner.LastPasswordFailureOn;
			}
			set

			{
	            // The comparison on Nullable<DateTime> is lifted. Null to null is unchanged, and
	            // null to a date or a date to null is a change. Two dates are equal when their
	            // ticks match, and DateTime equality ignores Kind, so a Utc and a Local value with
	            // the same ticks are treated as unchanged.
	            if (Inner.LastPasswordFailureOn != value)
	            {
    	            NotifyPropertyChanging("LastPasswordFailureOn");
        	        Inner.LastPasswordFailureOn = value;
		            NotifyPropertyChanged("LastPasswordFailureOn");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual Nullable<System.DateTime> LastLoggedInOn
		{
			get
			{
				return Inner.LastLoggedInOn;
			}
			set

			{
	            if (Inner.LastLoggedInOn != value)
	            {
    	            NotifyPropertyChanging("LastLoggedInOn");
        	        Inner.LastLoggedInOn = value;
		            NotifyPropertyChanged("LastLoggedInOn");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual Nullable<System.DateTime> LastPasswordChangedOn
		{
			get
			{
				return Inner.LastPasswordChangedOn;
			}
			set

			{
	            if (Inner.LastPasswordChangedOn != value)
	            {
    	            NotifyPropertyChanging("LastPasswordChangedOn");
        	        Inner.LastPasswordChangedOn = value;
		            NotifyPropertyChanged("LastPasswordChangedOn");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual string CultureName
		{
			get
			{
				return Inner.CultureName;
			}
			set

			{
	            if (Inner.CultureName != value)
	            {
    	            NotifyPropertyChanging("CultureName");
        	        Inner.CultureName = value;
		            NotifyPropertyChanged("CultureName");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual string ApiKey
		{
			get
			{
				return Inner.ApiKey;
			}
			set

			{
	            if (Inner.ApiKey != value)
	            {
    	            NotifyPropertyChanging("ApiKey");
        	        Inner.ApiKey = value;
		            NotifyPropertyChanged("ApiKey");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual string Email
		{
			get
			{
				return Inner.Email;
			}
			set

			{
	            if (Inner.Email != value)
	            {
    	            NotifyPropertyChanging("Email");
        	        Inner.Email = value;
		            NotifyPropertyChanged("Email");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual Nullable<int> MFAStatus
		{
			get
			{
				return Inner.MFAStatus;
			}
			set

			{
	            // A null Nullable<int> never equals a value, so moving from null to 0 counts as a
	            // change and notifies.
	            if (Inner.MFAStatus != value)
	            {
    	            NotifyPropertyChanging("MFAStatus");
        	        Inner.MFAStatus = value;
		            NotifyPropertyChanged("MFAStatus");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual string MFAEmail
		{
			get
			{
				return Inner.MFAEmail;
			}
			set

			{
	            if (Inner.MFAEmail != value)
	            {
    	            NotifyPropertyChanging("MFAEmail");
        	        Inner.MFAEmail = value;
		            NotifyPropertyChanged("MFAEmail");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual string MFACode
		{
			get
			{
				return Inner.MFACode;
			}
			set

			{
	            if (Inner.MFACode != value)
	            {
    	            NotifyPropertyChanging("MFACode");
        	        Inner.MFACode = value;
		            NotifyPropertyChanged("MFACode");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual Nullable<System.DateTime> MFACodeCreatedOn
		{
			get
			{
				return Inner.MFACodeCreatedOn;
			}
			set

			{
	            if (Inner.MFACodeCreatedOn != value)
	            {
    	            NotifyPropertyChanging("MFACodeCreatedOn");
        	        Inner.MFACodeCreatedOn = value;
		            NotifyPropertyChanged("MFACodeCreatedOn");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual Nullable<int> MFACodeFailCount
		{
			get
			{
				return Inner.MFACodeFailCount;
			}
			set

			{
	            // This counter is nullable, and in C# null plus 1 is null. A caller that
	            // increments a null count stores null again, which the guard treats as no change.
	            // The setter itself only stores what it is given.
	            if (Inner.MFACodeFailCount != value)
	            {
    	            NotifyPropertyChanging("MFACodeFailCount");
        	        Inner.MFACodeFailCount = value;
		            NotifyPropertyChanged("MFACodeFailCount");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual string EmailID
		{
			get
			{
				return Inner.EmailID;
			}
			set

			{
	            if (Inner.EmailID != value)
	            {
    	            NotifyPropertyChanging("EmailID");
        	        Inner.EmailID = value;
		            NotifyPropertyChanged("EmailID");
				}

			}
		}
		[DataMember]
		[XmlIgnore()]
		public virtual bool OAuthEnabled
		{
			get
			{
				return Inner.OAuthEnabled;
			}
			set

			{
	            if (Inner.OAuthEnabled != value)
	            {
    	            NotifyPropertyChanging("OAuthEnabled");
        	        Inner.OAuthEnabled = value;
		            NotifyPropertyChanged("OAuthEnabled");
				}

			}
		}
		/// <summary>
		/// Only set references are compared. Replacing the whole ObservableSet notifies under
		/// AuditEntries. Adding or removing items in the existing set never passes through this
		/// setter, so this class reports nothing for item-level changes.
		/// </summary>
		[XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.AuditEntry> AuditEntries
		{
			get
			{
				return Inner.AuditEntries;
			}
			set

			{
	            if (Inner.AuditEntries != value)
	            {
    	            NotifyPropertyChanging("AuditEntries");
        	        Inner.AuditEntries = value;

		            NotifyPropertyChanged("AuditEntries");
				}

			}
		}
		[XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.ConfigurationSetting> ConfigurationSettings
		{
			get
			{
				return Inner.ConfigurationSettings;
			}
			set

			{
	            if (Inner.ConfigurationSettings != value)
	            {
    	            NotifyPropertyChanging("ConfigurationSettings");
        	        Inner.ConfigurationSettings = value;

		            NotifyPropertyChanged("ConfigurationSettings");
				}

			}
		}
		[XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Entity> Entities
		{
			get
			{
				return Inner.Entities;
			}
			set

			{
	            // The same reference-only rule applies. Handing back the very set obtained from
	            // the getter is a no-op, even after its items have changed.
	            if (Inner.Entities != value)
	            {
    	            NotifyPropertyChanging("Entities");
        	        Inner.Entities = value;

		            NotifyPropertyChanged("Entities");
				}

			}
		}
		[XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.GroupMembership> MemberOf
		{
			get
			{
				return Inner.MemberOf;
			}
			set

			{
	            // Membership sets are swapped whole. A new set holding the same memberships still
	            // counts as a change, because only references are compared.
	            if (Inner.MemberOf != value)
	            {
    	            NotifyPropertyChanging("MemberOf");
        	        Inner.MemberOf = value;

		            NotifyPropertyChanged("MemberOf");
				}

			}
		}
		[XmlIgnore()]
		public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.UserRole> UserRoles
		{
			get
			{
				return Inner.UserRoles;
			}
			set

			{
	            // Like the other collection wrappers, this one has XmlIgnore but no DataMember.
	            // User roles are therefore absent from both XML and data contract output and must
	            // be loaded separately from the scalar fields.
	            if (Inner.UserRoles != value)
	            {
    	            NotifyPropertyChanging("UserRoles");
        	        Inner.UserRoles = value;

		            NotifyPropertyChanged("UserRoles");
				}

			}
		}
	}
}
