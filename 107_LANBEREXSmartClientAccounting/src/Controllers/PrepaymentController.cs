using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    /// <summary>
    /// Splits a prepayment into equal dated line items, with the rounding remainder pushed onto the
    /// last item.
    /// </summary>
    public class PrepaymentController
    {
        PrepaymentSchedule prepaymentSchedule;

        /// <summary>
        /// Create line items for amount allocation based on frequency allocations
        /// </summary>
        /// <param name="dates">List of Dates for Amount Allocation</param>
        /// <param name="dividedAmount">Amount After Divide</param>
        /// <param name="addingDifference">Difference</param>
        public List<PrepaymentSchedule> CreateLineItem(List<DateTime> dates, decimal dividedAmount, decimal addingDifference, string allocatedToText, long AccountId)
        {
            List<PrepaymentSchedule> itemCollection = new List<PrepaymentSchedule>();
            foreach (var date in dates)
            {
                // The match is by value, so a date repeated at the end of the list gives every
                // copy of it the adjusted amount.
                if (date.Equals(dates.Last()))
                {
                    prepaymentSchedule = new PrepaymentSchedule
                    {
                        AllocatedTo = allocatedToText,
                        AccountId = AccountId,
                        Amount = dividedAmount - addingDifference,
                        StartDate = date.Date
                    };
                }
                else
                {
                    prepaymentSchedule = new PrepaymentSchedule
                    {
                        AllocatedTo = allocatedToText,
                        AccountId = AccountId,
                        Amount = dividedAmount,
                        StartDate = date.Date
                    };
                }
                itemCollection.Add(prepaymentSchedule);
            }
            return itemCollection;
        }

        /// <summary>
        /// Return All Occurrance Date Blocks the Start Date based on month difference
        /// </summary>
        /// <param name="startDate">Start Date</param>
        /// <param name="numberOfMonths">months</param>
        /// <returns>Date Block</returns>
        public List<DateTime> GetNumberOfMonthsFromDate(DateTime startDate, int numberOfMonths)
        {
            List<DateTime> days = new List<DateTime>();

            // Each date comes from the one before it, so a month-end clamp carries forward.
            // Starting on 31 January gives 28 or 29 February, then the 28th or 29th of each month
            // after.
            for (int i = 0; i < numberOfMonths; i++)
            {
                // A count of zero or less gives an empty list.
                days.Add(startDate);
                startDate = startDate.AddMonths(1);
            }
            return days;
        }

        /// <summary>
        /// Return All Occurrance Date Blocks from the Start Date based on day difference
        /// </summary>
        /// <param name="startDate">Start Date</param>
        /// <param name="numberOfDays">Days</param>
        /// <returns>Date Block</returns>
        public List<DateTime> GetNumberOfDaysFromDate(DateTime startDate, int numberOfDays)
        {
            List<DateTime> days = new List<DateTime>();

            for (int i = 0; i < numberOfDays; i++)
            {
                days.Add(startDate);
                startDate = startDate.AddDays(1);
            }
            return days;
        }

        /// <summary>
        /// Main function to create line items for amount allocation with frequency
        /// </summary>
        /// <param name="dates">List of dates</param>
        /// <param name="amount">Initial</param>
        /// <param name="numberOfPrepayments">Current</param>
        public List<PrepaymentSchedule> CalculatePrepaymentAllocations(List<DateTime> dates, decimal amount, decimal numberOfPrepayments, string allocatedToText, long accountId)
        {
            // Math.Round on a decimal rounds halves to even. A numberOfPrepayments of zero throws
            // DivideByZeroException.
            decimal dividedAmount = Math.Round((amount / numberOfPrepayments), 2);
            // Example: 100 over 3 gives 33.33, and 33.33 * 3 - 100 = -0.01, so the last item
            // becomes 33.33 + 0.01 = 33.34 and the total is 100.00.
            decimal addingDifference = dividedAmount * numberOfPrepayments - amount;
            return CreateLineItem(dates, dividedAmount, addingDifference, allocatedToText, accountId);
        }
    }
}
