/*
 * Search criteria for document packets, sent as one data contract. They hold free-text keywords, a
 * list of sort specifications, and id filters for division, client, matter and packet. They also
 * hold text filters on packet number, packet name, client name and matter number, a creation date
 * range, and two flags. Ids and strings can be left unset, but the two bools always serialize with
 * a value.
 */
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.WebService.ServiceContracts.Constants;

namespace LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.BusinessCore.Interface.Constants;
    using LANBEREX.Infrastructure.Library.DataTypes;
    using Range = LANBEREX.Infrastructure.Library.DataTypes.Range<System.DateTime?>;

    #region class DocumentPacketCriteria
    [DataContract]
    public class DocumentPacketCriteria
    {
        #region properties
        [DataMember]
        public string                        Keywords                    { get; set; }
        /// <summary>
        /// A list rather than a single SortSpec, so a caller can pass several sort specifications
        /// in one request.
        /// </summary>
        [DataMember]
        public IList<SortSpec>               SortSpecs                   { get; set; }
        [DataMember]
        public long?                         DivisionID                  { get; set; }
        [DataMember]
        public long?                         ClientID                    { get; set; }
        [DataMember]
        public long?                         MatterID                    { get; set; }

        [DataMember]
        public long?                         PacketID                    { get; set; }

        [DataMember]
        public string                        PacketNumber                { get; set; }

        [DataMember]
        public string                        PacketName                  { get; set; }

        [DataMember]
        public string                        ClientName                  { get; set; }

        [DataMember]
        public string                        MatterNumber                { get; set; }

        /// <summary>
        /// Plain bool, not nullable, so a caller that omits it sends false.
        /// </summary>
        [DataMember]
        public bool                          ShowUnassigned              { get; set; }

        /// <summary>
        /// Range here is the alias declared at the top of the file, the library Range type over
        /// nullable DateTime.
        /// </summary>
        [DataMember]
        public Range?                        CreatedBetween              { get; set; }

        /// <summary>
        /// Also a plain bool, so when it is left unset it arrives as false, as ShowUnassigned does.
        /// </summary>
        [DataMember]
        public bool                          IsDeleted                   { get; set; }
        #endregion
    }
    #endregion
}
