/*
 * Filters rate sets by matter, client, employee or rate set ID, with flags for active-only and
 * deleted records.
 */
using System.Runtime.Serialization;
namespace LANBEREX.Accounting.Interface.DataTypes
{ 
  [DataContract] public class RateSetCriteria
  { 
    [DataMember] public long? MatterID { get; set; }
    [DataMember] public long? ClientID { get; set; }
    [DataMember] public long? EmployeeID { get; set; }
    [DataMember] public long? RateSetID { get; set; }
    [DataMember] public bool ActiveOnly { get; set; }
    [DataMember] public bool IsDeleted { get; set; }
    /// <summary>
    /// Renders every field as a Name=value pair. A null ID shows nothing after the equals sign, as
    /// in "MatterID=;".
    /// </summary>
    public override string ToString() => "RateSetCriteria[MatterID=" + MatterID + ";ClientID=" + ClientID + ";EmployeeID=" + EmployeeID + ";RateSetID=" + RateSetID +";ActiveOnly=" + ActiveOnly + ";IsDeleted=" + IsDeleted +"]";
  }
}
