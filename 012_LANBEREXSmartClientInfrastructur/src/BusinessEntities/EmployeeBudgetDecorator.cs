/*
 * Wraps an EmployeeBudget and forwards each property to the wrapped Inner object, which holds the
 * only copy of the data. Setters skip unchanged values and bracket the write with
 * NotifyPropertyChanging and NotifyPropertyChanged, named by string. The AccountBudget and
 * Employee setters also refresh the matching foreign key on Inner when the related object is
 * replaced.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// Only DataMember properties take part in data-contract serialization, so AccountBudget and
	/// Employee are left out and only their IDs are sent. XmlIgnore excludes every property from
	/// XmlSerializer.
	/// </summary>
	[DataContract]
	public class EmployeeBudgetDecorator : Decorator<EmployeeBudget>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{

		/// <summary>
		/// The properties below read and write through the base class's Inner; nothing is copied
		/// here.
		/// </summary>
		public EmployeeBudgetDecorator(EmployeeBudget inner) : base (inner){}
		
		[DataMember, XmlIgnore]
		public virtual Int64 EmployeeBudgetID
		{
			get { return Inner.EmployeeBudgetID; }
			set
			{
				if (Inner.EmployeeBudgetID != value)
				{
					NotifyPropertyChanging("EmployeeBudgetID");
					Inner.EmployeeBudgetID = value;
					NotifyPropertyChanged("EmployeeBudgetID");
				}
			}
		}
		
		[DataMember, XmlIgnore]
		public virtual Int64 BudgetID
		{
			get { return Inner.BudgetID; }
			set
			{
				if (Inner.BudgetID != value)
				{
					NotifyPropertyChanging("BudgetID");
					Inner.BudgetID = value;
					NotifyPropertyChanged("BudgetID");
				}
			}
		}
		
		[DataMember, XmlIgnore]
		public virtual Int16 BudgetType
		{
			get { return Inner.BudgetType; }
			set
			{
				// BudgetType is a 16-bit value compared numerically, so re-assigning the same
				// number raises no events.
				if (Inner.BudgetType != value)
				{
					NotifyPropertyChanging("BudgetType");
					Inner.BudgetType = value;
					NotifyPropertyChanged("BudgetType");
				}
			}
		}
		
		[DataMember, XmlIgnore]
		public virtual Byte[] Timestamp
		{
			get { return Inner.Timestamp; }
			set
			{
				// Arrays are compared by reference here, so any new array instance, even with
				// equal bytes, triggers both notifications.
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
		public virtual AccountBudget AccountBudget
		{
			get { return Inner.AccountBudget; }
			set
			{
				if (Inner.AccountBudget != value)
				{
					// The notification name is the object property only; the key written just
					// after gets no notification of its own.
					NotifyPropertyChanging("AccountBudget");
					Inner.AccountBudget = value;
					// The key comes from the AccountBudgetID of the assigned object but is stored
					// in BudgetID. Null stores 0, and an AccountBudget with ID 12 stores 12.
					Inner.BudgetID = value == null ? 0 : value.AccountBudgetID;
					NotifyPropertyChanged("AccountBudget");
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
					// This works the same way for Employee: null gives 0, and otherwise the
					// employee's EmployeeID is written straight to Inner.
					Inner.EmployeeID = value == null ? 0 : value.EmployeeID;
					NotifyPropertyChanged("Employee");
				}
			}
		}
	}
}
