/*
 * Flat, serializable report row that pairs a client's id and name with the id, name and email of a
 * billing entity.
 */
namespace LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes
{
    using System.Runtime.Serialization;

    #region class ClientReportAggregate
    [DataContract]
    public class ClientReportAggregate
    {
        #region properties

        [DataMember]
        public long                     ClientID               { get; set; }
        [DataMember]
        public string                   ClientName             { get; set; }
        /// <summary>
        /// Nullable, unlike ClientID, so a row can carry a client that has no billing entity id.
        /// </summary>
        [DataMember]
        public long?                    BillingEntityID        { get; set; }
        [DataMember]
        public string                   BillingName            { get; set; }
        [DataMember]
        public string                   BillingEmail           { get; set; }
        #endregion
    }
    #endregion
}
