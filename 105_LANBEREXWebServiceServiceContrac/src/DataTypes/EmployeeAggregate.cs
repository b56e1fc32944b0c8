/*
 * Bundles an employee record with its entity aggregate, the names of its roles and groups, user
 * details (ID, name, email ID, inactive flag) and a security GUID as one data contract. Every
 * member is a plain settable property, and nothing checks that the parts agree.
 */
using LANBEREX.Infrastructure.Domain;
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class EmployeeAggregate
    {
        [DataMember]
        public Employee Employee { get; set; }

        [DataMember]
        public EntityAggregate Entity { get; set; }

        [DataMember]
        public string[] RoleNames { get; set; }

        [DataMember]
        public string[] GroupNames { get; set; }

        /// <summary>
        /// Nullable, so an employee without a linked user can be sent with UserID left null.
        /// </summary>
        [DataMember]
        public long? UserID { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string EmailID { get; set; }

        /// <summary>
        /// Gets a value indicating whether a PE user is inactive.
        /// </summary>
        [DataMember]
        public bool UserInactive { get; set; }

        [DataMember]
        public Guid SecurityGuid { get; set; }
    }
}
