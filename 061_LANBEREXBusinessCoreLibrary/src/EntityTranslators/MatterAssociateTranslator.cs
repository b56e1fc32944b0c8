/*
 * Converts matter associates and client associates to and from aggregates that pair the associate
 * with an EntitySimpleAggregate. Toward the domain type, the associate already inside the
 * aggregate gets its Entity resolved through the translator service and is returned. Toward the
 * aggregate, the associate goes through EntityUtils.Clone, and its entity is turned into an
 * EntitySimpleAggregate by a new EntityTranslator. Only the matter branch also fills
 * AssociationName.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
    public class MatterAssociateTranslator : IEntityTranslator
    {
        #region IEntityTranslator Members

        /// <summary>
        /// Accepts four pairs, one for each direction of each associate kind, matched with
        /// IsAssignableFrom.
        /// </summary>
        public bool CanTranslate(System.Type targetType, System.Type sourceType)
        {
            return (
                (typeof(MatterAssociate).IsAssignableFrom(targetType) &&
                    typeof(MatterAssociateAggregate).IsAssignableFrom(sourceType)) ||
                (typeof(MatterAssociateAggregate).IsAssignableFrom(targetType) &&
                    typeof(MatterAssociate).IsAssignableFrom(sourceType)) ||
                (typeof(ClientAssociate).IsAssignableFrom(targetType) &&
                    typeof(ClientAssociateAggregate).IsAssignableFrom(sourceType)) ||
                (typeof(ClientAssociateAggregate).IsAssignableFrom(targetType) &&
                    typeof(ClientAssociate).IsAssignableFrom(sourceType) ));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, System.Type targetType, object source)
        {
            // Unlike CanTranslate, each branch also checks the source's runtime type. A pair that
            // passes CanTranslate but has a mismatched source object falls through to the
            // exception at the end.
            if (typeof(MatterAssociate).IsAssignableFrom(targetType) && source is MatterAssociateAggregate)
            {
                MatterAssociateAggregate agg = (MatterAssociateAggregate)source;
                // The associate object inside the aggregate is changed in place and returned; no
                // new associate is built here.
                MatterAssociate matterAssoc = agg.MatterAssociate;
                // Entity comes from the service translating the aggregate's EntityAggregate.
                // EntityID is then read from that result, so the ID always matches the attached
                // entity.
                matterAssoc.Entity = service.Translate<Entity>(agg.EntityAggregate);
                matterAssoc.EntityID = matterAssoc.Entity.EntityID;

                return matterAssoc;
            }
            else if (typeof(MatterAssociateAggregate).IsAssignableFrom(targetType) && source is MatterAssociate)
            {
                MatterAssociate assoc = (MatterAssociate)source;

                // The entity is translated by a directly created EntityTranslator, not through the
                // service, using its overload with the extra argument 1.
                EntityTranslator entTrans = new EntityTranslator();

                MatterAssociateAggregate aggAssoc = new MatterAssociateAggregate()
                {
                    MatterAssociate = EntityUtils.Clone<MatterAssociate>(assoc),
                    EntityAggregate = (EntitySimpleAggregate)entTrans.Translate(service, typeof(EntitySimpleAggregate), assoc.Entity, 1)
                };

                // The association's ForwardName is written onto the aggregate's associate. Without
                // an AssociationType the name stays as EntityUtils.Clone returned it.
                if (assoc.AssociationType != null)
                {
                    aggAssoc.MatterAssociate.AssociationName = assoc.AssociationType.ForwardName;
                }

                return aggAssoc;
            }
            else if (typeof(ClientAssociate).IsAssignableFrom(targetType) && source is ClientAssociateAggregate)
            {
                // Same steps as the matter branch: the aggregate's associate is changed in place
                // and gets Entity and EntityID from the service result.
                ClientAssociateAggregate agg = (ClientAssociateAggregate)source;
                ClientAssociate assoc = agg.ClientAssociate;
                assoc.Entity = service.Translate<Entity>(agg.EntityAggregate);
                assoc.EntityID = assoc.Entity.EntityID;

                return assoc;
            }
            else if (typeof(ClientAssociateAggregate).IsAssignableFrom(targetType) && source is ClientAssociate)
            {
                // Same as the matter aggregate branch, but no association name is set.
                ClientAssociate assoc = (ClientAssociate)source;

                EntityTranslator entTrans = new EntityTranslator();

                ClientAssociateAggregate aggAssoc = new ClientAssociateAggregate()
                {
                    ClientAssociate = EntityUtils.Clone<ClientAssociate>(assoc),
                    EntityAggregate = (EntitySimpleAggregate)entTrans.Translate(service, typeof(EntitySimpleAggregate), assoc.Entity, 1)
                };
                
                return aggAssoc;
            }
            else
            {
                // Thrown without a message for any unmatched type and source pair.
                throw new EntityTranslatorException();
            }
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }

        #endregion
    }
}
