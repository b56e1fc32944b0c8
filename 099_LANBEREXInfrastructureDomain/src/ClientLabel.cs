/*
 * A join record that attaches one label to one client by pairing LabelID with ClientID, plus audit
 * fields. The Client and Label navigation properties have no [DataMember], so only the IDs survive
 * data contract serialization.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
	public class ClientLabel : EntityBase{

		public ClientLabel()
        {
            Initialise();
		}

		#region OnDeserializing

		/// <summary>
		/// Does the constructor's work for deserialization, where no constructor runs.
		/// </summary>
		[OnDeserializing]
		private  void OnDeserializing(StreamingContext sc) {
			Initialise();
		}

		#endregion

		private void Initialise()
        {
		}

		#region POCO Support
		#region ClientLabelID

		[DataMember]
		public long ClientLabelID {
			get; set;
		}
		#endregion
		#region LabelID

		/// <summary>
		/// Non-nullable, so every instance names a label; nothing here prevents two instances from
		/// holding the same LabelID and ClientID pair.
		/// </summary>
		[DataMember]
		public long LabelID {
			get; set;
		}
		#endregion
		#region ClientID

		[DataMember]
		public long ClientID {
			get; set;
		}
		#endregion
		#region Timestamp

		[DataMember]
		public byte[] Timestamp {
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
		#region UniqueID

		[DataMember]
		public Guid UniqueID {
			get; set;
		}
		#endregion

		public virtual Client Client {
			get; set;
		}

		public virtual Label Label {
			get; set;
		}

		#endregion

	}

}
