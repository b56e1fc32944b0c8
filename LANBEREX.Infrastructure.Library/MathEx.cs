using System;
using System.Linq;

namespace LANBEREX.Infrastructure.Library
{
    /// <summary>
    /// Arithmetic helpers for money.
    /// </summary>
    public static class MathEx
    {
        /// <summary>
        /// Splits a total in proportion to the weights, each share rounded to the given decimals;
        /// what rounding leaves over goes to the share of the largest weight, so the shares always
        /// add up to the total. Weights that add up to zero share the total evenly.
        /// </summary>
        public static decimal[] Allocate(decimal total, decimal[] weights, int decimals)
        {
            if (weights.Length == 0)
                return new decimal[0];
            decimal sum = weights.Sum();
            decimal[] shares = weights.Select(w => Math.Round(sum == 0 ? total / weights.Length : total * w / sum, decimals, MidpointRounding.AwayFromZero)).ToArray();
            int largest = Array.IndexOf(weights, sum == 0 ? weights[0] : weights.OrderByDescending(w => Math.Abs(w)).First());
            shares[largest] += total - shares.Sum();
            return shares;
        }
    }
}
