/*
 * Request contract for employee lookups by identifiers, user, quick search text and three flags.
 */
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes {
  /// <summary>
  /// Data contract for getting employee data.
  /// </summary>
  [DataContract]
  public class EmployeeSearchCriteria {
    /// <summary>
    /// EmployeeID is an array despite its singular name, so several identifiers can be sent
    /// together.
    /// </summary>
    [DataMember]
    public long[] EmployeeID { get; set; }
    [DataMember]
    public long? EntityID { get; set; }
    [DataMember]
    public long? UserID { get; set; }
    [DataMember]
    public string UserName { get; set; }
    [DataMember]
    public string QuickSearchText { get; set; }
    [DataMember]
    public bool ShowDeleted { get; set; }
    [DataMember]
    public bool ShowInactive { get; set; }
    [DataMember]
    public bool IsCreditController { get; set; }
  }
}
