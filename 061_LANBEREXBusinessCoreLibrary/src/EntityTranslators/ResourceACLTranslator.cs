/*
 * Converts resource ACLs, security-template ACLs and their entries between domain entities and
 * service-contract aggregates. CanTranslate accepts six target/source pairs, but Translate picks a
 * branch from the target type alone and then casts the source. A source of the wrong type
 * therefore fails with InvalidCastException rather than EntityTranslatorException.
 * Entity-to-aggregate branches pass the ACL and each entry through EntityUtils.Clone.
 * Aggregate-to-entity branches return the ACL object held by the aggregate, with its entry
 * collection filled by Assign, and the entry branches map resource entries and template entries
 * field by field.
 */
using System;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
    public class ResourceACLTranslator : IEntityTranslator
    {
        #region IEntityTranslator Members

        /// <summary>
        /// Subtypes match too because of IsAssignableFrom; every other pair returns false.
        /// </summary>
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            if (typeof(ResourceACLAggregate).IsAssignableFrom(targetType) && typeof(ResourceACL).IsAssignableFrom(sourceType))
            {
                return true;
            }
            else if (typeof(ResourceACL).IsAssignableFrom(targetType) && typeof(ResourceACLAggregate).IsAssignableFrom(sourceType))
            {
                return true;
            }
            else if (typeof(ResourceACLEntry).IsAssignableFrom(targetType) && typeof(SecurityTemplateACLEntry).IsAssignableFrom(sourceType))
            {
                return true;
            }
            else if (typeof(SecurityTemplateACLEntry).IsAssignableFrom(targetType) && typeof(ResourceACLEntry).IsAssignableFrom(sourceType))
            {
                return true;
            }
            else if (typeof(SecurityTemplateACLAggregate).IsAssignableFrom(targetType) && typeof(SecurityTemplateACL).IsAssignableFrom(sourceType))
            {
                return true;
            }
            else if (typeof(SecurityTemplateACL).IsAssignableFrom(targetType) && typeof(SecurityTemplateACLAggregate).IsAssignableFrom(sourceType))
            {
                return true;
            }
            return false;
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof (TTarget), typeof (TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            if (typeof(ResourceACLAggregate).IsAssignableFrom(targetType))
            {
                var acl = (ResourceACL)source;
                // ResourceACLEntries must be non-null; an empty collection gives an empty Entries
                // list.
                return new ResourceACLAggregate
                           {
                               ResourceACL = EntityUtils.Clone(acl),
                               Entries =
                                   acl.ResourceACLEntries.Select(EntityUtils.Clone).ToList()
                           };
            }
            else if (typeof(ResourceACL).IsAssignableFrom(targetType))
            {
                var aclData = (ResourceACLAggregate)source;
                var acl = aclData.ResourceACL;
                // The aggregate's own ResourceACL instance is changed and returned; no new ACL is
                // created.
                acl.ResourceACLEntries.Assign(aclData.Entries);

                return acl;
            }
            else if (typeof(ResourceACLEntry).IsAssignableFrom(targetType))
            {
                // Template entries become resource entries, and ACLEntryID is carried over in this
                // direction.
                var entry = (SecurityTemplateACLEntry)source;

                return new ResourceACLEntry
                           {
                               ACLEntryID = entry.ACLEntryID,
                               ACLGuid = entry.ACLGuid,
                               Granted = entry.Granted,
                               Permissions = entry.Permissions,
                               SecurityGuid = entry.SecurityGuid.Value
                           };
            }
            else if (typeof(SecurityTemplateACLEntry).IsAssignableFrom(targetType))
            {
                var entry = (ResourceACLEntry)source;

                // This direction leaves ACLEntryID unset and writes an empty Attribute, so a round
                // trip that starts from a resource entry does not keep its ID.
                return new SecurityTemplateACLEntry
                           {
                               ACLGuid = entry.ACLGuid,
                               Attribute = string.Empty,
                               Granted = entry.Granted,
                               Permissions = entry.Permissions,
                               SecurityGuid = entry.SecurityGuid
                           };
            }
            else if (typeof(SecurityTemplateACLAggregate).IsAssignableFrom(targetType))
            {
                var acl = (SecurityTemplateACL) source;
                // Along with the cloned ACL and entries, the aggregate copies the ACL guid and
                // exposes SecurityTemplateName as ResourceName. HasPermissions comes from the
                // entry count: 0 entries give false, and 1 or more give true.
                return new SecurityTemplateACLAggregate
                           {
                               SecurityTemplateACL = EntityUtils.Clone(acl),
                               Entries =
                                   acl.SecurityTemplateACLEntries.Select(EntityUtils.Clone).ToList(),
                               ACLGuid = acl.ACLGuid,
                               ResourceName = acl.SecurityTemplateName,
                               HasPermissions = acl.SecurityTemplateACLEntries.Count > 0
                           };
            }
            else if (typeof (SecurityTemplateACL).IsAssignableFrom(targetType))
            {
                var aclData = (SecurityTemplateACLAggregate) source;
                var acl = aclData.SecurityTemplateACL;
                acl.SecurityTemplateACLEntries.Assign(aclData.Entries);

                return acl;
            }

            // Thrown only when the target type matches none of the six branches.
            throw new EntityTranslatorException();
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget) Translate(service, typeof (TTarget), source);
        }

        #endregion
    }
}
