/*
 * Converts between an ApprovalTask entity and an ApprovalTaskAggregate in both directions. The
 * aggregate exposes the task's job, step, requester and ACL as separate members, and the approver
 * as an EmployeeSimpleAggregate. The approver conversion is passed to the translator service in
 * each direction, while the other members are moved across directly.
 */
using System;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using System.Linq;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class ApprovalTaskTranslator : IEntityTranslator
    {
        #region ITranslator Members

        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return ((typeof (ApprovalTaskAggregate).IsAssignableFrom(targetType)
                     && typeof (ApprovalTask).IsAssignableFrom(sourceType))
                    || (typeof (ApprovalTask).IsAssignableFrom(targetType)
                        && typeof (ApprovalTaskAggregate).IsAssignableFrom(sourceType)));
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof (TTarget), typeof (TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // Only the target type is tested here; the source is cast directly, so a source that
            // is not an ApprovalTask throws at the cast.
            if (typeof (ApprovalTaskAggregate).IsAssignableFrom(targetType))
            {
                var sourceTask = (ApprovalTask) source;

                // A null ACL passes through as null. Otherwise the aggregate gets the result of
                // Clone, with its entry list reassigned from Clone of each original entry, rather
                // than the task's own ACL object.
                var clonedAcl = sourceTask.ACL;
                if (sourceTask.ACL != null)
                {
                    clonedAcl = sourceTask.ACL.Clone();
                    clonedAcl.ResourceACLEntries.Assign(sourceTask.ACL.ResourceACLEntries.Select(EntityUtils.Clone).ToList());
                }

                // The task itself is placed in the aggregate as is, so the aggregate and the
                // source refer to the same task object.
                return new ApprovalTaskAggregate
                           {
                               ApprovalTask = sourceTask,
                               ApprovalJob = sourceTask.ApprovalJob,
                               ApprovalStep = sourceTask.ApprovalStep,
                               Approver = sourceTask.Approver != null ? service.Translate<EmployeeSimpleAggregate>(sourceTask.Approver) : null,
                               RequestedBy = sourceTask.RequestedBy,
                               AssigneeACL = clonedAcl
                           };
            }

            if (typeof (ApprovalTask).IsAssignableFrom(targetType))
            {
                var sourceAggregate = (ApprovalTaskAggregate) source;
                // The aggregate's task is updated in place and returned. Its step, job, approver,
                // ACL and requester are each overwritten, including with null when the aggregate
                // member is null.
                var approvalTask = sourceAggregate.ApprovalTask;

                approvalTask.ApprovalStep = sourceAggregate.ApprovalStep;
                approvalTask.ApprovalJob = sourceAggregate.ApprovalJob;

                approvalTask.Approver = sourceAggregate.Approver != null ? service.Translate<Employee>(sourceAggregate.Approver) : null;

                approvalTask.ACL = sourceAggregate.AssigneeACL;

                approvalTask.RequestedBy = sourceAggregate.RequestedBy;

                return approvalTask;
            }

            throw new EntityTranslatorException("Translation not supported");
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget) Translate(service, typeof (TTarget), source);
        }

        #endregion
    }
}
