/*
 * Narrows a work-item entry query to entries that are billable, finalized and not deleted, leaving
 * an IQueryable that further operators can extend.
 */
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.Accounting.Library.Extensions
{
    public static class WorkItemEntryExtensions
    {
        public static IQueryable<WorkItemEntry> BillableEntries(this IQueryable<WorkItemEntry> entries)
        {
            // All three conditions must hold, with the status enums cast to short to match the
            // stored fields.
            return entries.Where(entry => entry.BillingStatus == (short)BillingStatusType.Billable && entry.WorkItemStatus == (short)WorkItemStatusType.Finalized && entry.IsDeleted == false);
        }
    }
}
