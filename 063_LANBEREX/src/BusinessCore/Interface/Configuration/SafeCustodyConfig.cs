using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Configuration;

namespace LANBEREX.BusinessCore.Interface.Configuration
{
	/// <summary>
	/// Configuration class for the SafeCustodyCore
	/// </summary>
	[DataContract]
	public class SafeCustodyConfig : BaseConfig
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SafeCustodyConfig()
		{
			Initialize();
		}

		/// <summary>
		/// Called when the object is being deserialised, initializes lists and defaults.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext sc)
		{
			// Deserialization bypasses the constructor, so the list is created here. This keeps an
			// empty list when the payload has none.
			Initialize();
		}

		private  void Initialize()
		{
			NumberSequences = new List<SafeCustodySequence>();
		}

		/// <summary>
		/// SafeCustody Number Sequence list
		/// </summary>
		[DataMember]
		public IList<SafeCustodySequence> NumberSequences { get; set; }
	}
}
