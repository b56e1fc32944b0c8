/*
 * Result of an audit query. It carries header values named like the criteria fields, with user,
 * client and matter as display strings and one division id. It also holds the AuditEntryDataRow
 * list and an optional start page.
 */
namespace LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;


    #region class AuditEntryData
    [DataContract]
    public class AuditEntryData
    {
        #region properties
        /// <summary>
        /// A single string here, whereas AuditEntryCriteria takes an array of event names.
        /// </summary>
        [DataMember]
        public string                   EventName               { get; set; }
        [DataMember]
        public DateTime?                MinDateTime             { get; set; }
        [DataMember]
        public DateTime?                MaxDateTime             { get; set; }
        [DataMember]
        public string                   Operation               { get; set; }
        [DataMember]
        public string                   UserName                { get; set; }
        [DataMember]
        public string                   Client                  { get; set; }
        [DataMember]
        public string                   Matter                  { get; set; }
        /// <summary>
        /// A non-nullable long, unlike the division id list in AuditEntryCriteria, so an unset
        /// value serializes as 0.
        /// </summary>
        [DataMember]
        public long                     DivisionID              { get; set; }
        [DataMember]
        public IList<AuditEntryDataRow> AuditEntries            { get; set; }
        /// <summary>
        /// Nullable int, so a result can be sent without a start page.
        /// </summary>
        [DataMember]
        public int?                     StartPage               { get; set; }
        #endregion
    }
    #endregion
}
