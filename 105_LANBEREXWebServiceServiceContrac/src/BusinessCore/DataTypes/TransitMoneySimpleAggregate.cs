/*
 * Flattened, serializable view of one transit cheque. The packet holding it is given only as
 * number, name and location strings. The cheque itself, its matter, its client and the employee
 * who checked it out travel as typed objects.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.Constants;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes
{
    using System;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.BusinessCore.Interface.Constants;
    using LANBEREX.Infrastructure.Library.DataTypes;
    using Range = LANBEREX.Infrastructure.Library.DataTypes.Range<System.DateTime?>;

    #region class TransitMoneySimpleAggregate
    [DataContract]
    public class TransitMoneySimpleAggregate
    {
        #region properties

        [DataMember]
        public string                           PacketNumber                { get; set; }
        [DataMember]
        public string                           PacketName                  { get; set; }
        [DataMember]
        public string                           PacketLocation              { get; set; }
        /// <summary>
        /// Domain TransitCheque; PaperDocumentSimpleAggregate has the same shape with a
        /// PaperDocument in this place.
        /// </summary>
        [DataMember]
        public TransitCheque                    Document                    { get; set; }
        [DataMember]
        public MatterSimpleAggregate            Matter                      { get; set; }
        [DataMember]
        public ClientSimpleAggregate            Client                      { get; set; }
        /// <summary>
        /// Summary of the employee who has the cheque checked out; nothing in this type requires it
        /// to be set.
        /// </summary>
        [DataMember]
        public EmployeeSimpleAggregate			CheckOutEmployee				{ get;set; }

        #endregion
    }
    #endregion
}
