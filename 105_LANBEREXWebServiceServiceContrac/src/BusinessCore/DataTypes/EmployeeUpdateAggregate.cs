/*
 * Update payload that pairs a domain Employee with an optional event id, both sent as data members
 * of one contract.
 */
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes
{
    using System;
    using System.Runtime.Serialization;

    #region class EmployeeUpdateAggregate
    [DataContract]
    public class EmployeeUpdateAggregate
    {
        #region properties

        [DataMember]
        public Employee             Employee                { get; set; }
        /// <summary>
        /// Nullable Guid, so an employee update may be sent with no event id.
        /// </summary>
        [DataMember]
        public Guid?                EventID                 { get; set; }

        #endregion
    }
    #endregion
}
