/*
 * Converts between MatterPropertyValue and the flat PropertyValueSimpleAggregate of value,
 * property ID and property name. The name for the aggregate comes from GetPropertyName, which
 * reads a lookup cache keyed by property ID when one has been injected and adds the name on a
 * miss. The reverse direction builds a new MatterPropertyValue with a minimal MatterProperty
 * holding only ID and name.
 */
using System;
using LANBEREX.BusinessCore.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
    public class MatterPropertyValueTranslator : IEntityTranslator
    {
        /// <summary>
        /// Set by Unity property injection. When it is null, for example when the translator is
        /// created without the container, GetPropertyName reads the name straight from the entity.
        /// </summary>
        [Unity.Dependency]
        public ILookUpCacheService LookUpCacheService { get; set; }

        #region IEntityTranslator Members

        public bool CanTranslate(System.Type targetType, System.Type sourceType)
        {
            return (typeof(MatterPropertyValue).IsAssignableFrom(targetType) &&
                    typeof(PropertyValueSimpleAggregate).IsAssignableFrom(sourceType)) ||
                   (typeof(PropertyValueSimpleAggregate).IsAssignableFrom(targetType) &&
                    typeof(MatterPropertyValue).IsAssignableFrom(sourceType));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, System.Type targetType, object source)
        {
            if (typeof(PropertyValueSimpleAggregate).IsAssignableFrom(targetType))
            {
                MatterPropertyValue propVal = (MatterPropertyValue)source;

                return new PropertyValueSimpleAggregate()
                {
                    PropertyValue = propVal.PropertyValue,
                    PropertyID = propVal.PropertyID,
                    PropertyName = GetPropertyName(propVal)
                };
            }
            else if (typeof(MatterPropertyValue).IsAssignableFrom(targetType))
            {
                PropertyValueSimpleAggregate pv = (PropertyValueSimpleAggregate)source;

                // A new object is built, so the aggregate is never changed by this direction.
                MatterPropertyValue mpv = new MatterPropertyValue()
                {
                    PropertyValue = (pv.PropertyValue == null) ? null : pv.PropertyValue,
                    PropertyID = pv.PropertyID
                };

                // Only PropertyID and PropertyName are set on this MatterProperty; all its other
                // members keep their default values.
                MatterProperty matterProperty = new MatterProperty()
                {
                    PropertyID = pv.PropertyID,
                    PropertyName = pv.PropertyName
                };

                mpv.Property = matterProperty;
                mpv.PropertyID = matterProperty.PropertyID;

                return mpv;
            }
            else
                throw new EntityTranslatorException();
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }

        private string GetPropertyName(MatterPropertyValue pv)
        {
            if (LookUpCacheService != null)
            {
                // One shared cache maps property ID to name and is fetched by its fixed string
                // key.
                Infrastructure.Interface.Services.ICacheManager<long, string> cache = LookUpCacheService.GetCache<long, string>("LANBEREX.BusinessCore.Interface.Constants::PropertyName");

                // The read and any add run inside the dependency context, which is disposed when
                // the using block ends, including on return.
                using (LookUpCacheService.GetDependencyContext())
                {
                    string name = cache.GetData(pv.PropertyID);
                    // On a miss the current object's Property name is stored under its ID. For
                    // example, if ID 7 is first seen with name "Court", every later lookup for ID
                    // 7 returns "Court", whatever name the later object carries.
                    if (name == null)
                    {
                        cache.Add(pv.PropertyID, pv.Property.PropertyName);
                        name = pv.Property.PropertyName;
                    }

                    return name;
                }
            }
            else
            {
                // With no cache, a missing Property or a null name both give an empty string.
                return (pv.Property != null) ? pv.Property.PropertyName ?? "" : "";
            }
        }

        #endregion
    }
}
