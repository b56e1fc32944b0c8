/*
 * Defines the criteria contracts for the cashflow projection and cashflow reports. Both pick a
 * division and cash accounts. The projection adds an end date, a time resolution and display
 * options, and the plain report takes a date range instead.
 */
using System.Runtime.Serialization;

using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class CashflowProjectionReportCriteria
    {
        [DataMember] public long DivisionID { get; set; }
        [DataMember] public long[] CashAccountIDs { get; set; }
        [DataMember] public System.DateTime PeriodEnd { get; set; }
        [DataMember] public TimeResolution Resolution { get; set; }
        /// <summary>
        /// Options is a class, so a request may send it as null.
        /// </summary>
        [DataMember] public CashflowProjectionOptions Options { get; set; }
    }

    [DataContract]
    public class CashflowReportCriteria
    {
        [DataMember] public long DivisionID { get; set; }
        [DataMember] public long[] CashAccountIDs { get; set; }
        /// <summary>
        /// The range is not nullable, so a period value is always part of the request.
        /// </summary>
        [DataMember] public Range<System.DateTime> Period { get; set; }
    }

    [DataContract]
    public class CashflowProjectionOptions
    {
        [DataMember] public bool ShowUnbankedFunds { get; set; }
        [DataMember] public bool ExcludeUnpresentedCheques { get; set; }
        [DataMember] public bool ShowAccountsReceivable { get; set; }
    }
}
