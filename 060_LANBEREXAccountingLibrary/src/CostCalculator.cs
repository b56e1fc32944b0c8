/*
 * Computes money totals for work items and invoice items. A work item's total is units times rate,
 * except a timed fee, whose product is divided by a fixed minimum time unit of 10. A missing units
 * or rate value gives zero.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Library;

namespace LANBEREX.Accounting.Library
{	
	public class CostCalculator
	{
		public static decimal GetWorkItemTotal(WorkItemEntry we)
		{
            int MinimumTimeInMinuteTimeUnit = 10;

            decimal value = 0.0m;
            if (we.Units.HasValue && we.Rate.HasValue)
            {
                if (we.WorkItemTypeID == (short)WorkItemType.TimedFee)
                {
                    decimal minutesWorked = (decimal)we.Units;
                    decimal ratePerMinute = ((decimal)we.Rate);

                    decimal? cost = minutesWorked * ratePerMinute;
                    // For example, 30 minutes at rate 2 gives a cost of 60, and 60 divided by 10
                    // gives 6.
                    decimal? costInUnits = cost / MinimumTimeInMinuteTimeUnit;

                    value = (decimal)costInUnits;
                }
                else
                {
                    decimal rate = (decimal)we.Rate;
                    value = rate * (decimal)we.Units;
                }
            }

            return value;
		}

        private static decimal GetInvoiceItemTotal(InvoiceItem item)
        {
            return ((decimal)(item.Units.HasValue ? item.Units.Value : 1)) * item.UnitPrice;
        }
    }
}
