/*
 * Enum metadata entry for auto-text categories, adding no members to EnumInfo.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants {
    public class AutoTextCategoryInfo : EnumInfo {}
}
