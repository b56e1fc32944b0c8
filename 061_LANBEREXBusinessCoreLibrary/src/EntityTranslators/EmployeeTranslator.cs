/*
 * Converts between Employee and two aggregate forms, EmployeeAggregate and
 * EmployeeSimpleAggregate, in both directions. CanTranslate accepts exactly these four type pairs.
 * Translate picks a branch from the target type and, when building an Employee, also from the
 * runtime type of the source. The Employee-building branches complete the Employee carried inside
 * the aggregate: the nested entity goes through the service, and user, group, role and billing
 * grade objects are rebuilt from the aggregate's flat fields. The aggregate-building branches keep
 * results in a cache keyed by EmployeeID and rebuild an entry when the employee's timestamp no
 * longer matches. They return EntityUtils.DeepClone of the entry.
 */
using System;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.Entity;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.BusinessCore.Interface.DataTypes;

namespace LANBEREX.BusinessCore.Library.EntityTranslators
{
    public class EmployeeTranslator : BaseEntityTranslator, IEntityTranslator
    {
        /// <summary>
        /// Each check accepts one direction of one pair, so their order does not matter.
        /// IsAssignableFrom lets subclasses of either type qualify too.
        /// </summary>
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            if ((typeof(Employee).IsAssignableFrom(targetType)) &&
                (typeof(EmployeeAggregate).IsAssignableFrom(sourceType)))
                return true;

            if ((typeof(EmployeeAggregate).IsAssignableFrom(targetType)) &&
               (typeof(Employee).IsAssignableFrom(sourceType)))
                return true;

            if ((typeof(Employee).IsAssignableFrom(targetType)) &&
                (typeof(EmployeeSimpleAggregate).IsAssignableFrom(sourceType)))
                return true;

            if ((typeof(EmployeeSimpleAggregate).IsAssignableFrom(targetType)) &&
                (typeof(Employee).IsAssignableFrom(sourceType)))
                return true;

            return false;
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        /// <summary>
        /// Only the first two branches look at the source's runtime type. The last two choose on
        /// targetType alone and then cast source to Employee, so any other source there throws
        /// InvalidCastException. A target that matches no branch throws EntityTranslatorException.
        /// </summary>
        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            if ((typeof(Employee).IsAssignableFrom(targetType)) &&
                (source is EmployeeAggregate))
            {
                // The aggregate's own Employee is completed and returned; no new Employee is
                // constructed here.
                var empAgg = (EmployeeAggregate)source;
                var emp = empAgg.Employee;

                // The user is attached only when both the entity and a UserID are present, because
                // the User hangs off the emp.Entity that was set just before.
                if (empAgg.Entity != null)
                {
                    emp.Entity = service.Translate<Entity>(empAgg.Entity);
                    if (empAgg.UserID != null)
                    {
                        // The User is rebuilt from the aggregate's flat fields. UserID is nullable
                        // in the aggregate and is unwrapped with .Value only after the null check.
                        emp.Entity.User = new User
                        {
                            UserID = empAgg.UserID.Value,
                            UserName = empAgg.UserName,
                            SecurityGuid = empAgg.SecurityGuid,
                            Inactive = empAgg.UserInactive,
                            EmailID = empAgg.EmailID
                        };
                        // Each group name becomes a GroupMembership holding a Group with only
                        // GroupName filled in. Role names below are turned into UserRole and Role
                        // objects the same way.
                        if (empAgg.GroupNames != null)
                        {
                            emp.Entity.User.MemberOf.AddRange(empAgg.GroupNames.Select(n => new GroupMembership
                            {
                                Group = new Group
                                {
                                    GroupName = n
                                }
                            }));
                        }
                        if (empAgg.RoleNames != null)
                        {
                            emp.Entity.User.UserRoles.AddRange(empAgg.RoleNames.Select(n => new UserRole
                            {
                                Role = new Role
                                {
                                    RoleName = n
                                }
                            }));
                        }
                    }
                }

                return emp;
            }
            else if ((typeof(Employee).IsAssignableFrom(targetType)) &&
                    (source is EmployeeSimpleAggregate))
            {
                // Follows the same steps as the branch above, except that the entity is read from
                // EntityAggregate and billing grades are restored as well.
                var empAgg = (EmployeeSimpleAggregate)source;
                var emp = empAgg.Employee;

                if (empAgg.EntityAggregate != null)
                {
                    emp.Entity = service.Translate<Entity>(empAgg.EntityAggregate);
                }

                // This check is not nested under the entity check, unlike in the branch above.
                // With a UserID but no EntityAggregate, the User is therefore attached to whatever
                // Entity the Employee already carries.
                if (empAgg.UserID != null)
                {
                    emp.Entity.User = new User
                    {
                        UserID = empAgg.UserID.Value,
                        UserName = empAgg.UserName,
                        SecurityGuid = empAgg.SecurityGuid,
                        Inactive = empAgg.UserInactive,
                        EmailID = empAgg.EmailID
                    };

                    if (empAgg.GroupNames != null)
                    {
                        emp.Entity.User.MemberOf.AddRange(empAgg.GroupNames.Select(n => new GroupMembership
                        {
                            Group = new Group
                            {
                                GroupName = n
                            }
                        }));
                    }

                    if (empAgg.RoleNames != null)
                    {
                        emp.Entity.User.UserRoles.AddRange(empAgg.RoleNames.Select(n => new UserRole
                        {
                            Role = new Role
                            {
                                RoleName = n
                            }
                        }));
                    }

                    // Each BillingGradeAggregate becomes an EmployeeBillingGrade, linked by the
                    // employee's ID and the grade ID, with a stub BillingGrade holding the ID,
                    // name and IsDeleted. IsDeleted is copied onto both objects. A null or empty
                    // array adds nothing.
                    if (empAgg.EmployeeGradeAggregate != null &&  empAgg.EmployeeGradeAggregate.Length > 0)
                    {
                        emp.EmployeeBillingGrades.AddRange(empAgg.EmployeeGradeAggregate.Select(bg => new EmployeeBillingGrade
                        {
                            EmployeeID = empAgg.Employee.EmployeeID,
                            BillingGradeID = bg.ID,
                            EffectiveFrom = bg.EffectiveFrom,
                            BillingGrade = new BillingGrade
                            {
                                BillingGradeID = bg.ID,
                                BillingGradeName = bg.Name,
                                IsDeleted = bg.IsDeleted
                            },
                            IsDeleted = bg.IsDeleted
                        }));
                    }
                }
                return emp;
            }
            else if (typeof(EmployeeAggregate).IsAssignableFrom(targetType))
            {
                // The source is cast without a check; CanTranslate pairs this target only with
                // Employee.
                var emp = (Employee)source;

                var cache = CacheService.GetCache<long, EmployeeAggregate>("LANBEREX.BusinessCoreService::GetEmployee");
                using (CacheService.GetDependencyContext())
                {
                    var res = cache[emp.EmployeeID];
                    // A cached entry is reused only when its stored employee has the same
                    // timestamp as the incoming one. For example, an entry for EmployeeID 42 built
                    // from timestamp T1 is rebuilt and added again when that employee arrives with
                    // T2.
                    if (res == null || !EntityUtils.TimestampEquals(res.Employee.Timestamp, emp.Timestamp))
                    {
                        // The stored employee is a copy made with EntityUtils.Clone rather than
                        // the caller's object.
                        res = new EmployeeAggregate()
                        {
                            Employee = EntityUtils.Clone(emp),
                        };
                        if (emp.Entity != null)
                        {
                            res.Entity = service.Translate<EntityAggregate>(emp.Entity);
                            if (emp.Entity.User != null)
                            {
                                // User data is flattened here. The nullable UserID is unwrapped
                                // with .Value, and groups and roles shrink to arrays of their
                                // names, which the Employee-building branches turn back into stub
                                // objects.
                                res.UserID = emp.Entity.UserID.Value;
                                res.UserName = emp.Entity.User.UserName;
                                res.EmailID = emp.Entity.User.EmailID;
                                res.GroupNames = emp.Entity.User.MemberOf.Select(g => g.Group.GroupName).ToArray();
                                res.RoleNames = emp.Entity.User.UserRoles.Select(g => g.Role.RoleName).ToArray();
                                res.SecurityGuid = emp.Entity.User.SecurityGuid;
                                res.UserInactive = emp.Entity.User.Inactive;
                            }
                        }

                        cache.Add(emp.EmployeeID, res);
                    }

                    // Callers receive EntityUtils.DeepClone of the cached aggregate and never the
                    // cached instance itself.
                    return EntityUtils.DeepClone(res);
                }
            }
            else if (typeof(EmployeeSimpleAggregate).IsAssignableFrom(targetType))
            {
                var emp = (Employee)source;

                // Works like the branch above, but with its own cache and an EntitySimpleAggregate
                // for the entity, and it also carries the billing grades.
                var cache = CacheService.GetCache<long, EmployeeSimpleAggregate>("LANBEREX.BusinessCoreService::EmployeeSimpleAggregate");
                using (CacheService.GetDependencyContext())
                {
                    var res = cache[emp.EmployeeID];
                    if (res == null || !EntityUtils.TimestampEquals(res.Employee.Timestamp, emp.Timestamp))
                    {
                        res = new EmployeeSimpleAggregate()
                        {
                            Employee = EntityUtils.Clone(emp),
                        };
                        if (emp.Entity != null)
                        {
                            res.EntityAggregate = service.Translate<EntitySimpleAggregate>(emp.Entity);
                            if (emp.Entity.User != null)
                            {
                                res.UserID = emp.Entity.UserID.Value;
                                res.UserName = emp.Entity.User.UserName;
                                res.EmailID = emp.Entity.User.EmailID;
                                res.GroupNames = emp.Entity.User.MemberOf.Select(g => g.Group.GroupName).ToArray();
                                res.RoleNames = emp.Entity.User.UserRoles.Select(g => g.Role.RoleName).ToArray();
                                res.SecurityGuid = emp.Entity.User.SecurityGuid;
                                res.UserInactive = emp.Entity.User.Inactive;
                            }
                        }

                        // Each billing grade keeps its ID, effective date and deleted flag. Its
                        // name comes from the linked BillingGrade, which must be loaded for this
                        // projection to run.
                        if (emp.EmployeeBillingGrades != null)
                        {
                            res.EmployeeGradeAggregate =
                                emp.EmployeeBillingGrades.Select(ebg => new BillingGradeAggregate
                                                                            {
                                                                                ID = ebg.BillingGradeID,
                                                                                Name = ebg.BillingGrade.BillingGradeName,
                                                                                EffectiveFrom = ebg.EffectiveFrom,
                                                                                IsDeleted = ebg.IsDeleted
                                                                            }).ToArray();
                        }

                        cache.Add(emp.EmployeeID, res);
                    }

                    return EntityUtils.DeepClone(res);
                }
            }
            else
                throw new EntityTranslatorException();
        }

        /// <summary>
        /// Typed wrapper over the object result. A mismatched TTarget fails with
        /// InvalidCastException only after the translation has already run.
        /// </summary>
        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}
