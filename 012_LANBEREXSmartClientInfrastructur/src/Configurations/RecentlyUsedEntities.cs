/*
 * Serializable list wrapper. The data contract serializes the private field, and callers read and
 * change the list through Entities.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Configurations
{
	[DataContract]
	public class RecentlyUsedEntities<TEntity>
	{
		[DataMember]
		private List<TEntity> entities;

		public RecentlyUsedEntities()
		{
			entities = new List<TEntity>();
		}

		public IList<TEntity> Entities => entities;
	}
}
