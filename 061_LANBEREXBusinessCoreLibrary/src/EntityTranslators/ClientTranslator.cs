/*
 * Converts between the domain Client and three contract shapes (ClientAggregate,
 * ClientSimpleAggregate and ClientReportAggregate) in both directions. CanTranslate lists the six
 * accepted pairings, and Translate picks a branch from the target type and the runtime type of the
 * source. Nested parts such as the entity, associates, employee links and labels are handed back
 * to the translator service, so other registered translators convert them. The two
 * Client-to-aggregate branches keep a per-ClientID cache that is rebuilt when timestamps differ,
 * and they hand out a DeepClone of the cached aggregate rather than the cached instance.
 */
#region Using Namespaces.
using System;
using System.Linq;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Entity;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using LANBEREX.BusinessCore.Interface.Constants;
#endregion

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
    public class ClientTranslator : BaseEntityTranslator, IEntityTranslator
	{
		#region IEntityTranslator Implementation.
		/// <summary>
		/// Determines if the given type is supported by this translator
		/// </summary>
		/// <param name="targetType">The output type that the translator will translate to</param>
		/// <param name="sourceType">The input type to be translated by the translator</param>
		/// <returns>Returns True if the specified translation is supported, False if otherwise</returns>
		public bool			CanTranslate(Type targetType, Type sourceType)
		{
			// IsAssignableFrom lets subclasses of either side match too; for example target Client
			// with source ClientAggregate gives true, but Client to Client matches no pair and
			// falls through to false. Every pair accepted here has a matching branch in Translate,
			// which throws for anything else.
			if (   (    typeof(Client).IsAssignableFrom(targetType)
                     && typeof(ClientAggregate).IsAssignableFrom(sourceType)
                    ) 
                || (    typeof(ClientAggregate).IsAssignableFrom(targetType)
                     && typeof(Client).IsAssignableFrom(sourceType)
                    )
                || (    typeof(Client).IsAssignableFrom(targetType)
                     && typeof(ClientSimpleAggregate).IsAssignableFrom(sourceType)
                    )
                || (    typeof(ClientSimpleAggregate).IsAssignableFrom(targetType)
                     && typeof(Client).IsAssignableFrom(sourceType)
                    )
                || (typeof(Client).IsAssignableFrom(targetType)
                     && typeof(ClientReportAggregate).IsAssignableFrom(sourceType)
                   )
                || (typeof(ClientReportAggregate).IsAssignableFrom(targetType)
                     && typeof(Client).IsAssignableFrom(sourceType)
                   )
                )
                return true;
            return false;
		}

		/// <summary>
		/// Determines if the given type is supported by this translator
		/// </summary>
		/// <typeparam name="TTarget">The output type that the translator will translate to.</typeparam>
		/// <typeparam name="TSource">The input type to be translated by the translator.</typeparam>
		/// <returns>Returns True if the specified translation is supported, False if otherwise</returns>
		public bool			CanTranslate<TTarget,TSource>( )
		{
			// Generic form only converts the type arguments to Type objects and defers to the
			// non-generic check.
			return CanTranslate(typeof(TTarget),typeof(TSource));
		}

		/// <summary>
		/// Translates the specified source object into the type of targetType
		/// </summary>
		/// <param name="service">The EntityTranslatorService instance</param>
		/// <param name="targetType">The output type that the source object will be translated to.</param>
		/// <param name="source">An instance of the object that will be translated to targetType.</param>
		public object		Translate(IEntityTranslatorService service, Type targetType, object source)
		{
            // Assigned only by the two cached branches; every other branch returns directly.
            object result;
            // Branches test the runtime type of source with "is", while CanTranslate only looked
            // at declared types.
            if (typeof(Client).IsAssignableFrom(targetType) &&
                source is ClientAggregate)
            {
                var aggregate = (ClientAggregate)source;
                // The aggregate's own Client instance is filled in and returned, so the source
                // aggregate's Client is modified as well.
                var s = aggregate.Client;
                // A null aggregate Entity overwrites any Entity already on the Client with null.
                s.Entity = aggregate.Entity != null ? service.Translate<Entity>(aggregate.Entity) : null;
                if (aggregate.PropertyValues != null)
                {
                    // Each property value gets a new ClientProperty that carries only the name and
                    // ID from the aggregate, not a loaded property record.
                    s.ClientPropertyValues.Assign(aggregate.PropertyValues.Select(ag => new ClientPropertyValue
                    {
                        Property = new ClientProperty
                        {
                            PropertyName = ag.PropertyName,
                            PropertyID = ag.PropertyID
                        },
                        PropertyID = ag.PropertyID,
                        PropertyValue = ag.PropertyValue == null ? null : ag.PropertyValue
                    }).ToList());
                }
                // When the aggregate has no associates, the Client's existing associates are left
                // as they are; the same holds for employee links below.
                if (aggregate.ClientAssociates != null)
                {
                    s.ClientAssociates.Assign(aggregate.ClientAssociates.Select(maa => service.Translate<ClientAssociate>(maa)));
                }
                if (aggregate.EmployeeClients != null)
                {
                    s.EmployeeClients.Assign(aggregate.EmployeeClients.Select(ma => service.Translate<EmployeeClient>(ma)));
                }

                // Labels are applied only when the array is non-empty, so both a null and an empty
                // array keep whatever labels the Client already has.
                if (aggregate.ClientLabels != null && aggregate.ClientLabels.Length > 0)
                {
                    // ClientLabels can be null on a Client, as the ?. in the reverse branches
                    // shows, so the set is created before Assign is called on it.
                    if (s.ClientLabels == null)
                        s.ClientLabels = new ObservableSet<ClientLabel>();

                    s.ClientLabels.Assign(aggregate.ClientLabels.Select(cl => service.Translate<ClientLabel>(cl)));
                }
                return s;
            }
            else if (typeof(ClientAggregate).IsAssignableFrom(targetType) &&
                source is Client)
            {
                var s = (Client)source;
                // Full aggregates are cached under this name and keyed by ClientID, separately
                // from the simple-aggregate cache below.
                var cache = CacheService.GetCache<long, ClientAggregate>("LANBEREX.BusinessCoreService::GetClient");
                // The lookup, the rebuild and the Add all happen inside this dependency context,
                // which is disposed when the block ends.
                using (CacheService.GetDependencyContext())
                {
                    var aggregate = cache[s.ClientID];
                    // A cached aggregate is reused only while its Client timestamp matches the
                    // source; for example, client 42 cached at timestamp T1 and passed in at T2 is
                    // rebuilt and stored again.
                    if (aggregate == null || EntityUtils.TimestampEquals(aggregate.Client.Timestamp, s.Timestamp) == false)
                    {
                        // ClientPropertyValues, EmployeeClients and ClientAssociates are read
                        // without null checks and must be present, while null ClientLabels gives a
                        // null label array.
                        aggregate = new ClientAggregate
                        {
                            Client = EntityUtils.Clone(s),
                            Entity = s.Entity != null ? service.Translate<EntityAggregate>(s.Entity) : null,
                            PropertyValues = s.ClientPropertyValues.Select(cpv => new PropertyValueSimpleAggregate
                            {
                                PropertyID = cpv.PropertyID,
                                PropertyName = cpv.Property.PropertyName,
                                PropertyValue = cpv.PropertyValue,
                            }).ToArray<PropertyValueSimpleAggregate>(),
                            EmployeeClients = s.EmployeeClients.Select(ec => service.Translate<EmployeeClientAggregate>(ec)).ToArray<EmployeeClientAggregate>(),
                            ClientAssociates = s.ClientAssociates.Select(ma => service.Translate<ClientAssociateAggregate>(ma)).ToArray<ClientAssociateAggregate>(),
                            ClientLabels = s.ClientLabels?.Select(cl => service.Translate<ClientLabelAggregate>(cl)).ToArray<ClientLabelAggregate>(),
                        };
                        cache.Add(s.ClientID, aggregate);
                    }
                    // The caller gets a DeepClone, so the object placed in the cache is not the
                    // one handed back.
                    result = EntityUtils.DeepClone(aggregate);
                }
            }
            else if (typeof(Client).IsAssignableFrom(targetType) &&
                source is ClientSimpleAggregate)
            {
                var aggregSimple = (ClientSimpleAggregate)source;
                // As in the full branch, the aggregate's Client is modified in place and returned.
                var clientSimple = aggregSimple.Client;
                if (aggregSimple.ClientLabels != null && aggregSimple.ClientLabels.Length > 0)
                {
                    if (clientSimple.ClientLabels == null)
                        clientSimple.ClientLabels = new ObservableSet<ClientLabel>();

                    clientSimple.ClientLabels.Assign(aggregSimple.ClientLabels.Select(cl => service.Translate<ClientLabel>(cl)));
                }
                if (aggregSimple.Entity != null)
                {
                    clientSimple.Entity = service.Translate<Entity>(aggregSimple.Entity);
                }
                return clientSimple;
            }
            else if (typeof(ClientSimpleAggregate).IsAssignableFrom(targetType) &&
                   source is Client)
            {
                var s = (Client)source;
                // Same ClientID key as the full cache, but a separate named cache, so the two
                // shapes are stored and invalidated independently.
                var cache = CacheService.GetCache<long, ClientSimpleAggregate>("LANBEREX.BusinessCoreService::ClientSimpleAggregate");
                using (CacheService.GetDependencyContext())
                {
                    var aggregSimple = cache[s.ClientID];
                    // Same timestamp rule as the full aggregate: a missing or stale entry is
                    // rebuilt before cloning.
                    if (aggregSimple == null || EntityUtils.TimestampEquals(aggregSimple.Client.Timestamp, s.Timestamp) == false)
                    {
                        aggregSimple = new ClientSimpleAggregate
                        {
                            Client = EntityUtils.Clone(s),
                            ClientLabels = s.ClientLabels?.Select(cl => service.Translate<ClientLabelAggregate>(cl)).ToArray<ClientLabelAggregate>(),
                            Entity = s.Entity != null ? service.Translate<EntitySimpleAggregate>(s.Entity) : null,
                        };
                        cache.Add(s.ClientID, aggregSimple);
                    }
                    result = EntityUtils.DeepClone(aggregSimple);
                }
            }
            else if (typeof(ClientReportAggregate).IsAssignableFrom(targetType) &&
                    source is Client)
            {
                // ClientName is read from Entity.SortName, so the Client must have an Entity
                // loaded.
                var client = (Client)source;
                var result2 = new ClientReportAggregate
                {
                    ClientID = client.ClientID,
                    ClientName = client.Entity.SortName
                };
                // Billing details come from the billing-contact associate when there is one;
                // otherwise the client's own Entity is used, so a client with no billing contact
                // reports itself as the billing party.
                var billing = client.GetAssociate(AssociationTypeID.ClientBillingContact) ?? client.Entity;
                if (billing != null)
                {
                    result2.BillingEntityID = billing.EntityID;
                    result2.BillingName = billing.FullName;
                    result2.BillingEmail = billing.PrimaryEmail;
                }
                return result2;
            }
            else if (typeof(Client).IsAssignableFrom(targetType) &&
                  source is ClientReportAggregate)
            {
                // Builds a new Client from the flat report fields only; nothing is looked up or
                // reused from stored data.
                var result2 = (ClientReportAggregate)source;
                var client = new Client
                {
                    ClientID = result2.ClientID,
                    Entity = new Entity
                    {
                        OrganisationName = result2.ClientName,
                        EntityTypeID = (short)EntityType.Organisation,
                        PreferredName = result2.ClientName,
                        SortName = result2.ClientName,
                        FullName = result2.BillingName
                    }
                };

                // The billing associate is created only when a billing entity ID is present, and
                // that ID is not copied onto the new entity.
                if (result2.BillingEntityID.HasValue == true)
                {
                    var billingEntity = new Entity
                    {
                        OrganisationName = result2.BillingName,
                        EntityTypeID = (short)EntityType.Organisation,
                        FullName = result2.BillingName,
                        SortName = result2.BillingEmail,
                        PreferredName = result2.BillingName,
                    };

                    // The billing email is kept as a contact whose type is "Work Email".
                    billingEntity.Contacts.Add(new Contact { ContactType = "Work Email", Value = result2.BillingEmail });
                    client.ClientAssociates.Add(new ClientAssociate
                    {
                        AssociationTypeID = AssociationTypeID.ClientBillingContact,
                        Entity = billingEntity
                    }
                   );
                }
                return client;
            }
            else
                throw new EntityTranslatorException();
            // Reached only by the two cached branches, since all the others return or throw first.
            return result;
        }

		/// <summary>
		/// Translates the specified source object into the type of TTarget
		/// </summary>
		/// <typeparam name="TTarget">The output type that the source object will be translated to.</typeparam>
		/// <param name="service">The EntityTranslatorService instance</param>
		/// <param name="source">An instance of the object that will be translated to TTarget.</param>
        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
		{
			// Casts the object result to TTarget, which throws InvalidCastException if the branch
			// produced a different type.
			return (TTarget)Translate(service,typeof(TTarget),source);
		}

		#endregion
	}
}
