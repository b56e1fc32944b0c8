/*
 * Wraps a SecurityTemplateACL domain object and exposes each of its values as a property that
 * reads through Inner. A write that changes a value raises NotifyPropertyChanging, assigns it on
 * Inner, then raises NotifyPropertyChanged, in that order. Assigning a value equal to the current
 * one is dropped without events. The entries collection is handed through by reference, so editing
 * the set's contents does not pass through these setters.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// Scalar values are DataMembers for data-contract serialization, and all are hidden from
	/// XmlSerializer. The entry collection has no DataMember, so it is outside the contract.
	/// </summary>
	[DataContract]
	public class SecurityTemplateACLDecorator : Decorator<LANBEREX.Infrastructure.Domain.SecurityTemplateACL>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{
		public SecurityTemplateACLDecorator( LANBEREX.Infrastructure.Domain.SecurityTemplateACL inner ) : base(inner)
		{
		}

		[XmlIgnore]
		[DataMember]
		virtual public Guid ACLGuid
		{
			get { return Inner.ACLGuid; }
			set
			{
					// ACLGuid is a plain Guid here, so it can never be null and the test is a
					// straight value comparison.
					if (Inner.ACLGuid != value)
				{
					NotifyPropertyChanging("ACLGuid");
					Inner.ACLGuid = value;
					NotifyPropertyChanged("ACLGuid");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public String SecurityTemplateName
		{
			get { return Inner.SecurityTemplateName; }
			set
			{
					// String != compares contents, so an equal string raises nothing, while null
					// versus an empty string counts as a change.
					if (Inner.SecurityTemplateName != value)
				{
					NotifyPropertyChanging("SecurityTemplateName");
					Inner.SecurityTemplateName = value;
					NotifyPropertyChanged("SecurityTemplateName");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public String Description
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
		
		[XmlIgnore]
		[DataMember]
		virtual public String Type
		{
			get { return Inner.Type; }
			set
			{
					if (Inner.Type != value)
				{
					NotifyPropertyChanging("Type");
					Inner.Type = value;
					NotifyPropertyChanged("Type");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public Boolean Removable
		{
			get { return Inner.Removable; }
			set
			{
					if (Inner.Removable != value)
				{
					NotifyPropertyChanging("Removable");
					Inner.Removable = value;
					NotifyPropertyChanged("Removable");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public Boolean IsDeleted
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
		
		[XmlIgnore]
		[DataMember]
		virtual public Byte[] Timestamp
		{
			get { return Inner.Timestamp; }
			set
			{
					// This is a reference comparison, so a new array holding the same bytes still
					// fires both events.
					if (Inner.Timestamp != value)
				{
					NotifyPropertyChanging("Timestamp");
					Inner.Timestamp = value;
					NotifyPropertyChanged("Timestamp");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public DateTime CreatedOn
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
		
		[XmlIgnore]
		[DataMember]
		virtual public String CreatedBy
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
		
		[XmlIgnore]
		[DataMember]
		virtual public DateTime LastUpdatedOn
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
		
		[XmlIgnore]
		[DataMember]
		virtual public String LastUpdatedBy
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
		
		[XmlIgnore]
		[DataMember]
		virtual public Guid UniqueID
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
		virtual public LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.SecurityTemplateACLEntry> SecurityTemplateACLEntries
		{
			get { return Inner.SecurityTemplateACLEntries; }
			set
			{
					// Only assigning a different collection instance counts as a change. Adding or
					// removing entries in the current set never reaches this setter and raises
					// neither event here.
					if (Inner.SecurityTemplateACLEntries != value)
				{
					NotifyPropertyChanging("SecurityTemplateACLEntries");
					Inner.SecurityTemplateACLEntries = value;
					// Replacing the collection does not touch the ACLGuid values held by the
					// entries inside it.
					NotifyPropertyChanged("SecurityTemplateACLEntries");
				}
			}
		}
	}
}
