/*
 * One row of audit output: time, event name, action, status code, optional source id, before and
 * after data as strings, user name, origin and user id.
 */
namespace LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes
{
    using System;
    using System.Runtime.Serialization;


    #region class AuditEntryDataRow
    [DataContract]
    public class AuditEntryDataRow
    {
        #region properties

        [DataMember]
        public DateTime EventTime { get; set; }
        [DataMember]
        public string   EventName { get; set; }
        [DataMember]
        public string   Action    { get; set; }
        [DataMember]
        public string   StatusCode{ get; set; }
        /// <summary>
        /// Nullable, so a row can have no source id; UserID below is a plain long and always
        /// carries a value.
        /// </summary>
        [DataMember]
        public long?    SourceID  { get; set; }
        /// <summary>
        /// The before and after states are plain strings, so the contract puts no structure on
        /// them.
        /// </summary>
        [DataMember]
        public string   BeforeData{ get; set; }
        [DataMember]
        public string   AfterData { get; set; }
        [DataMember]
        public string   UserName  { get; set; }
        [DataMember]
        public string   Origin    { get; set; }
        [DataMember]
        public long     UserID    { get; set; }
        #endregion
    }
    #endregion
}
