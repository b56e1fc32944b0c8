/*
 * Concrete tracking lists with parameterless constructors for property decorators and for property
 * value decorators; they add nothing beyond fixing the generic type.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System.Xml.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.BusinessEntities {
    public class PropertyList : ItemTrackingList<PropertyDecorator> {

        public PropertyList() {
        }
    }

    public class PropertyValueList : ItemTrackingList<PropertyValueDecorator> {

        public PropertyValueList() {
        }
    }
}
