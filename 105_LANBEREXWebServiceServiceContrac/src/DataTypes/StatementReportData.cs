/*
 * Collects the client, matter, billing contact and per-division sections of a statement, with each
 * division carried as a StatementDivision.
 */
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class StatementReportData
    {
        [DataMember]
        public ClientAggregate Client { get; set; }

        [DataMember]
        public MatterAggregate Matter { get; set; }

        [DataMember]
        public StatementDivision[] Divisions { get; set; }

        [DataMember]
        public EntitySimpleAggregate BillingContact { get; set; }
    }
}
