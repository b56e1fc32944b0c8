/*
 * Holds a matter category performance report result: the period, a division name, client and
 * matter label name text, and a list of MatterCategoryPerformanceReportDataRow entries.
 */
namespace LANBEREX.Accounting.Interface.DataTypes
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Library.DataTypes;

    [DataContract]
    public class MatterCategoryPerformanceReportData
    {
        [DataMember]
        public Range<DateTime> Period { get; set; }

        [DataMember]
        public string DivisionName { get; set; }

        [DataMember]
        public string LabelNames { get; set; }

        [DataMember]
        public string MatterLabelNames { get; set; }

        [DataMember]
        public List<MatterCategoryPerformanceReportDataRow> Rows { get; set; }
    }
}
