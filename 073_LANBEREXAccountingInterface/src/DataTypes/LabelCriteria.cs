/*
 * Data contract of label query options: flags for showing deleted labels or only enabled ones, and
 * an optional numeric type code.
 */
namespace LANBEREX.Accounting.Interface.DataTypes
{
    using System ;
    using System.Runtime.Serialization ;

    [DataContract]
    public class LabelCriteria
    {
        [DataMember]
        public Boolean ShowDeleted { get; set; }

        [DataMember]
        public Int16? Type { get; set; }

        [DataMember]
        public bool ShowEnabledOnly { get; set; }
    }
}
