/*
 * Pairs a name with one set of cost centre analysis data so the two travel together through the
 * service contract.
 */
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class CostCentreAnalysisComparisonData
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public CostCentreAnalysisData ComparisonData { get; set; }
    }
}
