/*
 * A serializable sort instruction that pairs an expression with a SortOrder. It has no
 * parameterless constructor, so code must supply both values.
 */
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface.DataTypes
{
    [DataContract]
    public class SortSpec
    {
        public SortSpec(string expression, SortOrder order)
        {
            Expression = expression;
            Order = order;
        }

        [DataMember]
        public string Expression { get; set; }

        [DataMember]
        public SortOrder Order { get; set; }
    }
}
