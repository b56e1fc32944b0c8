/*
 * Exposes a SecurityTemplateACLEntry through pass-through properties on Inner. A write that
 * changes a value raises NotifyPropertyChanging, stores the value on Inner and then raises
 * NotifyPropertyChanged; an equal value is ignored. The parent SecurityTemplateACL reference and
 * the ACLGuid key are brought into step only when the parent is set through SecurityTemplateACL.
 * Setting ACLGuid directly leaves the parent reference as it is.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// Scalar values are DataMembers and all are excluded from XmlSerializer. The parent reference
	/// has no DataMember, so only its key is serialized.
	/// </summary>
	[DataContract]
	public class SecurityTemplateACLEntryDecorator : Decorator<LANBEREX.Infrastructure.Domain.SecurityTemplateACLEntry>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
	{
		public SecurityTemplateACLEntryDecorator( LANBEREX.Infrastructure.Domain.SecurityTemplateACLEntry inner ) : base(inner)
		{
		}

		[XmlIgnore]
		[DataMember]
		virtual public Int64 ACLEntryID
		{
			get { return Inner.ACLEntryID; }
			set
			{
					if (Inner.ACLEntryID != value)
				{
					NotifyPropertyChanging("ACLEntryID");
					Inner.ACLEntryID = value;
					NotifyPropertyChanged("ACLEntryID");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public Guid ACLGuid
		{
			get { return Inner.ACLGuid; }
			set
			{
					// Changing ACLGuid here does not reassign or clear the SecurityTemplateACL
					// parent, so the two can disagree until the parent is set again.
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
		virtual public Guid? SecurityGuid
		{
			get { return Inner.SecurityGuid; }
			set
			{
					// SecurityGuid is nullable, so null and any Guid compare unequal, and a change
					// in either direction raises both events.
					if (Inner.SecurityGuid != value)
				{
					NotifyPropertyChanging("SecurityGuid");
					Inner.SecurityGuid = value;
					NotifyPropertyChanged("SecurityGuid");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public String Attribute
		{
			get { return Inner.Attribute; }
			set
			{
					if (Inner.Attribute != value)
				{
					NotifyPropertyChanging("Attribute");
					Inner.Attribute = value;
					NotifyPropertyChanged("Attribute");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public Int64 Permissions
		{
			get { return Inner.Permissions; }
			set
			{
					if (Inner.Permissions != value)
				{
					NotifyPropertyChanging("Permissions");
					Inner.Permissions = value;
					NotifyPropertyChanged("Permissions");
				}
			}
		}
		
		[XmlIgnore]
		[DataMember]
		virtual public Boolean Granted
		{
			get { return Inner.Granted; }
			set
			{
					if (Inner.Granted != value)
				{
					NotifyPropertyChanging("Granted");
					Inner.Granted = value;
					NotifyPropertyChanged("Granted");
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
					// This is a reference comparison, so a new array with identical bytes counts
					// as a change, while editing the current array in place bypasses the setter.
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
					// DateTime equality ignores Kind, so a value with the same ticks and a
					// different Kind is treated as unchanged and is not stored.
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
		
		/// <summary>
		/// The parent template is not serialized with the entry; the link survives only through
		/// ACLGuid.
		/// </summary>
		[XmlIgnore]
		virtual public LANBEREX.Infrastructure.Domain.SecurityTemplateACL SecurityTemplateACL
		{
			get { return Inner.SecurityTemplateACL; }
			set
			{
					if (Inner.SecurityTemplateACL != value)
				{
					NotifyPropertyChanging("SecurityTemplateACL");
					Inner.SecurityTemplateACL = value;
					// This copies the parent's ACLGuid into the entry. Because ACLGuid is not
					// nullable, a null parent sets it to default(Guid) rather than null. The write
					// bypasses the ACLGuid setter, so only the SecurityTemplateACL events fire.
					Inner.ACLGuid = value != null ? value.ACLGuid : default(Guid);
					NotifyPropertyChanged("SecurityTemplateACL");
				}
			}
		}
	}
}
