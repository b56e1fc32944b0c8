/*
 * Data-contract pair of optional integer bounds, each of which may be null.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Library.DataTypes
{
    [DataContract]
    public struct Range
    {
        [DataMember]
        public int? Min { get; set; }

        [DataMember]
        public int? Max { get; set; }
    }
}
