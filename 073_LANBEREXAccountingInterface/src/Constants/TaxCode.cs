using System;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// Represent the taxation codes that apply to the work item.
    /// </summary>
    public enum TaxCode
    {
        /// <summary>
        /// Not tax reportable.
        /// </summary>
        [EnumInfo("N-T", "Not Reportable")]
        NotReportable = 1,

        /// <summary>
        /// GST Free.
        /// </summary>
        [Obsolete("Tax code needs localisation")]
        [EnumInfo("FRE", "GST Free")]
        GSTFree = 2,

        /// <summary>
        /// GST.
        /// </summary>
        [Obsolete("Tax code needs localisation")]
        [EnumInfo("GST", "GST")]
        GST = 3
    }
}
