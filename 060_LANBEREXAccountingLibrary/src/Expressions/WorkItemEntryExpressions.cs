/*
 * Builds LINQ expression trees that compute figures for work item entries: pre-tax totals, hours,
 * chargeable hours and totals grouped by age. Each method returns an Expression rather than a
 * delegate, so a caller can compile it or pass it to a query provider. Timed fees are priced by
 * rounding the duration up to whole billing units, other items by rate times units. The methods
 * share no state; each captures only its own arguments.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Configuration;

#endregion

namespace LANBEREX.Accounting.Library.Expressions
{
    public class WorkItemEntryExpressions
    {
        public static Expression<Func<WorkItemEntry, decimal>> TimedEntryExTaxTotal(int minutesPerUnit, bool billingAmount = false)
        {
            long TicksPerMin = TimeSpan.TicksPerMinute;

            // An AdjustedTotal is used only when billingAmount is true. Otherwise Rate is treated
            // as per 60 minutes, and minutesPerUnit must be nonzero. For example, 7 minutes at 6
            // minutes per unit rounds up to 2 units, and a rate of 120 gives 12 per unit, so the
            // total is 24.
            return wi =>
                    billingAmount && wi.AdjustedTotal != null ? wi.AdjustedTotal.Value :
                    Math.Ceiling((decimal)(wi.DurationTicks ?? 0) / TicksPerMin / minutesPerUnit) *
                    ((wi.Rate ?? 0) / 60 * minutesPerUnit);
        }

        /// <summary>
        /// Timed fees are charged by time, every other item by units.
        /// </summary>
        public static Expression<Func<WorkItemEntry, decimal>> ExTaxTotal(int minutesPerUnit)
        {
            long TicksPerMin = TimeSpan.TicksPerMinute;

            // This uses the timed formula without any AdjustedTotal. Missing Units count as 1, so
            // a rate of 50 with no units gives 50.
            return wi => wi.WorkItemTypeID == (short)WorkItemType.TimedFee
                ? Math.Ceiling((decimal)(wi.DurationTicks ?? 0) / TicksPerMin / minutesPerUnit) * ((wi.Rate ?? 0) / 60 * minutesPerUnit)
                : (wi.Rate ?? 0) * (wi.Units ?? 1);
        }

        public static Expression<Func<WorkItemEntry, decimal>> NonTimedEntryExTaxTotal(bool billingAmount = false)
        {
            // Missing Units count as 1, and a missing Rate makes the total zero unless an
            // AdjustedTotal is used.
            return wi =>
                    billingAmount && wi.AdjustedTotal != null ? wi.AdjustedTotal.Value :
                    ((wi.Rate ?? 0) * (wi.Units ?? 1));
        }

        /// <summary>
        /// Only timed fee and leave entries give hours; every other type gives zero.
        /// </summary>
        public static Expression<Func<WorkItemEntry, double>> TimedEntryHours(AccountingConfig config)
        {
            long TicksPerMin = TimeSpan.TicksPerMinute;

            // A duration of 90 minutes gives 1.5 hours.
            return entry => (entry.WorkItemTypeID == (long)WorkItemType.TimedFee || entry.WorkItemTypeID == (long)WorkItemType.Leave) ? ((entry.DurationTicks ?? 0) / (double)TicksPerMin) / 60D : 0D;
        }


        /// <summary>
        /// Only timed fee entries count. With a zero or missing rate the hours come from the
        /// duration; otherwise they are Total divided by Rate. Reversing entries give negative
        /// hours.
        /// </summary>
        public static Expression<Func<WorkItemEntry, decimal>> TimedEntryChargeableHours()
        {
            // A Total of 300 at a Rate of 120 gives 2.5 hours, or -2.5 when ReversesID is set.
            return entry =>
                          entry.WorkItemTypeID != (int)WorkItemType.TimedFee ? 0 :
                          ((entry.Rate ?? 0) == 0 ?
                              (entry.ReversesID != null ? -(((decimal)entry.DurationTicks) / TimeSpan.TicksPerHour) :
                                  ((decimal)entry.DurationTicks / TimeSpan.TicksPerHour)
                              ) : (entry.ReversesID != null ? -((decimal)(entry.Total ?? 0) / (entry.Rate ?? 0)) :
                                  ((decimal)(entry.Total ?? 0) / (entry.Rate ?? 0))));
        }

        public static Expression<Func<IEnumerable<WorkItemEntry>, IDictionary<Range, Amount>>> WorkItemEntrySetAging(
                IEnumerable<Range> ranges)
        {
            // A null Min or Max leaves that side of the range open. With Min 30 and Max 60, the
            // bucket holds entries started between 60 and 30 days before now. Every range becomes
            // a key, and a range that matches no entries maps to Amount(0,0). Ranges that compare
            // equal make ToDictionary throw.
            return entries => ranges.ToDictionary(range => range, range =>
                entries.Where(we => (range.Min == null || we.StartTime < DateTime.Now.AddDays(-(int)range.Min)) &&
                                    (range.Max == null || we.StartTime >= DateTime.Now.AddDays(-(int)range.Max)))
                    .Aggregate(new Amount(0,0), (amount, b) => amount + new Amount(b.Total ?? 0, b.Tax ?? 0)));
        }
    }
}
