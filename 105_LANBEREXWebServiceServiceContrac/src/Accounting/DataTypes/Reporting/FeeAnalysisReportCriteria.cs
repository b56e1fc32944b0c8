/*
 * Criteria for the fee analysis report; its only member is an optional date range for the period.
 */
using System;
using System.Runtime.Serialization;

using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class FeeAnalysisReportCriteria
    {
        [DataMember] public Range<DateTime>? Period { get; set; }
    }
}
