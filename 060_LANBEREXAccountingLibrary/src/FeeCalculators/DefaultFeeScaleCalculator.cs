/*
 * A fee scale calculator that accepts no scale name, offers no fee scale items and throws
 * NotSupportedException whenever asked to calculate a fee.
 */
using System;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.BusinessEntities;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.Accounting.Library.FeeCalculators
{
    public class DefaultFeeScaleCalculator : IFeeScaleCalculator
    {
        public Infrastructure.Domain.FeeScale feeScale;
        
        public DefaultFeeScaleCalculator()
        {
        }

        public bool CanCalculate(string scaleName)
        {
            return false;
        }

        public FeeScaleItem[] GetFeeScaleItems()
        {
            // Returns a new empty array rather than null, so the result can be iterated without a
            // null check.
            return new FeeScaleItem[0];
        }

        public decimal CalculateFee(long taskId, WorkItemType itemType, int? units, decimal claimAmount)
        {
            throw new NotSupportedException();
        }
    }
}
