/*
 * Wraps a ClientPropertyValue so its property definition is exposed as a UIProperty, kept in step
 * with the inner value.
 */
namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
	using LANBEREX.Infrastructure.Domain;
	using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
	using LANBEREX.SmartClient.Infrastructure.Interface;
	using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

	public class FormattedClientPropertyValue : ClientPropertyValueDecorator, IPropertyValue
	{
		private UIProperty formattedProperty;

		public FormattedClientPropertyValue(ClientPropertyValue inner) : base(inner) 
		{
			// Without an inner property, Property stays null.
			if (inner.Property != null)
			{
				Property = new UIProperty(inner.Property);
			}
		}

		public UIProperty Property
		{
			get { return formattedProperty; }
			set
			{
				// The inner value is written first; null clears both the inner property and the
				// wrapper.
				Inner.Property = value == null ? null : value.Inner;
				formattedProperty = value;
			}
		}
	}
}
