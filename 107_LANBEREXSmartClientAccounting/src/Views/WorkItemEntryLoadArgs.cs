/*
 * Criteria for loading formatted work item entries that also serve as their own equality key and
 * in-memory filter. Equals and GetHashCode both go through ToString, so two argument sets match
 * when their string forms match. GetExpression turns the same criteria into a predicate that
 * starts always true and gains one And clause per criterion that is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Threading;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class WorkItemEntryLoadArgs : AsyncLoadArgs<ItemTrackingList<FormattedWorkItemEntry>>
    {
        public bool InvalidOnly { get; set; }
        public DateTime? MinDate { get; set; }
        public DateTime? MaxDate { get; set; }
        public long? MatterID { get; set; }
        public long? EmployeeID { get; set; }
        public List<long?> ExcludingWorkItemIds { get; set; }
        public LANBEREX.Accounting.Interface.Constants.WorkItemStatusType? WorkItemStatus { get; set; }
        public bool ForceReload { get; set; }
        public LANBEREX.Accounting.Interface.Constants.BillingStatusType[] BillingStatuses { get; set; }
        public LANBEREX.Accounting.Interface.Constants.WorkItemType[] WorkItemTypes { get; set; }

        /// <summary>
        /// When InvalidOnly is set, every other field is ignored, so all InvalidOnly instances are
        /// equal. Otherwise only the fields written here take part, and a null value prints as
        /// empty text; for example, an unset MatterID leaves two adjacent bars.
        /// </summary>
        public override string ToString()
        {
            if (InvalidOnly)
                return "WorkItemEntryLoadArgs:InvalidOnly";
            return "WorkItemEntryLoadArgs:" + MinDate.ToString() + "|" + MaxDate.ToString() + "|" + MatterID.ToString() + "|" + EmployeeID.ToString() + "|" + WorkItemStatus.ToString() + "|" + BillingStatuses?.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            else if (!(obj is WorkItemEntryLoadArgs))
                return false;
            else
            {
                WorkItemEntryLoadArgs args = (WorkItemEntryLoadArgs)obj;
                return ToString() == args.ToString();
            }
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public System.Linq.Expressions.Expression<Func<FormattedWorkItemEntry, bool>> GetExpression()
        {
            // The lambdas capture this instance, so changing a property after this call changes
            // what the returned predicate tests.
            System.Linq.Expressions.Expression<Func<FormattedWorkItemEntry, bool>> where = LANBEREX.Infrastructure.Library.PredicateBuilder.True<FormattedWorkItemEntry>();
            if (this.MinDate.HasValue)
                where = where.And(we => this.MinDate.Value.Date <= we.StartTime);
            if (this.MaxDate.HasValue)
                where = where.And(we => we.StartTime < this.MaxDate.Value.Date.AddDays(1));
            if (this.MatterID.HasValue)
                where = where.And(we => we.Matter != null && we.Matter.MatterID == MatterID);
            if (this.WorkItemStatus.HasValue)
                where = where.And(we => (short?)this.WorkItemStatus == we.WorkItemStatus);
            if (this.InvalidOnly)
                where = where.And(we => we.HasError);
            // This filter applies only when WorkItemTypes is non-null, and an empty array matches
            // no entry.
            if (this.WorkItemTypes != null)
                where = where.And(we => this.WorkItemTypes.Contains((LANBEREX.Accounting.Interface.Constants.WorkItemType)we.WorkItemTypeID));
            return where;
        }
    }
}
