/*
 * Carries the single employee identifier by which a dashboard billing snapshot request is
 * filtered, as a data contract.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.DataTypes;
namespace LANBEREX.Accounting.Interface.DataTypes.Dashboard
{
  [DataContract] public class DashboardBillingSnapshotCriteria
  {
    [DataMember] public long EmployeeID { get; set; }
  }
}
