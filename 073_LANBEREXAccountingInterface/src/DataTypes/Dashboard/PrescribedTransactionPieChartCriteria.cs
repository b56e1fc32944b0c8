using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.Accounting.Interface.DataTypes.Dashboard
{
    /// <summary>
    /// Filter for the prescribed transaction pie chart. The range applies to the creation date of
    /// the transactions.
    /// </summary>
    [DataContract]
    public class PrescribedTransactionPieChartCriteria
    {
        /// <summary>
        ///     Specifies the date period where prescribed transactions are created.
        /// </summary>
        [DataMember]
        public Range<DateTime> Period { get; set; }
    }
}
