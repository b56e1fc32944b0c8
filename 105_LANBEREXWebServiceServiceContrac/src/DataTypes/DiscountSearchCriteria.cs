/*
 * Search criteria for discounts: an optional discount id and an optional include-deleted flag,
 * both nullable so either can be omitted.
 */
namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    using System.Runtime.Serialization;

    #region DiscountSearchCriteria
    [DataContract]
    public class DiscountSearchCriteria
    {
        [DataMember]
        public long?                DiscountID              { get; set; }
        [DataMember]
        public bool?                IncludeDeleted          { get; set; }
    }
    #endregion
}
