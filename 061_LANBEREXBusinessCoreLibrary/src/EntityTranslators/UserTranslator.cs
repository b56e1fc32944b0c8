/*
 * Converts between a User entity and a UserAggregate that carries cloned roles and the user's
 * flattened group membership. Building an aggregate is the costly path, so results are cached by
 * UserID and rebuilt only when the entry is missing or its user's timestamp differs from the
 * source's. The reverse direction rebuilds UserRoles from the aggregate's role list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Entity;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
public class UserTranslator : BaseEntityTranslator, IEntityTranslator
{
	#region EntityTranslator

	/// <see cref="LANBEREX.Infrastructure.Interface.Services.IEntityTranslator.CanTranslate(Type,Type)"/>
	public bool CanTranslate(Type targetType, Type sourceType)
	{
		return ((typeof(User).IsAssignableFrom(targetType)) && (typeof(UserAggregate).IsAssignableFrom(sourceType))) ||
			((typeof(UserAggregate).IsAssignableFrom(targetType)) && (typeof(User).IsAssignableFrom(sourceType)));
	}

	/// <see cref="LANBEREX.Infrastructure.Interface.Services.IEntityTranslator.CanTranslate{TTarget,TSource}()"/>
	public bool CanTranslate<TTarget,TSource>()
	{
		return CanTranslate(typeof(TTarget), typeof(TSource));
	}

	/// <see cref="LANBEREX.Infrastructure.Interface.Services.IEntityTranslator.Translate(IEntityTranslatorService,Type,object)"/>
	public Object Translate(IEntityTranslatorService service, Type targetType, Object source)
	{
		// Aggregate to User
		if (typeof(User).IsAssignableFrom(targetType))
		{
			var aggregate = (UserAggregate)source;
			var target = aggregate.User;

			// Restore any UserRoles removed by the aggregate conversion
			if (aggregate.Roles != null)
			{
				// Each role becomes a new UserRole that holds only Role. When Roles is null, the
				// user's UserRoles are left untouched.
				target.UserRoles.Assign(aggregate.Roles.Select(role =>
					new UserRole
					{
						Role = role
					}
				));
			}

			return target;
		}

		// User to Aggregate
		{
			var source2 = (User)source;
			// Every call shares one cache, fetched by name from the inherited CacheService.
			// Whether the entry is hit or rebuilt, callers receive aggregate.DeepClone() rather
			// than the cached instance.
			var cache = CacheService.GetCache<Int64, UserAggregate>("LANBEREX.BusinessCoreService::UserAggregate");
			using (CacheService.GetDependencyContext())
			{
				// Check the cache state
				var aggregate = cache[source2.UserID];
				// A cached entry is reused only while its stored user's timestamp still matches,
				// so a user changed since caching is reprocessed.
				if ((aggregate == null) || (!EntityUtils.TimestampEquals(aggregate.User.Timestamp, source2.Timestamp)))
				{
					// Cache state is inconsistent or missing, do the expensive re-processing

					// Flatten the user's group membership canonically
					var groups = new List<Group>();
					var groupWalk = new Queue<Group>();
					source2.MemberOf.Select(gm => gm.Group).ForEach(g => groupWalk.Enqueue(g));
					// Breadth-first walk up the group hierarchy. A group already in the list is
					// not expanded again, which stops loops. Example: a user in A, with A in B and
					// B in A, dequeues A, then B, then A again, giving groups [A, B].
					while (groupWalk.Count > 0)
					{
						var g = groupWalk.Dequeue();
						if (!groups.Contains(g))
						{
							groups.Add(g);
							g.MemberOf.Select(gm => gm.Group).ForEach(g2 => groupWalk.Enqueue(g2));
						}
					}

					// Build the new aggregate
					aggregate = new UserAggregate
					{
						User = source2.Clone(),
						Roles = source2.UserRoles.Select(ur =>
						{
							var r = ur.Role.Clone();
							// Entitlements are cleared on each role clone, so the aggregate's
							// roles carry no entitlement data.
							r.Entitlements = null;
							return r;
						}).ToArray(),
						Groups = groups.Select(gp =>
							gp.Clone()
						).ToArray()
					};

					// Cache the result
					cache.Add(source2.UserID, aggregate);
				}

				// Return the result
				return aggregate.DeepClone();
			}
		}
	}

	/// <see cref="LANBEREX.Infrastructure.Interface.Services.IEntityTranslator.Translate{TTarget}(IEntityTranslatorService,object)"/>
	public TTarget Translate<TTarget>(IEntityTranslatorService service, Object source)
	{
		return (TTarget)Translate(service, typeof(TTarget), source);
	}

	#endregion
}
}
