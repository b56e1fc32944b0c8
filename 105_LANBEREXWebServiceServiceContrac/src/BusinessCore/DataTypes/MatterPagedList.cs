/*
 * Wraps a PagedList of simple matter aggregates in its own data contract, so a page of matters is
 * returned as one named result type.
 */
namespace LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes
{
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.WebService.ServiceContracts.DataTypes;

    #region class MatterPagedList
    [DataContract]
    public class MatterPagedList
    {
        #region properties
        [DataMember]
        public PagedList<MatterSimpleAggregate>       Results  { get; set; }
        #endregion
    }
    #endregion
}
