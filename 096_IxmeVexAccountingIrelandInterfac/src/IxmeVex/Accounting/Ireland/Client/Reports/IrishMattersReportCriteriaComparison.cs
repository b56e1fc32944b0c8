/*
 * Defines three comparison choices, marked as data contract members so the service can exchange
 * them.
 */
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    [DataContract]
    public enum IrishMattersReportCriteriaComparison
    {
        /// <summary>
        /// EnumMember serializes each value by its name, so renaming a member changes what is sent.
        /// </summary>
        [EnumMember]
        GreaterThan = 0,
        [EnumMember]
        Lessthan,
        [EnumMember]
        NotEqualTo
    }
}
