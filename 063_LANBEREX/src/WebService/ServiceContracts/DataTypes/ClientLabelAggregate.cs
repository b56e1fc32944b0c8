/*
 * Pairs a ClientLabel link record with the Label it refers to, so both serialize together.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class ClientLabelAggregate
    {
        [DataMember]
        public ClientLabel ClientLabel { get; set; }
        [DataMember]
        public Label Label { get; set; }
    }
}
