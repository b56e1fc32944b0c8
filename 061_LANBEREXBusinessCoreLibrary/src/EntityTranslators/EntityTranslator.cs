/*
 * Converts between Entity and its two aggregate forms, EntityAggregate and EntitySimpleAggregate.
 * Building an Entity completes the entity inside the aggregate with cloned addresses and contacts
 * and a translated primary associate. For the full aggregate it also rebuilds associations through
 * EntityAssociationTranslator. Building an aggregate is limited by depth: each step into a primary
 * associate or an association lowers depth by one, associations are followed only while depth is
 * above zero, and a negative depth yields null. Aggregates are cached per EntityID, checked
 * against the timestamp, and returned as EntityUtils.DeepClone of the cached value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.Entity;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
    public class EntityTranslator : BaseEntityTranslator, IEntityTranslator
    {
        /// <summary>
        /// Association translator, fetched from the service the first time a branch needs it and
        /// reused by this instance afterwards; it is null until then.
        /// </summary>
        EntityAssociationTranslator eaTrx;

        public bool CanTranslate(Type targetType, Type sourceType)
        {
            if ((typeof(Entity).IsAssignableFrom(targetType)) &&
                (typeof(EntityAggregate).IsAssignableFrom(sourceType)))
                return true;

            if ((typeof(EntityAggregate).IsAssignableFrom(targetType)) &&
                (typeof(Entity).IsAssignableFrom(sourceType)))
                return true;

            if ((typeof(Entity).IsAssignableFrom(targetType)) &&
                (typeof(EntitySimpleAggregate).IsAssignableFrom(sourceType)))
                return true;

            if ((typeof(EntitySimpleAggregate).IsAssignableFrom(targetType)) &&
                (typeof(Entity).IsAssignableFrom(sourceType)))
                return true;

            return false;
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // Top-level calls start at depth 1, which includes associations and builds the primary
            // associate one level down.
            return Translate(service, targetType, source, 1);
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source, int depth)
        {
            if ((typeof(Entity).IsAssignableFrom(targetType)) &&
                (source is EntityAggregate))
            {
                if (eaTrx == null)
                {
                    eaTrx = (EntityAssociationTranslator)service.FindTranslator(
                        typeof(EntityAssociationAggregate), typeof(EntityAssociation));
                }

                var eaAgg = (EntityAggregate)source;
                var entity = eaAgg.Entity;

                // A null Addresses or Contacts array leaves the entity's existing collection
                // untouched. Otherwise that collection is assigned clones of the aggregate's
                // items.
                if (eaAgg.Addresses != null)
                {
                    entity.Addresses.Assign(eaAgg.Addresses.Select(ad => EntityUtils.Clone(ad)));
                }

                if (eaAgg.Contacts != null)
                {
                    entity.Contacts.Assign(eaAgg.Contacts.Select(ct => EntityUtils.Clone(ct)));
                }

                if (eaAgg.PrimaryEntity != null)
                {
                    entity.PrimaryAssociate = service.Translate<Entity>(eaAgg.PrimaryEntity);
                }

                // Associations are replaced only when the aggregate carries at least one. A null
                // or empty Associates array keeps the entity's current associations.
                if (eaAgg.Associates != null &&
                    eaAgg.Associates.Length > 0)
                {
                    entity.EntityAssociations.Clear();
                    // Each association is rebuilt through eaTrx, whose EntityAssociation branch
                    // fills each end that is present by translating it through the service.
                    entity.EntityAssociations.Assign(eaAgg.Associates.Select(
                        eaa => (EntityAssociation)eaTrx.Translate(service,
                        typeof(EntityAssociation), eaa, 1, entity)));
                }

                return entity;
            }
            else if ((typeof(Entity).IsAssignableFrom(targetType)) &&
                (source is EntitySimpleAggregate))
            {
                // Same as the branch above, without associations.
                var eAgg = (EntitySimpleAggregate)source;
                var entity = eAgg.Entity;

                if (eAgg.PrimaryEntity != null)
                {
                    entity.PrimaryAssociate = service.Translate<Entity>(eAgg.PrimaryEntity);
                }

                if (eAgg.Addresses != null)
                {
                    entity.Addresses.Assign(eAgg.Addresses.Select(ad => EntityUtils.Clone(ad)));
                }

                if (eAgg.Contacts != null)
                {
                    entity.Contacts.Assign(eAgg.Contacts.Select(ct => EntityUtils.Clone(ct)));
                }

                return entity;
            }
            else if (typeof(EntityAggregate).IsAssignableFrom(targetType))
            {
                // Recursion stops here: a call that has gone one step past depth 0 returns null
                // instead of an aggregate.
                if (depth < 0)
                {
                    return null;
                }
                // Source is cast without a check; CanTranslate pairs this target only with Entity.
                var entity = (Entity)source;

                var aggCache = CacheService.GetCache<long, EntityAggregate>("LANBEREX.BusinessCoreService::GetEntity");
                using (CacheService.GetDependencyContext())
                {
                    var res = aggCache[entity.EntityID];
                    // The cache is consulted before depth plays any part, so a depth-0 request can
                    // get back an entry that a deeper call built and cached.
                    if (res == null || !EntityUtils.TimestampEquals(res.Entity.Timestamp, entity.Timestamp))
                    {
                        res = new EntityAggregate()
                        {
                            Entity = EntityUtils.Clone(entity),
                        };

                        res.Addresses = entity.Addresses.Select(ad => EntityUtils.Clone(ad)).ToArray();
                        res.Contacts = entity.Contacts.Select(ct => EntityUtils.Clone(ct)).ToArray();
                        if (depth > 0)
                        {
                            if (eaTrx == null)
                            {
                                eaTrx = (EntityAssociationTranslator)service.FindTranslator(
                                    typeof(EntityAssociationAggregate), typeof(EntityAssociation));
                            }

                            // Each association is built one level down with this entity as
                            // thisEntity, so this entity's own side is omitted, and OfType drops
                            // any null results. Trace for a top-level call at depth 1:
                            // associations are built at depth 0, their far ends become simple
                            // aggregates at depth 0, and those ends' primary entities are
                            // requested at -1 and come back null.
                            res.Associates =
                               entity.EntityAssociations.Select(ea => eaTrx.Translate(service,
                                        typeof(EntityAssociationAggregate), ea, depth - 1, entity))
                                       .OfType<EntityAssociationAggregate>()
                                       .ToArray();
                        }
                        if (entity.PrimaryAssociate != null)
                        {
                            // At depth 1 the primary associate is built at depth 0 without
                            // associations. At depth 0 it is requested at -1, so PrimaryEntity
                            // stays null.
                            res.PrimaryEntity = (EntityAggregate)Translate(service, typeof(EntityAggregate),
                                                                    entity.PrimaryAssociate, depth - 1);
                        }

                        // Only aggregates built above depth 0 are cached, so an entry without
                        // associations is never returned to a top-level request.
                        if (depth > 0)
                        {
                            aggCache.Add(res.Entity.EntityID, res);
                        }
                    }

                    // The cached aggregate is not handed out; callers get EntityUtils.DeepClone of
                    // it.
                    return EntityUtils.DeepClone(res);
                }
            }
            else if (typeof(EntitySimpleAggregate).IsAssignableFrom(targetType))
            {
                if (depth < 0)
                {
                    return null;
                }
                var entity = (Entity)source;

                // Uses a separate cache from the full aggregate, keyed the same way by EntityID
                // and checked with the same timestamp test.
                var aggCache = CacheService.GetCache<long, EntitySimpleAggregate>("LANBEREX.BusinessCoreService::EntitySimpleAggregate");
                using (CacheService.GetDependencyContext())
                {
                    var res = aggCache[entity.EntityID];
                    if (res == null || !EntityUtils.TimestampEquals(res.Entity.Timestamp, entity.Timestamp))
                    {
                        res = new EntitySimpleAggregate()
                        {
                            Entity = EntityUtils.Clone(entity),
                        };

                        res.Addresses = entity.Addresses.Select(ad => EntityUtils.Clone(ad)).ToArray();
                        res.Contacts = entity.Contacts.Select(ct => EntityUtils.Clone(ct)).ToArray();
                        if (entity.PrimaryAssociate != null)
                        {
                            // This form follows only the primary associate, one level down per
                            // step. Addresses and contacts are cloned at every level.
                            res.PrimaryEntity = (EntitySimpleAggregate)Translate(service, typeof(EntitySimpleAggregate),
                                                                    entity.PrimaryAssociate, depth - 1);
                        }

                        // As above, an entry built at depth 0 lacks its primary entity and is not
                        // cached.
                        if (depth > 0)
                        {
                            aggCache.Add(entity.EntityID, res);
                        }
                    }

                    return EntityUtils.DeepClone(res);
                }
            }
            else
                throw new EntityTranslatorException();
        }

        /// <summary>
        /// Casts the result of the depth-1 translation to TTarget.
        /// </summary>
        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}
