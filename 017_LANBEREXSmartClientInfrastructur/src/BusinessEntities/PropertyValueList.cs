/*
 * Defines a list of PropertyValueDecorator items whose whole behaviour comes from the generic
 * ItemTrackingList base.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Infrastructure.Module.BusinessEntities
{
    public class PropertyValueList : ItemTrackingList<PropertyValueDecorator>
	{

		public PropertyValueList()  : base()
		{
		}

	}

}
