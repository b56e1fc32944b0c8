using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Configuration;

namespace LANBEREX.BusinessCore.Interface.Configuration
{
	/// <summary>
	/// Configuration class for the BusinessCore component
	/// </summary>
	[DataContract]
	public class BusinessCoreConfig : BaseConfig
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="BusinessCoreConfig"/> class.
		/// </summary>
		public BusinessCoreConfig()
		{
			// Lists and nested settings are created here so that callers never see them as null.
			Initialize();
		}

		/// <summary>
		/// Called when the object is being deserialised, initializes lists and defaults.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext sc)
		{
			// DataContractSerializer does not run constructors, so the defaults are set again
			// here. Members missing from the payload keep these defaults.
			Initialize();
		}

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		private void Initialize()
		{
			// Initialize replaces any existing lists, so it must only run before values are
			// assigned.
			Divisions = new List<BusinessDivisionConfig>();
			FormatStrings = new DisplayFormatStrings();
			VisualSettings = new VisualSettings();
		}
		#endregion

		#region Properties
		/// <summary>
		/// The firm's legal entity.
		/// </summary>
		[DataMember]
		public Entity FirmEntity { get; set; }

		/// <summary>
		/// The name of the sequence from which matter numbers are generated
		/// </summary>
		[DataMember]
		[Obsolete("This is now sequence specific")]
		public string MatterNumberSequenceName { get; set; }
		/// <summary>
		/// The sequence name under which Safe Custody packet numbers are issued
		/// </summary>
		[DataMember]
		[Obsolete("This is now sequence specific")]
		public string SafeCustodyPacketNumberSequenceName { get; set; }

		/// <summary>
		/// List of divisions
		/// </summary>
		[DataMember]
		public IList<BusinessDivisionConfig> Divisions { get; set; }

		/// <summary>
		/// Gets or sets the FormatStrings.
		/// </summary>
		/// <value>
		/// The display format strings associated with this component.
		/// </value>
		[DataMember]
		public DisplayFormatStrings FormatStrings { get; set; }

		/// <summary>
		/// List of the branding settings for this component.
		/// </summary>
		[DataMember]
		public VisualSettings VisualSettings { get; set; }
		#endregion

	}
}
