/*
 * Wraps a WorkflowDefinition domain object so that bound clients get change notifications. Each
 * property reads and writes straight through to Inner. Each setter returns early when the new
 * value equals the current one; otherwise it calls NotifyPropertyChanging, writes Inner, then
 * calls NotifyPropertyChanged. The scalar columns are marked as data members for contract
 * serialization and all members are hidden from XmlSerializer. The Properties collection is
 * exposed as a whole set that can be swapped, and none of its setters update other fields.
 */
using System;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.UIElements;

using System.ComponentModel;
using System.Linq.Expressions;

using System.Xml.Serialization;
using System.Runtime.Serialization;


using LANBEREX.Infrastructure.Library;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	[DataContract]
	public class WorkflowDefinitionDecorator: Decorator<LANBEREX.Infrastructure.Domain.WorkflowDefinition>, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IEditableObject
	{
		/// <summary>
		/// The wrapped WorkflowDefinition is held by the base Decorator as Inner, and every
		/// property here works on that same instance.
		/// </summary>
		public WorkflowDefinitionDecorator(LANBEREX.Infrastructure.Domain.WorkflowDefinition inner) : base(inner) { }

		[DataMember, XmlIgnore]
		public virtual long WorkflowDefinitionID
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

		[DataMember, XmlIgnore]
		public virtual string WorkflowName
		{
			get { return Inner.WorkflowName; }
			set
			{
				// For strings, != compares contents, so assigning an equal string that is a
				// different instance raises no notifications; null to empty string does count as a
				// change.
				if (Inner.WorkflowName != value)
				{
					NotifyPropertyChanging("WorkflowName");
					Inner.WorkflowName = value;
					NotifyPropertyChanged("WorkflowName");
				}
			}
		}

		[DataMember, XmlIgnore]
		public virtual string WorkflowXoml
		{
			get { return Inner.WorkflowXoml; }
			set
			{
				if (Inner.WorkflowXoml != value)
				{
					NotifyPropertyChanging("WorkflowXoml");
					Inner.WorkflowXoml = value;
					NotifyPropertyChanged("WorkflowXoml");
				}
			}
		}

		[DataMember, XmlIgnore]
		public virtual string WorkflowLayout
		{
			get { return Inner.WorkflowLayout; }
			set
			{
				if (Inner.WorkflowLayout != value)
				{
					NotifyPropertyChanging("WorkflowLayout");
					Inner.WorkflowLayout = value;
					NotifyPropertyChanged("WorkflowLayout");
				}
			}
		}

		[DataMember, XmlIgnore]
		public virtual bool IsDeleted
		{
			get { return Inner.IsDeleted; }
			set
			{
				// For a bool, only a real flip between true and false notifies listeners.
				if (Inner.IsDeleted != value)
				{
					NotifyPropertyChanging("IsDeleted");
					Inner.IsDeleted = value;
					NotifyPropertyChanged("IsDeleted");
				}
			}
		}

		[DataMember, XmlIgnore]
		public virtual byte[] Timestamp
		{
			get { return Inner.Timestamp; }
			set
			{
				// A byte array is compared by reference here, not by content, so assigning a
				// freshly built array with the same bytes still raises both notifications.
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

		[DataMember, XmlIgnore]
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

		/// <summary>
		/// Properties has no DataMember attribute, so a data contract serializer leaves the
		/// collection out and only the scalar columns are sent.
		/// </summary>
		[XmlIgnore]
		public virtual ObservableSet<LANBEREX.Infrastructure.Domain.Property> Properties
		{
			get { return Inner.Properties; }
			set
			{
				// Only replacing the whole set with a different instance raises Properties
				// notifications here. Adding to or removing from the current set never passes
				// through this setter, so listeners must watch the set itself for those changes.
				if (!ReferenceEquals(Inner.Properties, value))
				{
					NotifyPropertyChanging("Properties");
					Inner.Properties = value;
					NotifyPropertyChanged("Properties");
				}
			}
		}
	}
}
