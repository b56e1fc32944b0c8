/*
 * Converts single work item entries to and from their aggregates, and whole entry sets to and from
 * a normalized WorkItemEntryList. Packing a set pulls the distinct employees, matters, task types
 * and billing stages into their own lists, translating employees and matters through the service;
 * unpacking builds id-keyed lookups and re-links each entry to them. Translate picks its branch by
 * target type alone and casts the source unchecked, so callers should confirm the pair with
 * CanTranslate first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    public class WorkItemEntryTranslator : IEntityTranslator
    {

        #region IEntityTranslator Members

        public bool CanTranslate(Type targetType, Type sourceType)
        {
            return
                (
                    typeof(WorkItemEntry).IsAssignableFrom(targetType) &&
                    typeof(WorkItemEntryAggregate).IsAssignableFrom(sourceType)
                )
                ||
                (
                    typeof(WorkItemEntryAggregate).IsAssignableFrom(targetType) &&
                    typeof(WorkItemEntry).IsAssignableFrom(sourceType)
                )
                ||
                (
                    typeof(WorkItemEntryList).IsAssignableFrom(targetType) &&
                    typeof(IEnumerable<WorkItemEntry>).IsAssignableFrom(sourceType)
                )
                ||
                (
                    typeof(IList<WorkItemEntry>).IsAssignableFrom(targetType) &&
                    typeof(WorkItemEntryList).IsAssignableFrom(sourceType)
                );
        }

        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            if (typeof(WorkItemEntry).IsAssignableFrom(targetType))
            {
                // Returns the wrapped entry itself, while the opposite branch stores a clone.
                return ((WorkItemEntryAggregate)source).WorkItemEntry;
            }

            if (typeof(WorkItemEntryAggregate).IsAssignableFrom(targetType))
            {
                WorkItemEntry workItemEntry = (WorkItemEntry)source;

                return new WorkItemEntryAggregate { WorkItemEntry = workItemEntry.Clone() };

            }

            if (typeof(WorkItemEntryList).IsAssignableFrom(targetType))
            {
                IEnumerable<WorkItemEntry> aggregates = (IEnumerable<WorkItemEntry>)source;

                // Distinct relies on the entities' own equality, so entries sharing one Matter
                // object give a single MatterSimpleAggregate; employees are not null-filtered,
                // unlike the other lists.
                return new WorkItemEntryList
                {
                    Employees = aggregates.Select(we => we.Employee).Distinct().Select(em => service.Translate<EmployeeSimpleAggregate>(em)).ToList(),
                    Matters = aggregates.Where(we=>we.Matter != null).Select(we=>we.Matter).Distinct().Select(mt=>service.Translate<MatterSimpleAggregate>(mt)).ToList(),
                    TaskTypes = aggregates.Where(we=>we.TaskType != null).Select(we=>we.TaskType).Distinct().ToList(),
                    BillingStages = aggregates.Where(we=>we.BillingStage != null).Select(we=>we.BillingStage).Distinct().ToList(),
                    WorkItemEntries = aggregates.Select(we => we.Clone()).ToList()
                };
            }

            if (typeof(IList<WorkItemEntry>).IsAssignableFrom(targetType))
            {
                var workItemEntryList = (WorkItemEntryList)source;
                var workItemEntries = workItemEntryList.WorkItemEntries;
                // ToDictionary throws on duplicate ids, and the later indexer lookups throw
                // KeyNotFoundException when an entry refers to a matter or employee missing from
                // these lists.
                var matters = workItemEntryList.Matters.ToDictionary(mt => mt.Matter.MatterID, mt => service.Translate<Matter>(mt));
                var employees = workItemEntryList.Employees.ToDictionary(em => em.Employee.EmployeeID, em => service.Translate<Employee>(em));
                var taskTypes = workItemEntryList.TaskTypes.ToDictionary(tt => tt.TaskTypeID);
                // Keyed by long? so the nullable BillingStageID can be used directly as the key.
                var billingStages = workItemEntryList.BillingStages.ToDictionary(bs => (long?)bs.MatterBillingStageID);

                foreach (var workItemEntry in workItemEntries)
                {
                    // Example: two entries with MatterID 5 both receive the same Matter object
                    // from the dictionary; an entry without MatterID gets null.
                    workItemEntry.Matter = workItemEntry.MatterID.HasValue ? matters[workItemEntry.MatterID.Value] : null;
                    workItemEntry.Employee = employees[workItemEntry.EmployeeID];
                    // Task types fall back to null when the id is absent or unknown, rather than
                    // throwing.
                    workItemEntry.TaskType = workItemEntry.TaskTypeID.HasValue && taskTypes.ContainsKey(workItemEntry.TaskTypeID.Value) ? taskTypes[workItemEntry.TaskTypeID.Value] : null;

                    if (workItemEntry.BillingStageID.HasValue)
                    {
                        // An unknown stage id yields the default value; with no BillingStageID the
                        // entry's existing BillingStage is left as it is.
                        workItemEntry.BillingStage = billingStages.GetValueOrDefault(workItemEntry.BillingStageID);
                    }
                }

                // Returns the same list held by the source, with its entries updated in place.
                return workItemEntries;
            }

            throw new EntityTranslatorException();
        }

        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }

        #endregion
    }
}
