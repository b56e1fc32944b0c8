using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes.Dashboard
{
    /// <summary>
    /// Row of the fee analysis grid for one fee earner. Only Name, Actual and Budget cross the
    /// wire; Variance and Percentage are recomputed on each side.
    /// </summary>
    [DataContract]
    public class DashboardFeeAnalysisDataRow
    {
        /// <summary>
        ///     Name of the Fee Earner
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        ///     Fees raised by the given fee earner for the specified period. Fees
        ///     include consultancies, resolution of costs and negotiated fees.
        /// </summary>
        [DataMember]
        public decimal Actual { get; set; }

        /// <summary>
        ///     Monthly fees budget allocated to [Fee Eraners] .
        /// </summary>
        [DataMember]
        public decimal Budget { get; set; }

        /// <summary>
        /// Not a DataMember, so it is derived on read. Positive means fees above budget, for
        /// example 12 000 actual against 10 000 budget gives 2 000.
        /// </summary>
        public decimal Variance
        {
            get { return Actual - Budget; }
        }

        /// <summary>
        ///     (Fee Costs Income/ Fee Earners Budget)
        /// </summary>
        public decimal Percentage
        {
            // Returns a ratio, not a value scaled to 100. For example 12 000 / 10 000 gives 1.2.
            get
            {
                // A zero budget yields zero rather than throwing DivideByZeroException, so a fee
                // earner without a budget shows 0 instead of breaking the grid.
                if (Budget == decimal.Zero)
                    return decimal.Zero;

                return Actual/Budget;
            }
        }
    }
}
