#region Using Directives

using CMS.Business.Util;

#endregion

namespace CMS.Business.Tag.Language
{
    /// <summary>
    /// This class consists of method for performing operation on sum tags
    /// </summary>
    public class SumTagHelper
    {
        /// <summary>
        /// This method performs the calculation
        /// </summary>
        /// <param name="formula">
        /// The formula that should be calculated
        /// </param>
        /// <returns>
        /// The answer of the formula as decimal
        /// </returns>
        public static decimal Calculate(string formula)
        {
            // Returns the engine's result as a decimal.
            return CalculationEngine.Instance.Calculate(formula);
        }

    }
}
