/*
 * Enum metadata entry for transaction markings, adding no members to EnumInfo.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes.Dashboard
{
    public class TransactionMarkedAsInfo : EnumInfo
    {
    }
}
