/*
 * Wraps a SafeCustodyHistory domain object, forwarding every property to the wrapped instance held
 * by the Decorator base. Setters act only on a changed value, placing the write to Inner between
 * NotifyPropertyChanging and NotifyPropertyChanged. The Employee reference setter also writes
 * EmployeeID from the assigned employee, so the reference and its key change together. EmployeeID
 * is nullable, which lets a record carry no employee. Scalar properties form the data contract;
 * the Employee reference does not.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{   
    [DataContract]
    public class SafeCustodyHistoryDecorator :Decorator<SafeCustodyHistory>
    {
		/// <summary>
		/// The history record is shared, not copied, so every write below lands on the instance
		/// passed in.
		/// </summary>
		public SafeCustodyHistoryDecorator(SafeCustodyHistory inner) : base(inner) {
		}
		
			
		[DataMember]
        #region SafeCustodyHistoryID
		[XmlIgnore]
        public virtual long SafeCustodyHistoryID {
			get {
				return Inner.SafeCustodyHistoryID;
			}
			set {
				if(Inner.SafeCustodyHistoryID != value) {
					NotifyPropertyChanging("SafeCustodyHistoryID");
					Inner.SafeCustodyHistoryID = value;
					NotifyPropertyChanged("SafeCustodyHistoryID");
				}
			}
		}
		#endregion SafeCustodyHistoryID

		[DataMember]
        #region EventDate
		[XmlIgnore]
        public virtual System.DateTime? EventDate {
			get {
				return Inner.EventDate;
			}
			set {
				// Null and a date count as different, so clearing EventDate or setting it from
				// null notifies. Two equal dates with a different Kind compare equal and are
				// skipped.
				if(Inner.EventDate != value) {
					NotifyPropertyChanging("EventDate");
					Inner.EventDate = value;
					NotifyPropertyChanged("EventDate");
				}
			}
		}
		#endregion EventDate

		[DataMember]
        #region Notes
		[XmlIgnore]
        public virtual string Notes {
			get {
				return Inner.Notes;
			}
			set {
				if(Inner.Notes != value) {
					NotifyPropertyChanging("Notes");
					Inner.Notes = value;
					NotifyPropertyChanged("Notes");
				}
			}
		}
		#endregion Notes

		[DataMember]
        #region ActionType
		[XmlIgnore]
        public virtual string ActionType {
			get {
				return Inner.ActionType;
			}
			set {
				if(Inner.ActionType != value) {
					NotifyPropertyChanging("ActionType");
					Inner.ActionType = value;
					NotifyPropertyChanged("ActionType");
				}
			}
		}
		#endregion ActionType

		[DataMember]
        #region EmployeeID
		[XmlIgnore]
        public virtual long? EmployeeID {
			get {
				return Inner.EmployeeID;
			}
			set {
				// Setting EmployeeID directly leaves Inner.Employee as it was. The key and the
				// reference can differ until Employee is assigned again.
				if(Inner.EmployeeID != value) {
					NotifyPropertyChanging("EmployeeID");
					Inner.EmployeeID = value;
					NotifyPropertyChanged("EmployeeID");
				}
			}
		}
		#endregion EmployeeID

		[DataMember]
        #region DocumentID
		[XmlIgnore]
        public virtual long DocumentID {
			get {
				return Inner.DocumentID;
			}
			set {
				// DocumentID is a non-nullable long, so zero is stored like any other value; no
				// check happens at this layer.
				if(Inner.DocumentID != value) {
					NotifyPropertyChanging("DocumentID");
					Inner.DocumentID = value;
					NotifyPropertyChanged("DocumentID");
				}
			}
		}
		#endregion DocumentID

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
        #region PacketID
		[XmlIgnore]
        public virtual long PacketID {
			get {
				return Inner.PacketID;
			}
			set {
				// PacketID follows the same rule as DocumentID: any long, zero included, is
				// written through when it differs.
				if(Inner.PacketID != value) {
					NotifyPropertyChanging("PacketID");
					Inner.PacketID = value;
					NotifyPropertyChanged("PacketID");
				}
			}
		}
		#endregion PacketID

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
        #region Activity
		[XmlIgnore]
        public virtual string Activity {
			get {
				return Inner.Activity;
			}
			set {
				// Activity is a separate string from ActionType and Notes; each property is
				// compared and notified on its own.
				if(Inner.Activity != value) {
					NotifyPropertyChanging("Activity");
					Inner.Activity = value;
					NotifyPropertyChanged("Activity");
				}
			}
		}
		#endregion Activity

		#region Employee
		/// <summary>
		/// The Employee reference has no DataMember, so it is not serialized with the record; only
		/// EmployeeID is.
		/// </summary>
		[XmlIgnore]
        public virtual LANBEREX.Infrastructure.Domain.Employee Employee {
			get {
				return Inner.Employee;
			}
			set {
				// This is a reference comparison. Assigning the same Employee instance skips the
				// EmployeeID copy below.
				if(Inner.Employee != value) {
					NotifyPropertyChanging("Employee");
					Inner.Employee = value;
					// Null gives a null EmployeeID rather than zero; otherwise the employee's
					// EmployeeID is copied. For example, assigning an Employee with EmployeeID 42
					// makes this record's EmployeeID 42. The key is written on Inner directly, so
					// only the Employee notifications fire, not EmployeeID ones.
					Inner.EmployeeID = (value == null)? default(long?) : value.EmployeeID;
					NotifyPropertyChanged("Employee");
				}
			}
		}
		#endregion Employee
    }
}
