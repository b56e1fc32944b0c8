/*
 * Pairs a domain Role with a PermissionStore of its entitlements, so both serialize together as
 * one data contract.
 */
namespace LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes
{
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.Infrastructure.Interface;

    #region class RoleAggregate
    [DataContract]
    public class RoleAggregate
    {
    #region properties

        [DataMember]
        public Role                Role               { get; set; }
        [DataMember]
        public PermissionStore     Entitlements       { get; set; }

    #endregion

    }
    #endregion
}
