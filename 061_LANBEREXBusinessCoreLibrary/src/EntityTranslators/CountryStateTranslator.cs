#region Using Namespaces.
using System;
using System.Linq;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using LANBEREX.BusinessCore.Interface.BusinessEntities;

#endregion

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
    /// <summary>
    /// Builds country and state records from property values: a top-level value becomes a country,
    /// and its child values become its states.
    /// </summary>
    public class CountryStateTranslator : IEntityTranslator
    {
        #region IEntityTranslator Implementation.
        /// <summary>
        /// Determines if the given type is supported by this translator
        /// </summary>
        /// <param name="targetType">The output type that the translator will translate to</param>
        /// <param name="sourceType">The input type to be translated by the translator</param>
        /// <returns>Returns True if the specified translation is supported, False if otherwise</returns>
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            // Only the property-value-to-location direction is supported; no reverse translation
            // exists.
            return (typeof(PropertyValueAggregate).IsAssignableFrom(sourceType)
                     && typeof(LocationCountry).IsAssignableFrom(targetType)
                    )
                || (typeof(PropertyValueAggregate).IsAssignableFrom(sourceType)
                     && typeof(LocationState).IsAssignableFrom(targetType)
                    );
        }

        /// <summary>
        /// Determines if the given type is supported by this translator
        /// </summary>
        /// <typeparam name="TTarget">The output type that the translator will translate to.</typeparam>
        /// <typeparam name="TSource">The input type to be translated by the translator.</typeparam>
        /// <returns>Returns True if the specified translation is supported, False if otherwise</returns>
        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        /// <summary>
        /// Translates the specified source object into the type of targetType
        /// </summary>
        /// <param name="service">The EntityTranslatorService instance</param>
        /// <param name="targetType">The output type that the source object will be translated to.</param>
        /// <param name="source">An instance of the object that will be translated to targetType.</param>
        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // The target type is ignored, so the result depends only on whether the value has a
            // parent.
            var propertyValue = (PropertyValueAggregate)source;
            // A value with no parent is a country. Asking for a LocationState from such a value
            // still returns a LocationCountry, and the cast in the generic overload fails.
            if (!propertyValue.ParentPropertyValueID.HasValue)
            {
                return new LocationCountry()
                {
                    Name = propertyValue.Value.StringValue,
                    States = propertyValue.ChildValues.Select(cpv => service.Translate<LocationState>(cpv)).ToArray()
                };
            }
            return new LocationState() { Name = propertyValue.Value.StringValue };
        }

        /// <summary>
        /// Translates the specified source object into the type of TTarget
        /// </summary>
        /// <typeparam name="TTarget">The output type that the source object will be translated to.</typeparam>
        /// <param name="service">The EntityTranslatorService instance</param>
        /// <param name="source">An instance of the object that will be translated to TTarget.</param>
        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }

        #endregion
    }
}
