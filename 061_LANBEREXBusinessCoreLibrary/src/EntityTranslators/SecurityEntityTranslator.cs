/*
 * Converts security entities, including users and groups, to and from SecurityEntityAggregate.
 * Building an aggregate goes through a cache: CacheService from BaseEntityTranslator holds
 * aggregates keyed by SecurityGuid. A cached entry is reused only while its entity's Timestamp
 * bytes equal those of the source. Each call returns a DeepClone of the cached aggregate rather
 * than the cached instance, and the reverse direction rebuilds memberships and user roles on the
 * entity held by the aggregate.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.Entity;
using System.Linq;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
    public class SecurityEntityTranslator : BaseEntityTranslator, IEntityTranslator
    {
        #region IEntityTranslator Members

        /// <summary>
        /// IsAssignableFrom lets subtypes match, so Group and User qualify through ISecurityEntity.
        /// </summary>
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            if ((typeof(SecurityEntityAggregate).IsAssignableFrom(targetType) && typeof(ISecurityEntity).IsAssignableFrom(sourceType)) ||
                (typeof(ISecurityEntity).IsAssignableFrom(targetType) && typeof(SecurityEntityAggregate).IsAssignableFrom(sourceType)))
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
            if (typeof(SecurityEntityAggregate).IsAssignableFrom(targetType))
            {
                var se = (ISecurityEntity)source;
                var seDataCache = this.CacheService.GetCache<Guid, SecurityEntityAggregate>("LANBEREX.ProfileService::SecurityEntityAggregate");

                // The lookup, the rebuild and the cache add all run inside the dependency context,
                // which is disposed when the block ends.
                using (this.CacheService.GetDependencyContext())
                {
                    var seData = seDataCache[se.SecurityGuid];
                    // A missing entry or a timestamp mismatch forces a rebuild. For example, if
                    // the cached entity's Timestamp bytes differ from the source's, a fresh
                    // aggregate is built and added under the same key.
                    if (seData == null ||
                        !EntityUtils.TimestampEquals(EntityUtils.GetProperty<byte[]>(seData.SecurityEntity, "Timestamp"), EntityUtils.GetProperty<byte[]>(se, "Timestamp")))
                    {
                        seData = new SecurityEntityAggregate
                                     {
                                         SecurityEntity = EntityUtils.DeepClone(se),
                                         MemberOf =
                                             se.MemberOf.Select(ms => EntityUtils.Clone(ms.Group)).ToList()
                                     };

                        if (se is Group)
                        {
                            // Each membership becomes a clone of its member group or, failing
                            // that, its member user. A membership with neither gives a null
                            // element in Members.
                            seData.Members =
                                ((Group) se).Members.Select(gm =>
                                                                {
                                                                    if (gm.MemberGroup != null)
                                                                    {
                                                                        return
                                                                            (ISecurityEntity)EntityUtils.Clone(gm.MemberGroup);
                                                                    }
                                                                    if (gm.MemberUser != null)
                                                                    {
                                                                        return (ISecurityEntity)EntityUtils.Clone(gm.MemberUser);
                                                                    }
                                                                    return null;
                                                                }).ToArray();
                        }
                        else if (se is User)
                        {
                            // RoleIDs and RoleNames come from the same UserRoles sequence, so
                            // index i in both arrays describes the same role.
                            seData.RoleIDs =
                                ((User) se).UserRoles.Select(ur => ur.Role.RoleID).ToArray();
                            seData.RoleNames =
                                ((User) se).UserRoles.Select(ur => ur.Role.RoleName).ToArray();
                        }

                        seDataCache.Add(se.SecurityGuid, seData);
                    }

                    var result = EntityUtils.DeepClone(seData);

                    return result;
                }
            }
            else if (typeof (ISecurityEntity).IsAssignableFrom(targetType))
            {
                var se = (SecurityEntityAggregate)source;
                var r = se.SecurityEntity;
                // MemberOf is rebuilt from new memberships that carry only the Group, replacing
                // the entity's previous list.
                r.MemberOf = se.MemberOf.Select(g => new GroupMembership {Group = g}).ToList();

                if (r is Group)
                {
                    var gr = (Group)r;
                    if(se.Members != null)
                    {
                        // The as-casts leave exactly one of MemberUser and MemberGroup set for a
                        // user or a group, and both null for any other entry.
                        gr.Members.Assign(se.Members.Select(en =>new GroupMembership {MemberUser = en as User, MemberGroup = en as Group}));
                    }
                }
                else if (r is User)
                {
                    var u = (User) r;
                    // Roles are restored only when both lists exist and their counts match. IDs
                    // [1, 2] with names ["A", "B"] give two UserRoles, while 2 IDs against 3 names
                    // leave UserRoles untouched.
                    if(se.RoleIDs != null && se.RoleNames != null && se.RoleIDs.Count == se.RoleNames.Count)
                    {
                        u.UserRoles.Assign(se.RoleIDs.Zip(se.RoleNames, (id, name) => new UserRole {RoleID = id, Role = new Role { RoleID = id, RoleName = name}}));
                    }
                }

                return r;
            }

            throw new EntityTranslatorException("No translator available");
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget) Translate(service, typeof (TTarget), source);
        }

        #endregion
    }
}
