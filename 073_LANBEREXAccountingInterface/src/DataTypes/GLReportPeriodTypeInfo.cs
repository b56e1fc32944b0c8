/*
 * Adds no members to EnumInfo; only its type name sets it apart.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    public class GLReportPeriodTypeInfo : EnumInfo
    {

    }
}
