/*
 * Wraps a supplier property value with a formatted UIProperty and exposes it as an IPropertyValue.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
	[DataContract]
	public class UISupplierPropertyValue : SupplierPropertyValueDecorator, IPropertyValue
	{
		private UIProperty formattedProperty;
		public UISupplierPropertyValue(SupplierPropertyValue inner) : base(inner)
		{
			// The wrapper exists only when the inner value has a property.
			if (inner.Property != null)
				formattedProperty = new UIProperty(inner.Property);
		}

		public UIProperty Property
		{
			get { return formattedProperty; }
			set
			{
				// Writes the inner property first, then the wrapper. Nothing is compared or
				// notified.
				base.Property = value == null ? null : value.Inner;
				formattedProperty = value;
			}
		}
	}
}
