/*
 * Wraps a Label domain object so that each property reads from and writes to the wrapped Inner
 * instance supplied by the base Decorator. A setter returns without effect when the value is
 * unchanged. Otherwise it raises NotifyPropertyChanging, stores the value in Inner and raises
 * NotifyPropertyChanged, in that order. Every property is a plain value with no related objects,
 * and each one is a data member for data-contract serialization while XmlSerializer skips it.
 */
using System;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using DevExpress.XtraPrinting;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Common.Logging;
using DevExpress.Utils;
using LANBEREX.Infrastructure.Interface;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using System.Runtime.Serialization;

//___________________________________________________________
//
// Template: BusinessEntities.Decorator%20for%20Winform.DesignPattern.cst
//
// Generation Date: 2/27/2021 3:38:04 PM
//___________________________________________________________

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    #region Skeleton

    /// <summary>
    /// Mapping on "Label" entity in the Infrastructure data service. 
    /// </summary>
	[DataContract]
	public class LabelDecorator  : Decorator< LANBEREX.Infrastructure.Domain.Label>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public LabelDecorator( LANBEREX.Infrastructure.Domain.Label inner) : base(inner)
		{ }

		#region Properties 

		// LabelID

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Int64 LabelID
		{
			get
			{
				// There is no cached state; each read goes to Inner, so edits made on the wrapped
				// Label directly are visible but raise no event here.
				return Inner.LabelID;
			}
			set
			{
				// Reassigning the same key is dropped by this check, so no events fire for it.
				if (Inner.LabelID != value)  
				{ 
					NotifyPropertyChanging("LabelID");
					Inner.LabelID = value;
					NotifyPropertyChanged("LabelID");
				}
			}
		}

		// Name

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.String Name
		{
			get
			{
				return Inner.Name;
			}
			set
			{
				// String != compares contents: an equal name raises nothing, but changing between
				// null and an empty string notifies.
				if (Inner.Name != value)  
				{ 
					NotifyPropertyChanging("Name");
					Inner.Name = value;
					NotifyPropertyChanged("Name");
				}
			}
		}

		// Description

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.String Description
		{
			get
			{
				return Inner.Description;
			}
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

		// Type

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Int16 Type
		{
			get
			{
				return Inner.Type;
			}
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

		// IsDeleted

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Boolean IsDeleted
		{
			get
			{
				return Inner.IsDeleted;
			}
			set
			{
				// The flag is only stored on Inner; nothing in this setter removes or hides the
				// label.
				if (Inner.IsDeleted != value)  
				{ 
					NotifyPropertyChanging("IsDeleted");
					Inner.IsDeleted = value;
					NotifyPropertyChanged("IsDeleted");
				}
			}
		}

		// Timestamp

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Byte[] Timestamp
		{
			get
			{
				return Inner.Timestamp;
			}
			set
			{
				// Arrays compare by reference, so an equal-content copy still raises both events,
				// and changing the stored array's bytes in place raises none.
				if (Inner.Timestamp != value)  
				{ 
					NotifyPropertyChanging("Timestamp");
					Inner.Timestamp = value;
					NotifyPropertyChanged("Timestamp");
				}
			}
		}

		// CreatedOn

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.DateTime CreatedOn
		{
			get
			{
				return Inner.CreatedOn;
			}
			set
			{
				// DateTime equality compares ticks only, so a value differing just in Kind is
				// treated as unchanged.
				if (Inner.CreatedOn != value)  
				{ 
					NotifyPropertyChanging("CreatedOn");
					Inner.CreatedOn = value;
					NotifyPropertyChanged("CreatedOn");
				}
			}
		}

		// CreatedBy

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.String CreatedBy
		{
			get
			{
				return Inner.CreatedBy;
			}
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

		// LastUpdatedOn

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.DateTime LastUpdatedOn
		{
			get
			{
				return Inner.LastUpdatedOn;
			}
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

		// LastUpdatedBy

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.String LastUpdatedBy
		{
			get
			{
				return Inner.LastUpdatedBy;
			}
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

		// UniqueID

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Guid UniqueID
		{
			get
			{
				return Inner.UniqueID;
			}
			set
			{
				// Guid compares by value; an equal Guid is ignored.
				if (Inner.UniqueID != value)  
				{ 
					NotifyPropertyChanging("UniqueID");
					Inner.UniqueID = value;
					NotifyPropertyChanged("UniqueID");
				}
			}
		}

		// Enabled

		/// <summary> 
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlIgnore()]
		public virtual System.Boolean Enabled
		{
			get
			{
				return Inner.Enabled;
			}
			set
			{
				// Changing is raised before the write so listeners can still read the old flag,
				// and Changed follows once Inner holds the new one.
				if (Inner.Enabled != value)  
				{ 
					NotifyPropertyChanging("Enabled");
					Inner.Enabled = value;
					NotifyPropertyChanged("Enabled");
				}
			}
		}
	#endregion
		#endregion
	}
}
