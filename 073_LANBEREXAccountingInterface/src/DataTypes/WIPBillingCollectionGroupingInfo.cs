/*
 * Adds no members to EnumInfo; only the type name tells it apart.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    public class WIPBillingCollectionGroupingInfo : EnumInfo
    {
        
    }
}
