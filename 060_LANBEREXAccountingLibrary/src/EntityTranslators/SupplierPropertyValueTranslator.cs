/*
 * Converts between a SupplierPropertyValue entity and the PropertyValueSimpleAggregate contract
 * type, which carries the property's ID, value and name. Going to the contract, the name comes
 * from a lookup cache when one has been injected. That cache is keyed by PropertyID and is filled
 * on the first miss from the entity's loaded Property. Without a cache, the name is read straight
 * from the Property. Going back, a new SupplierProperty is built from the ID and name in the
 * contract.
 */
using System;
using System.Data.Entity;
using System.Security.Cryptography;
using System.ServiceModel;
using LANBEREX.BusinessCore.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using Unity;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class SupplierPropertyValueTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return typeof(SupplierPropertyValue).IsAssignableFrom(targetType) && typeof(LANBEREX.WebService.ServiceContracts.DataTypes.PropertyValueSimpleAggregate).IsAssignableFrom(sourceType) ||
                typeof(LANBEREX.WebService.ServiceContracts.DataTypes.PropertyValueSimpleAggregate).IsAssignableFrom(targetType) && typeof(SupplierPropertyValue).IsAssignableFrom(sourceType);
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            if (typeof(LANBEREX.WebService.ServiceContracts.DataTypes.PropertyValueSimpleAggregate).IsAssignableFrom(targetType))
            {
                var pv = (SupplierPropertyValue)source;

                return new WebService.ServiceContracts.DataTypes.PropertyValueSimpleAggregate
                {
                    PropertyValue = pv.PropertyValue,
                    PropertyID = pv.PropertyID,
                    PropertyName = GetPropertyName(pv)
                };
            }
            // The new value holds a fresh SupplierProperty whose PropertyID and PropertyName come
            // from the contract, not a property looked up elsewhere.
            if (typeof(SupplierPropertyValue).IsAssignableFrom(targetType))
            {
                var pv = (LANBEREX.WebService.ServiceContracts.DataTypes.PropertyValueSimpleAggregate)source;
                var value = new SupplierPropertyValue
                {
                    PropertyValue = pv.PropertyValue == null ? null : pv.PropertyValue,
                    PropertyID = pv.PropertyID
                };
                var property = new SupplierProperty { PropertyID = pv.PropertyID, PropertyName = pv.PropertyName };
                value.Property = property;
                value.PropertyID = property.PropertyID;
                return value;
            }
            throw new EntityTranslatorException();

        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }

        /// <summary>
        /// Filled by Unity property injection when the translator is resolved through the
        /// container, and left null otherwise, a case GetPropertyName handles.
        /// </summary>
        [Dependency]
        public ILookUpCacheService LookUpCacheService { get; set; }
        private string GetPropertyName(SupplierPropertyValue pv)
        {
            if (LookUpCacheService == null)
            {
                return pv.Property.PropertyName;
            }

            // The cache holds property names keyed by PropertyID. The read and any add both run
            // inside the dependency context opened below, which is disposed when the using block
            // ends.
            var propertyNameCache = LookUpCacheService.GetCache<long, string>("LANBEREX.BusinessCore.Interface.Constants::PropertyName");
            using (LookUpCacheService.GetDependencyContext())
            {
                var propertyName = propertyNameCache.GetData(pv.PropertyID);
                // On a cache miss, the name from the entity's Property is stored. Later values
                // with the same PropertyID, for example several suppliers sharing property 7, then
                // read the name from the cache.
                if (propertyName == null)
                {
                    propertyNameCache.Add(pv.PropertyID, pv.Property.PropertyName);
                    propertyName = pv.Property.PropertyName;
                }
                return propertyName;

            }
        }
    }
}
