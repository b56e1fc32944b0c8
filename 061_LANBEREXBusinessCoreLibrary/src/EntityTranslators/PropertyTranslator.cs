/*
 * Converts property definitions and property values between domain entities and service-contract
 * aggregates, in both directions. CanTranslate reports six supported target/source pairs.
 * Translate handles the same six by testing the target type and the runtime type of the source.
 * Children are not walked here directly: each child goes back to the IEntityTranslatorService, so
 * each level of a tree is a separate translation call. The PropertyDataAggregate pairs hand their
 * Property part to the PropertyAggregate pair and their values to the PropertyValue pair.
 */
using System;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
    public class PropertyTranslator : IEntityTranslator
    {
        #region IEntityTranslator Members

        /// <summary>
        /// Pairs are tested with IsAssignableFrom, so subclasses of the named types also match; any
        /// other pair returns false.
        /// </summary>
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            if (typeof(Property).IsAssignableFrom(targetType) && typeof(PropertyDataAggregate).IsAssignableFrom(sourceType))
            {
                return true;
            }
            else if (typeof(PropertyDataAggregate).IsAssignableFrom(targetType) &&
                     typeof(Property).IsAssignableFrom(sourceType))
            {
                return true;
            }
            else if (typeof(Property).IsAssignableFrom(targetType) && typeof(PropertyAggregate).IsAssignableFrom(sourceType))
            {
                return true;
            }
            else if (typeof(PropertyAggregate).IsAssignableFrom(targetType) && typeof(Property).IsAssignableFrom(sourceType))
            {
                return true;
            }
            else if (typeof(PropertyValue).IsAssignableFrom(targetType) && typeof(PropertyValueAggregate).IsAssignableFrom(sourceType))
            {
                return true;
            }
            else if (typeof(PropertyValueAggregate).IsAssignableFrom(targetType) && typeof(PropertyValue).IsAssignableFrom(sourceType))
            {
                return true;
            }
            return false;
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // Returns the Property object held by the aggregate itself, with its child collection
            // filled by Assign from the translated ChildProperties; a null ChildProperties leaves
            // that collection as it was.
            if (typeof(Property).IsAssignableFrom(targetType) && source is PropertyAggregate)
            {
                var pa = (PropertyAggregate)source;
                var r = pa.Property;

                if (pa.ChildProperties != null)
                {
                    r.Properties.Assign(pa.ChildProperties.Select(cp => service.Translate<Property>(cp)));
                }

                return r;
            }
            else if (typeof(PropertyAggregate).IsAssignableFrom(targetType) && source is Property)
            {
                // The aggregate wraps the source Property itself. Properties must be non-null
                // because Select is called on it directly, and an empty collection gives an empty
                // ChildProperties list.
                var pa = (Property)source;

                var r = new PropertyAggregate
                             {
                                 Property = pa,
                                 ChildProperties =
                                     pa.Properties.Select(cp => service.Translate<PropertyAggregate>(cp)).ToList()
                             };
                return r;
            }
            else if (typeof(PropertyValue).IsAssignableFrom(targetType) && source is PropertyValueAggregate)
            {
                var pv = (PropertyValueAggregate)source;
                // Fields are copied one to one into a new PropertyValue; child values are added
                // only when ChildValues is non-null.
                var r = new PropertyValue
                            {
                                PropertyValueID = pv.PropertyValueID, 
                                PropertyID = pv.PropertyID,
                                ParentPropertyValueID = pv.ParentPropertyValueID,
                                IsSystem = pv.IsSystem,
                                Name = pv.Name, Value = pv.Value == null? null : pv.Value
                            };

                if (pv.ChildValues != null)
                {
                    r.PropertyValues.Assign(pv.ChildValues.Select(cpv => service.Translate<PropertyValue>(cpv)));
                }

                return r;
            }
            else if (typeof(PropertyValueAggregate).IsAssignableFrom(targetType) && source is PropertyValue)
            {
                var pv = (PropertyValue)source;
                // Builds a new aggregate and turns PropertyValues into an array, translating each
                // child through the service; the collection must not be null.
                var r = new PropertyValueAggregate
                            {
                                PropertyValueID = pv.PropertyValueID,
                                PropertyID = pv.PropertyID,
                                ParentPropertyValueID = pv.ParentPropertyValueID,
                                IsSystem = pv.IsSystem,
                                Name = pv.Name ,
                                Value = pv.Value,
                                ChildValues = pv.PropertyValues.Select(cpv => service.Translate<PropertyValueAggregate>(cpv)).ToArray
                                    ()
                            };

                return r;
            }
            else if (typeof(Property).IsAssignableFrom(targetType) && source is PropertyDataAggregate)
            {
                // pda.Property is a PropertyAggregate, so this call runs the first branch. For
                // example, an aggregate with 2 child properties and 3 values gives a Property
                // whose Properties holds 2 items and whose PropertyValues receives 3.
                var pda = (PropertyDataAggregate)source;
                var r = service.Translate<Property>(pda.Property);
                r.PropertyValues.Assign(pda.PropertyValues.Select(pv => service.Translate<PropertyValue>(pv)).ToList());

                return r;
            }
            else if (typeof(PropertyDataAggregate).IsAssignableFrom(targetType) && source is Property)
            {
                var p = (Property) source;
                var r = new PropertyDataAggregate
                            {
                                Property = service.Translate<PropertyAggregate>(p),
                                PropertyValues =
                                    p.PropertyValues.Select(pv => service.Translate<PropertyValueAggregate>(pv)).
                                    ToList()
                            };

                return r;
            }

            // Reached when the pair is not one of the six, and also for a null source, because
            // every is-test fails on null.
            throw new EntityTranslatorException("Translation is not supported");
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            // The cast throws InvalidCastException if the returned object is not a TTarget.
            return (TTarget) Translate(service, typeof (TTarget), source);
        }

        #endregion
    }
}
