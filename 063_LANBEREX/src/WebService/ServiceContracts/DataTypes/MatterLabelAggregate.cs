/*
 * Pairs a MatterLabel link record with the Label it points to, so both serialize together.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class MatterLabelAggregate
    {
        [DataMember]
        public MatterLabel MatterLabel { get; set; }
        [DataMember]
        public Label Label { get; set; }
    }
}
