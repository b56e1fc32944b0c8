/*
 * Sort direction; Ascending is 0, the enum's default value.
 */
namespace LANBEREX.Infrastructure.Interface.DataTypes
{
    public enum SortOrder
    {
        Ascending,
        Descending
    }
}
