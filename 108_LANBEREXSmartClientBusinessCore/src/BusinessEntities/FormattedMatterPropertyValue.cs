/*
 * Wraps a MatterPropertyValue and exposes its property definition as a UIProperty. The constructor
 * creates that UIProperty only when the inner value has a property, so Property can start out
 * null.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
    /// <summary>
    /// Lets callers read and set a property together with its SqlVariant value through one
    /// contract.
    /// </summary>
    public interface IPropertyValue
    {
        UIProperty Property { get; set; }
        SqlVariant PropertyValue { get; set; }
    }

    public class FormattedMatterPropertyValue : MatterPropertyValueDecorator, IPropertyValue
    {
        #region Object Lifecycle

        public FormattedMatterPropertyValue( MatterPropertyValue inner )
            : base(inner)
        {
            if( inner.Property != null )
            {
                formattedProperty = new UIProperty(inner.Property);
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Writes the inner property to the base before it stores the wrapper. Assigning null
        /// clears both.
        /// </summary>
        public UIProperty Property { get { return formattedProperty; } set { base.Property = value == null ? null : value.Inner; formattedProperty = value; } }

        #endregion
        
        #region Private Members

        private UIProperty formattedProperty;
        #endregion
    }
}
