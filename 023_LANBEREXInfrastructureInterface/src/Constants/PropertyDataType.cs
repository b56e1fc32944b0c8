/*
 * Data types a property can have, each paired through EnumInfo with a label, such as Integer
 * labelled Number.
 */
namespace LANBEREX.Infrastructure.Interface.Constants
{
    public enum PropertyDataType
    {
        [EnumInfo("Text")]
        String,
        [EnumInfo("Number")]
        Integer,
        [EnumInfo("Decimal")]
        Decimal,
        [EnumInfo("Date")]
        Date,
        [EnumInfo("Time")]
        Time,
        [EnumInfo("Date & Time")]
        DateTime,
        [EnumInfo("Yes/No")]
        Boolean
    }
}
