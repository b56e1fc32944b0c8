/*
 * Wraps an EmployeeBillingGrade held by the Decorator base as Inner and exposes each of its fields
 * as a property. Each property reads and writes straight through to that object, so the wrapper
 * keeps no field values of its own. Every setter first checks that the value really differs. It
 * then calls NotifyPropertyChanging, writes Inner and calls NotifyPropertyChanged, passing the
 * property name as a string. The BillingGrade and Employee setters also copy the referenced
 * object's key into the matching ID on Inner, so the object and its ID stay aligned.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// Under DataContract only members marked DataMember are serialized, so the ID, audit and
	/// timestamp fields are sent but the BillingGrade and Employee objects are not. XmlIgnore on
	/// every property keeps all of them out of XmlSerializer output.
	/// </summary>
	[DataContract]
	public class EmployeeBillingGradeDecorator : Decorator<EmployeeBillingGrade>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{

		/// <summary>
		/// Nothing is copied here; the properties below read and write through the base class's
		/// Inner.
		/// </summary>
		public EmployeeBillingGradeDecorator(EmployeeBillingGrade inner) : base (inner){}
		
		[DataMember, XmlIgnore]
		public virtual Int64 EmployeeBillingGradeID
		{
			get { return Inner.EmployeeBillingGradeID; }
			set
			{
				// This guard makes an assignment of the current value a no-op: setting 5 when the
				// ID is already 5 raises neither notification.
				if (Inner.EmployeeBillingGradeID != value)
				{
					// Changing is raised while Inner still holds the old value and Changed after
					// the write, so a handler reading the property sees the old value in the first
					// case and the new value in the second.
					NotifyPropertyChanging("EmployeeBillingGradeID");
					Inner.EmployeeBillingGradeID = value;
					NotifyPropertyChanged("EmployeeBillingGradeID");
				}
			}
		}
		
		[DataMember, XmlIgnore]
		public virtual Int64 BillingGradeID
		{
			get { return Inner.BillingGradeID; }
			set
			{
				if (Inner.BillingGradeID != value)
				{
					NotifyPropertyChanging("BillingGradeID");
					Inner.BillingGradeID = value;
					NotifyPropertyChanged("BillingGradeID");
				}
			}
		}
		
		[DataMember, XmlIgnore]
		public virtual Int64 EmployeeID
		{
			get { return Inner.EmployeeID; }
			set
			{
				if (Inner.EmployeeID != value)
				{
					NotifyPropertyChanging("EmployeeID");
					Inner.EmployeeID = value;
					NotifyPropertyChanged("EmployeeID");
				}
			}
		}
		
		[DataMember, XmlIgnore]
		public virtual DateTime EffectiveFrom
		{
			get { return Inner.EffectiveFrom; }
			set
			{
				if (Inner.EffectiveFrom != value)
				{
					NotifyPropertyChanging("EffectiveFrom");
					Inner.EffectiveFrom = value;
					NotifyPropertyChanged("EffectiveFrom");
				}
			}
		}
		
		[DataMember, XmlIgnore]
		public virtual Boolean IsDeleted
		{
			get { return Inner.IsDeleted; }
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
		
		[DataMember, XmlIgnore]
		public virtual Byte[] Timestamp
		{
			get { return Inner.Timestamp; }
			set
			{
				// For a Byte[] the != operator compares references, so a new array with identical
				// bytes still counts as a change and raises both notifications.
				if (Inner.Timestamp != value)
				{
					NotifyPropertyChanging("Timestamp");
					Inner.Timestamp = value;
					NotifyPropertyChanged("Timestamp");
				}
			}
		}
		
		[DataMember, XmlIgnore]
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
		
		[DataMember, XmlIgnore]
		public virtual String CreatedBy
		{
			get { return Inner.CreatedBy; }
			set
			{
				// String != compares contents, so assigning an equal string with a different
				// reference raises nothing.
				if (Inner.CreatedBy != value)
				{
					NotifyPropertyChanging("CreatedBy");
					Inner.CreatedBy = value;
					NotifyPropertyChanged("CreatedBy");
				}
			}
		}
		
		[DataMember, XmlIgnore]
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
		
		[DataMember, XmlIgnore]
		public virtual String LastUpdatedBy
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
		
		[DataMember, XmlIgnore]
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
		
		[XmlIgnore]
		public virtual BillingGrade BillingGrade
		{
			get { return Inner.BillingGrade; }
			set
			{
				// Replacing the related object also rewrites the foreign key on Inner, but only
				// BillingGrade notifications are raised; no BillingGradeID notification fires even
				// though that value may change.
				if (Inner.BillingGrade != value)
				{
					NotifyPropertyChanging("BillingGrade");
					Inner.BillingGrade = value;
					// Passing null stores 0 as the ID. A grade whose BillingGradeID is 7 stores 7.
					Inner.BillingGradeID = value == null ? 0 : value.BillingGradeID;
					NotifyPropertyChanged("BillingGrade");
				}
			}
		}
		
		[XmlIgnore]
		public virtual Employee Employee
		{
			get { return Inner.Employee; }
			set
			{
				if (Inner.Employee != value)
				{
					NotifyPropertyChanging("Employee");
					Inner.Employee = value;
					// This mirrors BillingGrade: null gives an EmployeeID of 0, and otherwise the
					// ID is taken from the employee. The write goes straight to Inner, so no
					// EmployeeID notification is raised.
					Inner.EmployeeID = value == null ? 0 : value.EmployeeID;
					NotifyPropertyChanged("Employee");
				}
			}
		}
	}
}
