/*
 * Defines a list of PropertyDecorator items that takes all of its item tracking from
 * ItemTrackingList.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Infrastructure.Module.BusinessEntities
{
	public class PropertyList : ItemTrackingList<PropertyDecorator>
	{
		public PropertyList() : base()
		{
		}
	}

}
