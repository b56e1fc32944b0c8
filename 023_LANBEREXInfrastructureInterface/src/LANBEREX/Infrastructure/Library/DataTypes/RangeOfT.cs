using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Library.DataTypes
{
    /// <summary>
    /// A range of values from Min to Max (e.g. a period of dates in search and report criteria).
    /// </summary>
    [DataContract]
    public struct Range<T>
    {
        public Range(T min, T max)
            : this()
        {
            Min = min;
            Max = max;
        }

        [DataMember]
        public T Min { get; set; }

        [DataMember]
        public T Max { get; set; }
    }
}
