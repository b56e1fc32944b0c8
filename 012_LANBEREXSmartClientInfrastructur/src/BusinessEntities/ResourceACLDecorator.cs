/*
 * Wraps a ResourceACL domain object so client code can bind to it and serialize it. Each property
 * reads from and writes to the wrapped instance held by the Decorator base, and the decorator
 * keeps no storage of its own. A setter acts only when the incoming value differs from the wrapped
 * one: it calls NotifyPropertyChanging, writes the value into Inner, then calls
 * NotifyPropertyChanged, so the two notifications always bracket the write. The scalar columns
 * carry DataMember and belong to the data contract. Every property carries XmlIgnore, and the
 * ObservableSet collections have no DataMember, so they stay out of the contract.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{   
    /// <summary>
    /// Under DataContract only members marked DataMember are serialized, so the ObservableSet
    /// properties further down are left out of the contract.
    /// </summary>
    [DataContract]
    public class ResourceACLDecorator :Decorator<ResourceACL>
    {
		/// <summary>
		/// The ResourceACL passed in is handed to the base and becomes Inner, with no copy made.
		/// Changes through this decorator therefore land on that shared instance. Changes made
		/// directly on the instance raise none of this decorator's notifications.
		/// </summary>
		public ResourceACLDecorator(ResourceACL inner) : base(inner) {
		}
		
			
		/// <summary>
		/// This DataMember attribute sits above the region marker but still applies to ACLGuid,
		/// because the compiler ignores region directives. The same layout repeats for every scalar
		/// property below.
		/// </summary>
		[DataMember]
        #region ACLGuid
		[XmlIgnore]
        public virtual System.Guid ACLGuid {
			get {
				return Inner.ACLGuid;
			}
			set {
				// Guid compares by value, so assigning the same Guid again raises no notifications
				// and leaves Inner untouched.
				if(Inner.ACLGuid != value) {
					// This is raised before the write, so a handler that reads ACLGuid still sees
					// the old value. NotifyPropertyChanged comes after the write, so its handlers
					// see the new one.
					NotifyPropertyChanging("ACLGuid");
					Inner.ACLGuid = value;
					NotifyPropertyChanged("ACLGuid");
				}
			}
		}
		#endregion ACLGuid

		[DataMember]
        #region ResourceName
		[XmlIgnore]
        public virtual string ResourceName {
			get {
				return Inner.ResourceName;
			}
			set {
				// String inequality compares contents, so assigning an equal string from another
				// source does nothing. Null and the empty string count as different values and
				// trigger a write.
				if(Inner.ResourceName != value) {
					NotifyPropertyChanging("ResourceName");
					Inner.ResourceName = value;
					NotifyPropertyChanged("ResourceName");
				}
			}
		}
		#endregion ResourceName

		[DataMember]
        #region Timestamp
		[XmlIgnore]
        public virtual byte[] Timestamp {
			get {
				return Inner.Timestamp;
			}
			set {
				// Arrays compare by reference here. A fresh array holding the same bytes counts as
				// a change and raises both notifications. Altering bytes inside the current array
				// goes through no setter at all.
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
				// DateTime equality looks only at ticks. The same instant with a different Kind is
				// treated as unchanged and is not written.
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

		#region ApprovalTasks
		/// <summary>
		/// This collection has XmlIgnore but no DataMember, so neither serializer includes it.
		/// </summary>
		[XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.ApprovalTask> ApprovalTasks {
			get {
				return Inner.ApprovalTasks;
			}
			set {
				// The check compares set instances, not contents. Replacing the set with another
				// instance notifies even when both hold the same items. Adding or removing items
				// in the existing set never reaches this setter.
				if(Inner.ApprovalTasks != value) {
					NotifyPropertyChanging("ApprovalTasks");
					Inner.ApprovalTasks = value;
					NotifyPropertyChanged("ApprovalTasks");
				}
			}
		}
		#endregion ApprovalTasks

		#region Clients
		[XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Client> Clients {
			get {
				return Inner.Clients;
			}
			set {
				if(Inner.Clients != value) {
					NotifyPropertyChanging("Clients");
					Inner.Clients = value;
					NotifyPropertyChanged("Clients");
				}
			}
		}
		#endregion Clients

		#region CubeLayouts
		[XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.CubeLayout> CubeLayouts {
			get {
				return Inner.CubeLayouts;
			}
			set {
				// The same reference rule applies: assigning null while a set is present counts as
				// a change and is written through.
				if(Inner.CubeLayouts != value) {
					NotifyPropertyChanging("CubeLayouts");
					Inner.CubeLayouts = value;
					NotifyPropertyChanged("CubeLayouts");
				}
			}
		}
		#endregion CubeLayouts

		#region DashboardLayouts
		[XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.DashboardLayout> DashboardLayouts {
			get {
				return Inner.DashboardLayouts;
			}
			set {
				if(Inner.DashboardLayouts != value) {
					NotifyPropertyChanging("DashboardLayouts");
					Inner.DashboardLayouts = value;
					NotifyPropertyChanged("DashboardLayouts");
				}
			}
		}
		#endregion DashboardLayouts

		#region Divisions
		[XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Division> Divisions {
			get {
				return Inner.Divisions;
			}
			set {
				if(Inner.Divisions != value) {
					NotifyPropertyChanging("Divisions");
					Inner.Divisions = value;
					NotifyPropertyChanged("Divisions");
				}
			}
		}
		#endregion Divisions

		#region Entities
		[XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Entity> Entities {
			get {
				return Inner.Entities;
			}
			set {
				if(Inner.Entities != value) {
					NotifyPropertyChanging("Entities");
					Inner.Entities = value;
					NotifyPropertyChanged("Entities");
				}
			}
		}
		#endregion Entities

		#region Matters
		[XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Matter> Matters {
			get {
				return Inner.Matters;
			}
			set {
				if(Inner.Matters != value) {
					NotifyPropertyChanging("Matters");
					Inner.Matters = value;
					NotifyPropertyChanged("Matters");
				}
			}
		}
		#endregion Matters

		#region ResourceACLEntries
		/// <summary>
		/// ResourceACLEntries exposes the entry objects that point back at this ACL. This setter
		/// only swaps the set reference; it does not touch each entry's own ResourceACL or ACLGuid.
		/// </summary>
		[XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.ResourceACLEntry> ResourceACLEntries {
			get {
				return Inner.ResourceACLEntries;
			}
			set {
				if(Inner.ResourceACLEntries != value) {
					NotifyPropertyChanging("ResourceACLEntries");
					Inner.ResourceACLEntries = value;
					NotifyPropertyChanged("ResourceACLEntries");
				}
			}
		}
		#endregion ResourceACLEntries

		#region ScheduledJobs
		[XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.ScheduledJob> ScheduledJobs {
			get {
				return Inner.ScheduledJobs;
			}
			set {
				// This setter follows the same reference rule as the other sets, so replacing
				// ScheduledJobs notifies even if the new set holds the same jobs.
				if(Inner.ScheduledJobs != value) {
					NotifyPropertyChanging("ScheduledJobs");
					Inner.ScheduledJobs = value;
					NotifyPropertyChanged("ScheduledJobs");
				}
			}
		}
		#endregion ScheduledJobs
    }
}
