/*
 * Combines an Employee and its simple entity aggregate with flattened account details: role and
 * group names as string arrays, user ID, user name, email, an inactive flag and a security GUID,
 * plus billing grade aggregates.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.BusinessCore.Interface.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class EmployeeSimpleAggregate
    {
        [DataMember]
        public Employee Employee { get; set; }
        [DataMember]
        public EntitySimpleAggregate EntityAggregate { get; set; }
        [DataMember]
        public String[] RoleNames { get; set; }
        [DataMember]
        public String[] GroupNames { get; set; }
        [DataMember]
        public Nullable<Int64> UserID { get; set; }
        [DataMember]
        public String UserName { get; set; }
        [DataMember]
        public String EmailID { get; set; }
        [DataMember]
        public Boolean UserInactive { get; set; }
        /// <summary>
        /// A non-nullable Guid, so an unset value serializes as Guid.Empty rather than null.
        /// </summary>
        [DataMember]
        public Guid SecurityGuid { get; set; }
        /// <summary>
        /// Holds the employee grade hierarchy aggregate object
        /// </summary>
        [DataMember]
        public BillingGradeAggregate[] EmployeeGradeAggregate { get; set; }
    }
}
