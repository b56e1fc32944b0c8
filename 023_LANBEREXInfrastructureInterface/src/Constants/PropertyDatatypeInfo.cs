
namespace LANBEREX.Infrastructure.Interface.Constants
{
    // Used in refection to decare enum key/value
    public class PropertyDataTypeInfo : EnumInfo{}
}
