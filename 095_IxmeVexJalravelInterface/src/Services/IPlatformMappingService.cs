using System.Collections.Generic;
using IxmeVex.Jalravel.Interface.Constants;

namespace IxmeVex.Jalravel.Interface.Services
{
	public interface IPlatformMappingService
	{
		/// <summary>
		/// Stores both keys along with their timestamps, letting later calls read the timestamp of
		/// either side.
		/// </summary>
		void Set(string entityType, 
				 PlatformCode fromPlatform, object fromKey, object fromTimestamp,
				 PlatformCode toPlatform, object toKey, object toTimestamp);
		object Get(string entityType,
				   PlatformCode fromPlatform, object fromKey, 
				   PlatformCode toPlatform);
		/// <summary>
		/// Typed as int to long, so it fits only the Jalravel-to-EvlaLin direction of the key
		/// types.
		/// </summary>
		Dictionary<int, long> GetAll(string entityType,
                   PlatformCode fromPlatform, List<int> fromKeys,
                   PlatformCode toPlatform);
		/// <summary>
		/// timestampOf says which side's timestamp to return for the given key.
		/// </summary>
		object GetTimestamp(string entityType,
						PlatformCode platform, object key,
						PlatformCode timestampOf);
	}
}
