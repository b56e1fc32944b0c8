/*
 * Filters the top-clients report by division and by responsible, acting, assisting or
 * client-partner person. It limits how many clients are selected, sets the billing period and
 * chooses grouping and sorting.
 */
using System.Runtime.Serialization;
namespace LANBEREX.Accounting.Interface.DataTypes
{
  [DataContract] public class TopClientsReportCriteria
  {
    [DataMember] public long? DivisionID { get; set; }
    [DataMember] public long? ResponsiblePersonID { get; set; }
    [DataMember] public long? ActingPersonID { get; set; }
    [DataMember] public long? AssistingPersonID { get; set; }
    [DataMember] public long? ClientPartnerID { get; set; }
    [DataMember] public int? SelectedCount { get; set; }
    [DataMember] public LANBEREX.Infrastructure.Library.DataTypes.Range<System.DateTime> BillingPeriod { get; set; }
    [DataMember] public TopClientsReportGrouping Grouping { get; set; }
    [DataMember] public TopClientsReportSorting Sorting { get; set; }
  }
}
