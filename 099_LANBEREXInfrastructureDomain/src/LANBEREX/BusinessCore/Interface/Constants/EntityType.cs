/*
 * Lists Individual, Organisation and JointEntity with display names; their implicit values are 0,
 * 1 and 2, in order.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Constants
{
    public enum EntityType
    {
        [EnumInfo("Individual")]
        Individual,
        [EnumInfo("Organisation")]
        Organisation,
        [EnumInfo("Joint Entity")]
        JointEntity
    }
}
