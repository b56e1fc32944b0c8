/*
 * Adds no members to EnumInfo; its type name alone distinguishes it.
 */
using LANBEREX.Infrastructure.Interface;


namespace LANBEREX.Accounting.Interface.DataTypes
{
    public class IntroducerReportGroupingInfo : EnumInfo
    {
        
    }
}
