/*
 * Wraps a UserRole domain object so that bound clients get change notifications. Every property
 * reads and writes straight through to Inner. Each setter first compares the old and new value and
 * returns quietly when they match; otherwise it calls NotifyPropertyChanging, writes Inner, then
 * calls NotifyPropertyChanged, in that order. The scalar columns are marked as data members for
 * contract serialization, while all members are skipped by XmlSerializer. The Role and User
 * setters also keep the matching ID on Inner in step with the assigned object.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

using System.Xml.Serialization;
using System.Runtime.Serialization;

using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	[DataContract]
	public class UserRoleDecorator: Decorator<LANBEREX.Infrastructure.Domain.UserRole>, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IEditableObject
	{
		/// <summary>
		/// The wrapped UserRole is handed to the base Decorator and reached afterwards as Inner, so
		/// this object holds no copy of its own.
		/// </summary>
		public UserRoleDecorator(LANBEREX.Infrastructure.Domain.UserRole inner) : base(inner) { }

		[DataMember, XmlIgnore]
		public virtual long UserRoleID
		{
			get { return Inner.UserRoleID; }
			set
			{
				// Writing the current value again raises no notifications, so repeated assignments
				// from bound controls do not mark the object as changed.
				if (Inner.UserRoleID != value)
				{
					NotifyPropertyChanging("UserRoleID");
					Inner.UserRoleID = value;
					NotifyPropertyChanged("UserRoleID");
				}
			}
		}

		[DataMember, XmlIgnore]
		public virtual long UserID
		{
			get { return Inner.UserID; }
			set
			{
				if (Inner.UserID != value)
				{
					NotifyPropertyChanging("UserID");
					Inner.UserID = value;
					NotifyPropertyChanged("UserID");
				}
			}
		}

		[DataMember, XmlIgnore]
		public virtual long RoleID
		{
			get { return Inner.RoleID; }
			set
			{
				if (Inner.RoleID != value)
				{
					NotifyPropertyChanging("RoleID");
					Inner.RoleID = value;
					NotifyPropertyChanged("RoleID");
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
		/// Role and User carry no DataMember attribute, so a data contract serializer only sends
		/// the plain ID columns and not the related objects.
		/// </summary>
		[XmlIgnore]
		public virtual LANBEREX.Infrastructure.Domain.Role Role
		{
			get { return Inner.Role; }
			set
			{
				// Role is compared by reference, so assigning a different Role instance with the
				// same RoleID still counts as a change.
				if (!ReferenceEquals(Inner.Role, value))
				{
					NotifyPropertyChanging("Role");
					Inner.Role = value;
					// RoleID is derived from the assigned object: a Role whose RoleID is 5 sets
					// Inner.RoleID to 5, and null resets it to 0. Because this writes Inner
					// directly, only the Role notifications fire and not the RoleID ones.
					Inner.RoleID = ReferenceEquals(value, null) ? 0 : value.RoleID;
					NotifyPropertyChanged("Role");
				}
			}
		}

		[XmlIgnore]
		public virtual LANBEREX.Infrastructure.Domain.User User
		{
			get { return Inner.User; }
			set
			{
				if (!ReferenceEquals(Inner.User, value))
				{
					NotifyPropertyChanging("User");
					Inner.User = value;
					// This mirrors the Role setter: a User with UserID 12 stores 12, null stores
					// 0, and only the User notifications fire.
					Inner.UserID = ReferenceEquals(value, null) ? 0 : value.UserID;
					NotifyPropertyChanged("User");
				}
			}
		}
	}
}
