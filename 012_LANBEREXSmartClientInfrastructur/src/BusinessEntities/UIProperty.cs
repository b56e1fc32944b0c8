using System.ComponentModel;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// A property as the screens show it: the decorated property with its values, each one a
    /// UIPropertyValue, in the order of the inner set (the look-up lists of the edit screens and
    /// report parameters).
    /// </summary>
    public class UIProperty : PropertyDecorator
    {
        private BindingList<UIPropertyValue> propertyValues;

        public UIProperty(Property inner)
            : base(inner)
        {
        }

        public BindingList<UIPropertyValue> PropertyValues
        {
            get
            {
                if (propertyValues == null)
                    propertyValues = new DecoratedItemTrackingList<PropertyValue, UIPropertyValue>(Inner.PropertyValues, pv => new UIPropertyValue(this, pv));
                return propertyValues;
            }
        }
    }

    /// <summary>
    /// A value of a UIProperty: its name and its unwrapped value.
    /// </summary>
    public class UIPropertyValue : PropertyValueDecorator
    {
        public UIPropertyValue(UIProperty property, PropertyValue inner)
            : base(inner)
        {
        }

        public new virtual object Value
        {
            get { return Inner.Value == null ? null : Inner.Value.Value; }
        }
    }
}

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    using LANBEREX.Infrastructure.Domain;

    /// <summary>
    /// A property value whose value is of a known type (the address and contact types the entity
    /// editor offers as text).
    /// </summary>
    public class TypedPropertyValue<T> : PropertyValueDecorator
    {
        public TypedPropertyValue(PropertyValue inner)
            : base(inner)
        {
        }

        public new T Value
        {
            get { return Inner.Value == null || Inner.Value.Value == null ? default(T) : (T)Inner.Value.Value; }
        }
    }
}
