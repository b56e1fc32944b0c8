/*
 * Wraps a list of cost centre analysis data sets so that several travel in one contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    [DataContract]
    public class CostCentreAnalysisDataSet
    {
        [DataMember] public IList<CostCentreAnalysisData> DataSets { get; set; }
    }
}
