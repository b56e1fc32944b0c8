/*
 * Holds one configuration entry: a named setting with a Context string, a Scope code, a schema
 * string and the setting data as a string, optionally tied to a user. Nothing here parses
 * ConfigData or checks it against ConfigSchema; both are stored as plain text. The User navigation
 * property is not a [DataMember], so data contract serialization drops it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
	public class ConfigurationSetting : EntityBase{

		public ConfigurationSetting()
        {
            Initialise();
		}

		#region OnDeserializing

		[OnDeserializing]
		private  void OnDeserializing(StreamingContext sc) {
			Initialise();
		}

		#endregion

		private void Initialise()
        {
		}

		#region POCO Support
		#region ConfigSettingID

		[DataMember]
		public long ConfigSettingID {
			get; set;
		}
		#endregion
		#region UserID

		/// <summary>
		/// Null leaves the setting tied to no user; User is the matching navigation property and is
		/// set separately.
		/// </summary>
		[DataMember]
		public long? UserID {
			get; set;
		}
		#endregion
		#region ConfigName

		[DataMember]
		public string ConfigName {
			get; set;
		}
		#endregion
		#region Context

		[DataMember]
		public string Context {
			get; set;
		}
		#endregion
		#region Scope

		/// <summary>
		/// Scope is a raw short code with no enum or validation in this class.
		/// </summary>
		[DataMember]
		public short Scope {
			get; set;
		}
		#endregion
		#region ConfigSchema

		[DataMember]
		public string ConfigSchema {
			get; set;
		}
		#endregion
		#region ConfigData

		[DataMember]
		public string ConfigData {
			get; set;
		}
		#endregion
		#region CreatedOn

		[DataMember]
		public DateTime CreatedOn {
			get; set;
		}
		#endregion
		#region CreatedBy

		[DataMember]
		public string CreatedBy {
			get; set;
		}
		#endregion
		#region LastUpdatedOn

		[DataMember]
		public DateTime LastUpdatedOn {
			get; set;
		}
		#endregion
		#region LastUpdatedBy

		[DataMember]
		public string LastUpdatedBy {
			get; set;
		}
		#endregion
		#region Timestamp

		[DataMember]
		public byte[] Timestamp {
			get; set;
		}
		#endregion
		#region UniqueID

		[DataMember]
		public Guid UniqueID {
			get; set;
		}
		#endregion

		public virtual User User {
			get; set;
		}

		#endregion

	}

}
