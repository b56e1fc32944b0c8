/*
 * Data contract holding one numeric target type code for an interest rate band query.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    [DataContract]
    public class InterestRateBandCriteria
    {
        [DataMember]
        public Int16 TargetType { get; set; }
    }
}
