/*
 * Routes fee-scale requests to registered calculators by scale name. Calculators are added with
 * RegisterCalculator. GetFeeScaleItems and CalculateFee both go through GetCalculator, which finds
 * the calculator for a name on first use and caches it in calculatorIndex. Registrations made
 * after a name is cached therefore do not change which calculator answers that name. An unknown
 * scale throws NotSupportedException and is not cached.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.BusinessEntities;

namespace LANBEREX.Accounting.Library.Services
{
    public class FeeScaleCalculatorService : IFeeScaleCalculatorService
    {
		private IDictionary<string, IFeeScaleCalculator> calculatorIndex;
		private IList<IFeeScaleCalculator> calculators;

		public FeeScaleCalculatorService()
            : base()
        {
			calculatorIndex = new Dictionary<string, IFeeScaleCalculator>();
			calculators = new List<IFeeScaleCalculator>();
        }

		public void RegisterCalculator(IFeeScaleCalculator calculator)
		{
			if (!calculators.Contains(calculator))
			{
				calculators.Add(calculator);
			}
		}

		public FeeScaleItem[] GetFeeScaleItems(string scaleName)
        {
			return GetCalculator(scaleName).GetFeeScaleItems();
        }

        public decimal CalculateFee(string scaleName, long taskId, WorkItemType itemType, int? units, decimal claimAmount)
        {
			return GetCalculator(scaleName).CalculateFee(taskId, itemType, units, claimAmount);
        }

		private IFeeScaleCalculator GetCalculator(string scaleName)
		{
			IFeeScaleCalculator calc = null;

			if (!calculatorIndex.ContainsKey(scaleName))
			{
				// The loop does not stop at a match, so when several calculators accept a name,
				// the last registered one wins.
				foreach (var c in calculators)
				{
					if (c.CanCalculate(scaleName))
					{
						calculatorIndex[scaleName] = c;
						calc = c;
					}
				}

				if (null == calc)
				{
					throw new NotSupportedException("Cannot find calculator for scale " + scaleName);
				}
			}
			else
			{
				calc = calculatorIndex[scaleName];
			}

			return calc;
		}
    }
}
