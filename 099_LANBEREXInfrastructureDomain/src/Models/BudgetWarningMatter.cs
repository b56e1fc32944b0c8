using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain.Models
{
    /// <summary>
    /// A matter whose fees or disbursements have reached the warning threshold of its estimate.
    /// </summary>
    [DataContract]
    public class BudgetWarningMatter
    {
        [DataMember]
        public long MatterID { get; set; }

        [DataMember]
        public BudgetWarningType WarningType { get; set; }
    }
}
