/*
 * Wraps a ResourceACLEntry domain object, forwarding each property to the wrapped instance held by
 * the Decorator base. Setters act only when the value differs, calling NotifyPropertyChanging,
 * writing to Inner, then calling NotifyPropertyChanged. The ResourceACL reference setter also
 * copies the referenced ACL's ACLGuid into the entry, so the key and the reference are written
 * together. Setting ACLGuid directly does not touch ResourceACL. Scalar properties are in the data
 * contract; the ResourceACL reference is not.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{   
    [DataContract]
    public class ResourceACLEntryDecorator :Decorator<ResourceACLEntry>
    {
		/// <summary>
		/// The entry is shared rather than copied, so writes here are seen by every holder of the
		/// same ResourceACLEntry.
		/// </summary>
		public ResourceACLEntryDecorator(ResourceACLEntry inner) : base(inner) {
		}
		
			
		[DataMember]
        #region ACLEntryID
		[XmlIgnore]
        public virtual long ACLEntryID {
			get {
				return Inner.ACLEntryID;
			}
			set {
				if(Inner.ACLEntryID != value) {
					NotifyPropertyChanging("ACLEntryID");
					Inner.ACLEntryID = value;
					NotifyPropertyChanged("ACLEntryID");
				}
			}
		}
		#endregion ACLEntryID

		[DataMember]
        #region ACLGuid
		[XmlIgnore]
        public virtual System.Guid ACLGuid {
			get {
				return Inner.ACLGuid;
			}
			set {
				// Writing ACLGuid alone leaves Inner.ResourceACL pointing at whatever it already
				// held. The two can disagree until ResourceACL is assigned again.
				if(Inner.ACLGuid != value) {
					NotifyPropertyChanging("ACLGuid");
					Inner.ACLGuid = value;
					NotifyPropertyChanged("ACLGuid");
				}
			}
		}
		#endregion ACLGuid

		[DataMember]
        #region SecurityGuid
		[XmlIgnore]
        public virtual System.Guid SecurityGuid {
			get {
				return Inner.SecurityGuid;
			}
			set {
				if(Inner.SecurityGuid != value) {
					NotifyPropertyChanging("SecurityGuid");
					Inner.SecurityGuid = value;
					NotifyPropertyChanged("SecurityGuid");
				}
			}
		}
		#endregion SecurityGuid

		[DataMember]
        #region Permissions
		[XmlIgnore]
        public virtual long Permissions {
			get {
				return Inner.Permissions;
			}
			set {
				// Permissions is stored exactly as given, with no masking or range check at this
				// layer, so any long, negative values included, reaches Inner.
				if(Inner.Permissions != value) {
					NotifyPropertyChanging("Permissions");
					Inner.Permissions = value;
					NotifyPropertyChanged("Permissions");
				}
			}
		}
		#endregion Permissions

		[DataMember]
        #region Granted
		[XmlIgnore]
        public virtual bool Granted {
			get {
				return Inner.Granted;
			}
			set {
				// Notifications fire once per real flip. Setting true twice in a row notifies only
				// the first time.
				if(Inner.Granted != value) {
					NotifyPropertyChanging("Granted");
					Inner.Granted = value;
					NotifyPropertyChanged("Granted");
				}
			}
		}
		#endregion Granted

		[DataMember]
        #region Timestamp
		[XmlIgnore]
        public virtual byte[] Timestamp {
			get {
				return Inner.Timestamp;
			}
			set {
				// A different array with identical bytes still counts as a change, because arrays
				// compare by reference.
				if(Inner.Timestamp != value) {
					NotifyPropertyChanging("Timestamp");
					Inner.Timestamp = value;
					NotifyPropertyChanged("Timestamp");
				}
			}
		}
		#endregion Timestamp

		[DataMember]
        #region CreatedOn
		[XmlIgnore]
        public virtual System.DateTime CreatedOn {
			get {
				return Inner.CreatedOn;
			}
			set {
				if(Inner.CreatedOn != value) {
					NotifyPropertyChanging("CreatedOn");
					Inner.CreatedOn = value;
					NotifyPropertyChanged("CreatedOn");
				}
			}
		}
		#endregion CreatedOn

		[DataMember]
        #region CreatedBy
		[XmlIgnore]
        public virtual string CreatedBy {
			get {
				return Inner.CreatedBy;
			}
			set {
				if(Inner.CreatedBy != value) {
					NotifyPropertyChanging("CreatedBy");
					Inner.CreatedBy = value;
					NotifyPropertyChanged("CreatedBy");
				}
			}
		}
		#endregion CreatedBy

		[DataMember]
        #region LastUpdatedOn
		[XmlIgnore]
        public virtual System.DateTime LastUpdatedOn {
			get {
				return Inner.LastUpdatedOn;
			}
			set {
				if(Inner.LastUpdatedOn != value) {
					NotifyPropertyChanging("LastUpdatedOn");
					Inner.LastUpdatedOn = value;
					NotifyPropertyChanged("LastUpdatedOn");
				}
			}
		}
		#endregion LastUpdatedOn

		[DataMember]
        #region LastUpdatedBy
		[XmlIgnore]
        public virtual string LastUpdatedBy {
			get {
				return Inner.LastUpdatedBy;
			}
			set {
				if(Inner.LastUpdatedBy != value) {
					NotifyPropertyChanging("LastUpdatedBy");
					Inner.LastUpdatedBy = value;
					NotifyPropertyChanged("LastUpdatedBy");
				}
			}
		}
		#endregion LastUpdatedBy

		[DataMember]
        #region UniqueID
		[XmlIgnore]
        public virtual System.Guid UniqueID {
			get {
				return Inner.UniqueID;
			}
			set {
				if(Inner.UniqueID != value) {
					NotifyPropertyChanging("UniqueID");
					Inner.UniqueID = value;
					NotifyPropertyChanged("UniqueID");
				}
			}
		}
		#endregion UniqueID

		[DataMember]
        #region IsInherited
		[XmlIgnore]
        public virtual bool IsInherited {
			get {
				return Inner.IsInherited;
			}
			set {
				if(Inner.IsInherited != value) {
					NotifyPropertyChanging("IsInherited");
					Inner.IsInherited = value;
					NotifyPropertyChanged("IsInherited");
				}
			}
		}
		#endregion IsInherited

		[DataMember]
        #region SecurityTemplateEntryID
		[XmlIgnore]
        public virtual long? SecurityTemplateEntryID {
			get {
				return Inner.SecurityTemplateEntryID;
			}
			set {
				// Nullable comparison treats null and any number as different. Going from 5 to
				// null, or from null to 5, notifies; null to null does not.
				if(Inner.SecurityTemplateEntryID != value) {
					NotifyPropertyChanging("SecurityTemplateEntryID");
					Inner.SecurityTemplateEntryID = value;
					NotifyPropertyChanged("SecurityTemplateEntryID");
				}
			}
		}
		#endregion SecurityTemplateEntryID

		#region ResourceACL
		[XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ResourceACL ResourceACL {
			get {
				return Inner.ResourceACL;
			}
			set {
				// This compares ACL object references. Assigning the same instance skips
				// everything, including the ACLGuid copy below.
				if(Inner.ResourceACL != value) {
					NotifyPropertyChanging("ResourceACL");
					Inner.ResourceACL = value;
					// Keeps the key in step with the reference: null sets ACLGuid to the default
					// Guid, and any other ACL supplies its own ACLGuid. For example, assigning an
					// ACL whose ACLGuid is G makes this entry's ACLGuid G. The write goes straight
					// to Inner, so only the ResourceACL notifications fire and no ACLGuid
					// notification is raised.
					Inner.ACLGuid = (value == null)?  default(System.Guid) : value.ACLGuid;
					NotifyPropertyChanged("ResourceACL");
				}
			}
		}
		#endregion ResourceACL
    }
}
