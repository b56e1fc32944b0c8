/*
 * Collects the rate-set IDs for each level: a required default, plus optional matter, matter
 * billing, client, client billing and employee rate sets.
 */
using System.Runtime.Serialization;
namespace LANBEREX.Accounting.Interface.DataTypes
{   
  [DataContract] public class RateSetSimpleAggregate
  {   
    [DataMember] public long DefaultRateSetID { get; set; }
    [DataMember] public long? MatterRateSetID { get; set; }
    [DataMember] public long? MatterBillingRateSetID { get; set; }
    [DataMember] public long? ClientRateSetID { get; set; }
    [DataMember] public long? ClientBillingRateSetID { get; set; }
    [DataMember] public long? EmployeeRateSetID { get; set; }
  }
}
