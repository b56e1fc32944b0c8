/*
 * An Event subtype that adds no members of its own; the constructor and the pre-deserialization
 * hook both call Initialise, which is empty, so instances hold only what Event defines.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
	public class BroadcastEvent : Event{

		public BroadcastEvent()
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
	}

}
