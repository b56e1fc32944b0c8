/*
 * Filter for audit-entry queries: event names, a date-time window, an operation, a user id and a
 * list of division ids.
 */
namespace LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.Infrastructure.Security;

    #region class AuditEntryCriteria
    [DataContract]
    public class AuditEntryCriteria
    {
        #region properties

        /// <summary>
        /// An array despite the singular name, so several event names can be given at once;
        /// AuditEntryData holds a single string under the same name.
        /// </summary>
        [DataMember]
        public string[]         EventName     { get; set; }
        [DataMember]
        public DateTime?        MinDateTime   { get; set; }
        [DataMember]
        public DateTime?        MaxDateTime   { get; set; }
        [DataMember]
        public string           Operation     { get; set; }
        [DataMember]
        public long?            UserID        { get; set; }
        /// <summary>
        /// A list, so one query can span several divisions; null and an empty list are distinct
        /// values here.
        /// </summary>
        [DataMember]
        public IList<long>      DivisionIDs   { get; set; }

        #endregion
    }
    #endregion
}
