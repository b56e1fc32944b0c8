/*
 * Wraps a Role domain object so client code can bind to it. Each property forwards to the wrapped
 * Role held by the Decorator base. A setter that receives a different value calls
 * NotifyPropertyChanging, writes to Inner, then calls NotifyPropertyChanged. Scalar fields such as
 * RoleName, Entitlements and the audit columns are in the data contract, the UserRoles set is not,
 * and every property is hidden from XmlSerializer.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{   
    [DataContract]
    public class RoleDecorator :Decorator<Role>
    {
		/// <summary>
		/// No copy is made. A second decorator over the same Role sees the same values but raises
		/// its own notifications, and those do not reach listeners on the first decorator.
		/// </summary>
		public RoleDecorator(Role inner) : base(inner) {
		}
		
			
		[DataMember]
        #region RoleID
		[XmlIgnore]
        public virtual long RoleID {
			get {
				return Inner.RoleID;
			}
			set {
				// Assigning the current RoleID again does nothing; only a different number writes
				// and notifies.
				if(Inner.RoleID != value) {
					NotifyPropertyChanging("RoleID");
					Inner.RoleID = value;
					NotifyPropertyChanged("RoleID");
				}
			}
		}
		#endregion RoleID

		[DataMember]
        #region RoleName
		[XmlIgnore]
        public virtual string RoleName {
			get {
				return Inner.RoleName;
			}
			set {
				// RoleName is compared by content, so retyping the same name raises no change,
				// while changing case alone does.
				if(Inner.RoleName != value) {
					NotifyPropertyChanging("RoleName");
					Inner.RoleName = value;
					NotifyPropertyChanged("RoleName");
				}
			}
		}
		#endregion RoleName

		[DataMember]
        #region Description
		[XmlIgnore]
        public virtual string Description {
			get {
				return Inner.Description;
			}
			set {
				if(Inner.Description != value) {
					NotifyPropertyChanging("Description");
					Inner.Description = value;
					NotifyPropertyChanged("Description");
				}
			}
		}
		#endregion Description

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
        #region Entitlements
		[XmlIgnore]
        public virtual string Entitlements {
			get {
				return Inner.Entitlements;
			}
			set {
				// Entitlements is held as a single string and compared as a whole. This decorator
				// does not parse it, so any edit shows up only as a replacement of the full
				// string.
				if(Inner.Entitlements != value) {
					NotifyPropertyChanging("Entitlements");
					Inner.Entitlements = value;
					NotifyPropertyChanged("Entitlements");
				}
			}
		}
		#endregion Entitlements

		[DataMember]
        #region Timestamp
		[XmlIgnore]
        public virtual byte[] Timestamp {
			get {
				return Inner.Timestamp;
			}
			set {
				// A new array with the same bytes still counts as a change, because arrays compare
				// by reference.
				if(Inner.Timestamp != value) {
					NotifyPropertyChanging("Timestamp");
					Inner.Timestamp = value;
					NotifyPropertyChanged("Timestamp");
				}
			}
		}
		#endregion Timestamp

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

		#region UserRoles
		[XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.UserRole> UserRoles {
			get {
				return Inner.UserRoles;
			}
			set {
				// This compares set references. Replacing the set notifies, but adding or removing
				// a UserRole inside the current set bypasses this setter and its notifications.
				if(Inner.UserRoles != value) {
					NotifyPropertyChanging("UserRoles");
					Inner.UserRoles = value;
					NotifyPropertyChanged("UserRoles");
				}
			}
		}
		#endregion UserRoles
    }
}
