/*
 * Converts matter data between the domain Matter entity and its service-contract aggregate forms,
 * handing every nested object (client, employees, associates, property values, labels) to the
 * translator service passed in. CanTranslate reports which type pairs are accepted. Translate
 * picks a branch from the requested target type and the runtime type of the source, and throws
 * EntityTranslatorException when no branch matches. Results built from a Matter are cached per
 * MatterID and rebuilt only when timestamps show the cached copy is stale. Results built from an
 * aggregate are written into the Matter object the aggregate carries, and that same instance is
 * returned.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.Entity;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using System.Collections.Generic;

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
    /// <summary>
    /// Entity translator class for Matter.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Required by design.")]
    public class MatterTranslator : BaseEntityTranslator, IEntityTranslator
    {
        /// <summary>
        /// Determines whether this translator can translate to the specified type
        /// from the specified source type.
        /// </summary>
        /// <param name="targetType">The target type.</param>
        /// <param name="sourceType">The source type.</param>
        /// <returns>
        ///   <c>true</c> if this instance can translate the specified target type; otherwise, <c>false</c>.
        /// </returns>
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            // The accepted pairs run in both directions, and IsAssignableFrom also admits
            // subclasses. For example, a target type derived from Matter with a MatterAggregate
            // source returns true.
            if ((typeof(Matter).IsAssignableFrom(targetType) && typeof(MatterAggregate).IsAssignableFrom(sourceType))
                || (typeof(MatterAggregate).IsAssignableFrom(targetType) && typeof(Matter).IsAssignableFrom(sourceType))
                || (typeof(MatterSimpleAggregate).IsAssignableFrom(targetType) && typeof(Matter).IsAssignableFrom(sourceType))
                || (typeof(Matter).IsAssignableFrom(targetType) && typeof(MatterSimpleAggregate).IsAssignableFrom(sourceType))
                || (typeof(MatterPagedList).IsAssignableFrom(targetType) && typeof(IEnumerable<Matter>).IsAssignableFrom(sourceType))
                || (typeof(IEnumerable<Matter>).IsAssignableFrom(targetType) && typeof(MatterPagedList).IsAssignableFrom(sourceType))
               )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether this translator can translate to the specified target type
        /// from the specified source type.
        /// </summary>
        /// <typeparam name="TTarget">The target type.</typeparam>
        /// <typeparam name="TSource">The source type.</typeparam>
        /// <returns>
        ///   <c>true</c> if this instance can translate the specified target type; otherwise, <c>false</c>.
        /// </returns>
        public bool CanTranslate<TTarget, TSource>()
        {
            // Forwards to the Type-based overload, so both overloads always agree on which pairs
            // are accepted.
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        /// <summary>
        /// Translates the specific instance to the specified target type.
        /// </summary>
        /// <param name="service">The translator service.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="source">The source object.</param>
        /// <returns></returns>
        /// <exception cref="EntityTranslatorException">Thrown when the type is not supported.</exception>
        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // The target is tested with IsAssignableFrom, but the source is tested with its
            // runtime type through "is", so a null source never matches this or any later branch.
            if (typeof(Matter).IsAssignableFrom(targetType) && source is MatterAggregate)
            {   // Create Matter from MatterAggregate
                var matterAggregate = (MatterAggregate)source;
                // The Matter held by the aggregate is modified in place and returned, so the
                // caller gets the aggregate's own object back rather than a new one.
                var matter = matterAggregate.Matter;
                // Division is only overwritten when the aggregate supplies one; a null division
                // leaves whatever the matter already holds.
                if (matterAggregate.Division != null)
                {
                    matter.Division = matterAggregate.Division;
                }
                // Unlike Division, Client is cleared to null when the aggregate carries no client.
                matter.Client = (matterAggregate.Client == null) ? null : service.Translate<Client>(matterAggregate.Client);
                // Each translated child gets a back-reference to this matter and its MatterID so
                // the rebuilt collection points at the returned entity. Employees, Associates and
                // Properties must be non-null here, or Select throws ArgumentNullException.
                matter.EmployeeMatters.Assign(matterAggregate.Employees.Select(ema =>
                                                                                   {
                                                                                       var em = service.Translate<EmployeeMatter>(ema);
                                                                                       em.Matter = matter;
                                                                                       em.MatterID = matter.MatterID;
                                                                                       return em;
                                                                               }));
                matter.MatterAssociates.Assign(matterAggregate.Associates.Select(maa =>
                                                                                     {
                                                                                         var ma = service.Translate<MatterAssociate>(maa);
                                                                                         ma.Matter = matter;
                                                                                         ma.MatterID = matter.MatterID;
                                                                                         return ma;
                                                                                 }));
                matter.MatterPropertyValues.Assign(matterAggregate.Properties.Select(pva =>
                                                                                         {
                                                                                             var mpv = service.Translate<MatterPropertyValue>(pva);
                                                                                             mpv.Matter = matter;
                                                                                             mpv.MatterID = matter.MatterID;
                                                                                             // PropertyID is copied from the source aggregate
                                                                                             // after translation, so the entity always ends up
                                                                                             // with the aggregate's property id.
                                                                                             mpv.PropertyID = pva.PropertyID;
                                                                                             return mpv;
                                                                                     }));
                // Notifications are assigned as given, with no translation and no back-reference
                // set.
                matter.MatterNotifications.Assign(matterAggregate.Notifications);
                // Labels are only replaced when the aggregate has at least one; a null or empty
                // label array leaves the matter's existing labels untouched. A missing set is
                // created first so Assign has a target.
                if(matterAggregate.MatterLabels != null && matterAggregate.MatterLabels.Length > 0)
                {
                    if (matter.MatterLabels == null)
                    {
                        matter.MatterLabels= new ObservableSet<MatterLabel>();
                    }
                    matter.MatterLabels.Assign(matterAggregate.MatterLabels.Select(cl =>
                    {
                        var ccl = service.Translate<MatterLabel>(cl);
                        return ccl;
                    }));
                }
                return matter;
            }
            
            if (typeof(MatterAggregate).IsAssignableFrom(targetType) && source is Matter)
            {   // Create MatterAggregate from Matter
                var matter = (Matter)source;
                // The cache is looked up by name and keyed by MatterID, so any caller using the
                // same name reads and writes the same entries.
                var cacheManager = CacheService.GetCache<long, MatterAggregate>("LANBEREX.BusinessCoreService::GetMatter");
                // Lookup, rebuild and insert all run inside the dependency context returned by
                // CacheService, which is disposed when the block exits.
                using (CacheService.GetDependencyContext())
                {
                    var matterAggregate = cacheManager[matter.MatterID];
                    // A cached aggregate is reused only when its Matter timestamp equals the
                    // source's. For example, if the cached entry holds an older timestamp than the
                    // incoming matter, the aggregate is rebuilt and stored again under the same
                    // MatterID.
                    if (matterAggregate == null ||
                        !EntityUtils.TimestampEquals(matterAggregate.Matter.Timestamp, matter.Timestamp))
                    {
                        // Every child collection is translated item by item into arrays. Client is
                        // translated only when present, so the aggregate's Client stays null for a
                        // matter without one.
                        matterAggregate = new MatterAggregate
                                              {
                                                  Matter = EntityUtils.Clone(matter),
                                                  Division = EntityUtils.Clone(matter.Division),
                                                  Client = (matter.Client == null) ? null : service.Translate<ClientAggregate>(matter.Client),
                                                  Employees = matter.EmployeeMatters.Select(em => service.Translate<EmployeeMatterAggregate>(em)).ToArray(),
                                                  Associates = matter.MatterAssociates.Select(ma => service.Translate<MatterAssociateAggregate>(ma)).ToArray(),
                          Properties = matter.MatterPropertyValues.Select(mpv => service.Translate<PropertyValueSimpleAggregate>(mpv)).ToArray(),
                                                  Notifications = matter.MatterNotifications.Select(mn => EntityUtils.Clone(mn)).ToArray()
                                              };
                        cacheManager.Add(matterAggregate.Matter.MatterID, matterAggregate);
                    }

                    // This branch returns the cached instance itself.
                    return matterAggregate;
                }
            }
            
            if(typeof(MatterSimpleAggregate).IsAssignableFrom(targetType) && source is Matter)
            {   // Create MatterSimpleAggregate from Matter
                var matter = (Matter)source;
                // This branch uses a separate cache from the full aggregate, so the short and full
                // forms of the same MatterID never overwrite each other.
                var cacheManager = CacheService.GetCache<long, MatterSimpleAggregate>("LANBEREX.BusinessCoreService::MatterSimpleAggregate");
                using (CacheService.GetDependencyContext())
                {
                    var matterAggregate = cacheManager[matter.MatterID];
                    // The short form is rebuilt when either the matter's timestamp or its client's
                    // timestamp differs from the cached copy, so a client change alone refreshes
                    // the cached entry. Client timestamps are compared only when both sides have a
                    // client; a client present on one side only also refreshes the entry.
                    if (matterAggregate == null ||
                        !EntityUtils.TimestampEquals(matterAggregate.Matter.Timestamp, matter.Timestamp) || (matter.Client == null) != (matterAggregate.Client == null) || (matter.Client != null && !EntityUtils.TimestampEquals(matterAggregate.Client.Client.Timestamp, matter.Client.Timestamp)))
                    {
                        // Client is handed to the service even when the matter has none, so the
                        // result for a missing client depends on how the service handles a null
                        // source.
                        matterAggregate = new MatterSimpleAggregate
                        {
                            Matter = EntityUtils.Clone(matter),
                            Division = EntityUtils.Clone(matter.Division),
                            Client = service.Translate<ClientSimpleAggregate>(matter.Client),
                        };
                          
                          // Only a subset of children is carried into the short form. Associates
                          // are kept when their type id is 17 or 21, or when their name matches
                          // one of the two statement-recipient names. Properties are kept only for
                          // the listed ids, and employees only for association types 13 to 16.
                          // MatterLabels stays null when the matter has no label set.
                          matterAggregate.MatterAssociates = matter.MatterAssociates.Where(ma => ma.AssociationTypeID == 17/*Client*/ || ma.AssociationTypeID == 21/*Client Designee*/  || ma.AssociationName == "Trust Statement Recipient" || ma.AssociationName == "CMA Statement Recipient").Select(msa => service.Translate<MatterAssociateAggregate>(msa)).ToArray();
                          matterAggregate.Properties = matter.MatterPropertyValues.Where(mpv => mpv.PropertyID == 9 || mpv.PropertyID == 8 /*File Reference #*/ || mpv.PropertyID == 11 /*Confidentiality Level*/ || mpv.PropertyID == 13/*ResponsibleOffice*/ || mpv.PropertyID == 12/*Practice Area*/ || mpv.PropertyID == 2007).Select(mpv => service.Translate<PropertyValueSimpleAggregate>(mpv)).ToArray();
                          matterAggregate.Employees= matter.EmployeeMatters.Where(em => em.AssociationTypeID == 13 || em.AssociationTypeID == 15 || em.AssociationTypeID == 14 || em.AssociationTypeID == 16).Select(em => service.Translate<EmployeeMatterAggregate>(em)).ToArray();
                          matterAggregate.MatterLabels = matter.MatterLabels?.Select(cl => service.Translate<MatterLabelAggregate>(cl)).ToArray();
                        cacheManager.Add(matterAggregate.Matter.MatterID, matterAggregate);
                    }
                      // Notifications are attached after the staleness check on every call, from
                      // the current source. Changing notifications alone therefore never forces a
                      // rebuild, and this assignment also updates the cached instance.
                      matterAggregate.Matter.MatterNotifications = matter.MatterNotifications;
                      // Unlike the full-aggregate branch, the caller receives the result of
                      // EntityUtils.DeepClone rather than the cached object itself.
                      return EntityUtils.DeepClone(matterAggregate);
                }
            }
            // Inbound from the short form: the aggregate's Matter is again modified in place and
            // returned.
            if (typeof(Matter).IsAssignableFrom(targetType) && source is MatterSimpleAggregate)
            {   // Create Matter from MatterSimpleAggregate
                var matterAggregate = (MatterSimpleAggregate)source;
                var matter = matterAggregate.Matter;
                // Division is always overwritten here, so a null division in the short form clears
                // the matter's division.
                matter.Division = matterAggregate.Division;
                // Client is only replaced when the short form carries one; a null client keeps the
                // existing value.
                if(matterAggregate.Client != null) matter.Client = service.Translate<Client>(matterAggregate.Client);
                // Property values are replaced only when the array is present, and no
                // back-reference or PropertyID is set here, unlike the full-aggregate branch.
                if (matterAggregate.Properties != null)
                    matter.MatterPropertyValues.Assign(matterAggregate.Properties.Select(pa =>
                                                                                     {
                                                                                         var mpv = service.Translate<MatterPropertyValue>(pa);
                                                                                         return mpv;
                                                                                     }));
                // Employees are replaced only when both the matter's collection and the
                // aggregate's array exist.
                if(matter.EmployeeMatters != null && matterAggregate.Employees != null)
                    matter.EmployeeMatters.Assign(matterAggregate.Employees.Select(ema =>
                                                                                   {
                                                                                       var em = service.Translate<EmployeeMatter>(ema);
                                                                                       return em;
                                                                               }));
                // Associates are merged rather than replaced. Each translated associate is added
                // only if the set does not already contain it, so associates the short form
                // filtered out stay on the matter.
                if (matterAggregate.MatterAssociates != null)
                    foreach (var ma in matterAggregate.MatterAssociates.Select(ma => service.Translate<MatterAssociate>(ma)))
                    {
                        if(!matter.MatterAssociates.Contains(ma))
                        matter.MatterAssociates.Add(ma);
                    }

                // Same rule as the full-aggregate branch: labels are only replaced when at least
                // one is supplied.
                if (matterAggregate.MatterLabels != null && matterAggregate.MatterLabels.Length > 0)
                {
                    if (matter.MatterLabels == null)
                    {
                        matter.MatterLabels = new ObservableSet<MatterLabel>();
                    }
                    matter.MatterLabels.Assign(matterAggregate.MatterLabels.Select(cl =>
                    {
                        var ccl = service.Translate<MatterLabel>(cl);
                        return ccl;
                    }));
                }
                return matter;
            }
            
            
            // Reached for any target and source pair not handled above, including any null source.
            throw new EntityTranslatorException("Unsupported target type.");
        }

        private ObservableSet<MatterLabel> GetMatterLabelsFromId(string labelIDs)
        {
            ObservableSet<MatterLabel> matterLabels = new ObservableSet<MatterLabel>();
            var ids = labelIDs.Split(',').Select(lb => long.Parse(lb)).ToArray();
            return matterLabels;
        }

        /// <summary>
        /// Translates the specific instance to the specified target type.
        /// </summary>
        /// <typeparam name="TTarget">The target type to translate to.</typeparam>
        /// <param name="service">The translator service.</param>
        /// <param name="source">The source object.</param>
        /// <returns></returns>
        /// <exception cref="EntityTranslatorException">Thrown when the type is not supported.</exception>
        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            // The exception from the untyped overload propagates unchanged. The cast succeeds when
            // the branch taken returns an instance of TTarget.
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}
