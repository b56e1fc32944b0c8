/*
 * Search criteria for billing grades with one nullable flag, so IncludeDeleted can be left unset
 * rather than sent as false.
 */
namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    using System.Runtime.Serialization;

    #region BillingGradeSearchCriteria
    [DataContract]
    public class BillingGradeSearchCriteria
    {
        [DataMember]
        public bool?                IncludeDeleted          { get; set; }
    }
    #endregion
}
