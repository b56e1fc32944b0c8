/*
 * Filters rate definitions by matter, client, job title, matter category, employee, task type,
 * billing grade, date and rate set. It also has a flag to include applicable rates. Value equality
 * lets two separately built criteria compare equal or serve as the same dictionary key.
 */
using System;
using System.Runtime.Serialization;
namespace LANBEREX.Accounting.Interface.DataTypes
{ 
  [DataContract] public class RateDefinitionCriteria
  { 
    [DataMember] public long? MatterID { get; set; }
    [DataMember] public long? ClientID { get; set; }
    [DataMember] public string JobTitle { get; set; }
    [DataMember] public string MatterCategory { get; set; }
    [DataMember] public long? EmployeeID { get; set; }
    [DataMember] public long? TaskTypeID { get; set; }
    [DataMember] public long? BillingGradeID { get; set; }
    [DataMember] public DateTime? DateTime { get; set; }
    [DataMember] public long? RateSetID { get; set; }
    [DataMember] public bool IncludeApplicable { get; set; }

    /// <summary>
    /// Two criteria are equal only when obj is exactly this type, so subclasses never match, and
    /// every one of the ten properties matches. Strings compare by content with ==. Each nullable
    /// ID or date is equal when both sides are null or both hold the same value.
    /// </summary>
    public override bool Equals(object obj) =>
      obj!=null && obj.GetType() ==typeof(RateDefinitionCriteria) &&
      this.EmployeeID == ((RateDefinitionCriteria)obj).EmployeeID && 
      this.MatterCategory ==((RateDefinitionCriteria)obj).MatterCategory && 
      this.MatterID == ((RateDefinitionCriteria)obj).MatterID && 
      this.ClientID == ((RateDefinitionCriteria)obj).ClientID && 
      this.JobTitle == ((RateDefinitionCriteria)obj).JobTitle && 
      this.TaskTypeID == ((RateDefinitionCriteria)obj).TaskTypeID && 
      this.DateTime == ((RateDefinitionCriteria)obj).DateTime && 
      this.RateSetID == ((RateDefinitionCriteria)obj).RateSetID && 
      this.BillingGradeID == ((RateDefinitionCriteria)obj).BillingGradeID && 
      this.IncludeApplicable == ((RateDefinitionCriteria)obj).IncludeApplicable;
    
    /// <summary>
    /// Hashes the concatenation of all ten values, with nulls becoming empty text. Different
    /// criteria can then share a hash. For example, EmployeeID 1 with MatterID 23 and EmployeeID 12
    /// with MatterID 3 both start the string as "123". Equals still tells such criteria apart.
    /// </summary>
    public override int GetHashCode() => (string.Concat(this.EmployeeID, this.MatterID, this.MatterCategory, this.ClientID, this.TaskTypeID, this.JobTitle, this.DateTime, this.RateSetID, this.BillingGradeID, this.IncludeApplicable)).GetHashCode();
  }
}
