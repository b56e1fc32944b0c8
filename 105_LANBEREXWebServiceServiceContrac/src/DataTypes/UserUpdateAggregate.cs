/*
 * Carries a user record for update, with its roles and groups given only as arrays of long IDs,
 * unlike UserAggregate, which carries full objects.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class UserUpdateAggregate
    {
        [DataMember]
        public User User { get; set; }

        [DataMember]
        public long[] Roles { get; set; }

        [DataMember]
        public long[] Groups { get; set; }
    }
}
