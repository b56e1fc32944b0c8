/*
 * Maps a Supplier entity to and from two contract shapes: SupplierAggregate, which includes the
 * supplier's property values, and SupplierSimpleAggregate, which does not. The linked Entity and
 * each property value are handed to the translator service. Branches that build a Supplier test
 * the runtime source type with is, because both aggregate types share that target. Branches that
 * build an aggregate test only the target and cast the source to Supplier.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Unity;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class SupplierTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return typeof(LANBEREX.Infrastructure.Domain.Supplier).IsAssignableFrom(targetType) && typeof(SupplierAggregate).IsAssignableFrom(sourceType) ||
                typeof(SupplierAggregate).IsAssignableFrom(targetType) && typeof(LANBEREX.Infrastructure.Domain.Supplier).IsAssignableFrom(sourceType) ||
                typeof(LANBEREX.Infrastructure.Domain.Supplier).IsAssignableFrom(targetType) && typeof(SupplierSimpleAggregate).IsAssignableFrom(sourceType) ||
                typeof(SupplierSimpleAggregate).IsAssignableFrom(targetType) && typeof(LANBEREX.Infrastructure.Domain.Supplier).IsAssignableFrom(sourceType);
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // The returned Supplier is the instance held by the aggregate. When PropertyValues is
            // null, its SupplierPropertyValues collection is left untouched.
            if (typeof(LANBEREX.Infrastructure.Domain.Supplier).IsAssignableFrom(targetType) && source is SupplierAggregate)
            {
                SupplierAggregate supplierAggregate = (SupplierAggregate)source;
                var supplier = supplierAggregate.Supplier;
                if (supplierAggregate.PropertyValues != null)
                {
                    supplier.SupplierPropertyValues.Assign(supplierAggregate.PropertyValues.Select(pva =>
                    {
                        // Each translated value gets a back-reference to this supplier and its
                        // SupplierID, and PropertyID is copied again from the contract value.
                        var value = service.Translate<SupplierPropertyValue>(pva);
                        value.Supplier = supplier;
                        value.SupplierID = supplier.SupplierID;
                        value.PropertyID = pva.PropertyID;
                        return value;
                    }));
                }

                // Entity is replaced by the translation of the aggregate's Entity, whatever the
                // supplier referenced before.
                supplier.Entity = service.Translate<LANBEREX.Infrastructure.Domain.Entity>(supplierAggregate.Entity);
                return supplier;
            }

            if (typeof(SupplierAggregate).IsAssignableFrom(targetType))
            {

                var supplier = (LANBEREX.Infrastructure.Domain.Supplier)source;
                // Property values are translated one by one. The supplier's Entity becomes the
                // full EntityAggregate here, but an EntitySimpleAggregate in the simple shape
                // below.
                return new SupplierAggregate
                {
                    Supplier = supplier.Clone(),
                    Entity = service.Translate<WebService.ServiceContracts.DataTypes.EntityAggregate>(supplier.Entity),
                    PropertyValues = supplier.SupplierPropertyValues.Select(mpv => service.Translate<WebService.ServiceContracts.DataTypes.PropertyValueSimpleAggregate>(mpv)).ToArray()
                };
            }
            // Simple aggregate back to entity translates only Entity and leaves property values
            // untouched.
            if (typeof(LANBEREX.Infrastructure.Domain.Supplier).IsAssignableFrom(targetType) && source is SupplierSimpleAggregate)
            {
                var supplierSA = (SupplierSimpleAggregate)source;
                var supplier = supplierSA.Supplier;
                supplier.Entity = service.Translate<LANBEREX.Infrastructure.Domain.Entity>(supplierSA.Entity);
                return supplier;
            }
            if (typeof(SupplierSimpleAggregate).IsAssignableFrom(targetType))
            {

                var supplier = (LANBEREX.Infrastructure.Domain.Supplier)source;
                return new SupplierSimpleAggregate
                {
                    Supplier = supplier.Clone(),
                    Entity = service.Translate<WebService.ServiceContracts.DataTypes.EntitySimpleAggregate>(supplier.Entity)
                };
            }
            // Reached when the target is Supplier but the source is neither aggregate type, or
            // when the target matches no branch.
            throw new EntityTranslatorException();

        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}
