/*
 * Converts between EntityAssociation and EntityAssociationAggregate, translating each end of the
 * association through the translator service. In the aggregate direction it also takes a depth,
 * which it passes on to EntityTranslator, and the entity the associations are being built for,
 * whose side is left empty.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
    public class EntityAssociationTranslator : IEntityTranslator
    {
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            if ((typeof(EntityAssociation).IsAssignableFrom(targetType)) &&
                (typeof(EntityAssociationAggregate).IsAssignableFrom(sourceType)))
                return true;

            if ((typeof(EntityAssociationAggregate).IsAssignableFrom(targetType)) &&
                (typeof(EntityAssociation).IsAssignableFrom(sourceType)))
                return true;

            return false;
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            return Translate(service, targetType, source, 1, null);
        }

        /// <summary>
        /// The three-argument overload passes depth 1 and a null thisEntity, so in that case
        /// neither end is skipped.
        /// </summary>
        public object Translate(IEntityTranslatorService service, Type targetType, object source, int depth, Entity thisEntity)
        {
            // Each end is restored through the service only when present. The association object
            // taken from the aggregate is filled in and returned.
            if (typeof(EntityAssociation).IsAssignableFrom(targetType))
            {
                var eaa = (EntityAssociationAggregate)source;
                var ea = eaa.EntityAssociation;
                if (eaa.EntityA != null)
                {
                    ea.Entity = service.Translate<Entity>(eaa.EntityA);
                }
                if (eaa.EntityB != null)
                {
                    ea.AssociatedWith = service.Translate<Entity>(eaa.EntityB);
                }

                return ea;
            }

            // Any other target is handled as the aggregate direction, and source is cast to
            // EntityAssociation.
            var entityAssoc = (EntityAssociation)source;

            // The service must return an EntityTranslator here, because the depth-taking Translate
            // overload exists only on that class.
            var eTrx =
                (EntityTranslator)service.FindTranslator(typeof(EntityAggregate), typeof(Entity));

            // An end that equals thisEntity under == is left null, so an entity's associations do
            // not embed that entity again. The other end is built as an EntitySimpleAggregate at
            // the same depth; EntityTranslator returns null for it when depth is below zero.
            return new EntityAssociationAggregate
            {
                EntityAssociation = EntityUtils.Clone(entityAssoc),
                EntityA = (entityAssoc.Entity == thisEntity) ? null :
                        (EntitySimpleAggregate)eTrx.Translate(service, typeof(EntitySimpleAggregate), entityAssoc.Entity, depth),
                EntityB = (entityAssoc.AssociatedWith == thisEntity) ? null :
                        (EntitySimpleAggregate)eTrx.Translate(service, typeof(EntitySimpleAggregate), entityAssoc.AssociatedWith, depth)
            };
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}
