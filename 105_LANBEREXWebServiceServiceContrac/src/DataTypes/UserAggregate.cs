/*
 * Holds a user with its roles, its groups and a permission store of entitlements.
 * SecurityPrincipalAggregate sends one after clearing the user's password.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class UserAggregate
    {

        [DataMember]
        public User User { get; set; }

        [DataMember]
        public Role[] Roles { get; set; }

        [DataMember]
        public PermissionStore Entitlements { get; set; }

        [DataMember]
        public Group[] Groups { get; set; }
    }
}
