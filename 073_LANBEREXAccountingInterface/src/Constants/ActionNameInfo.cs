/*
 * Enum metadata entry for action names, adding no members to EnumInfo.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants {
    public class ActionNameInfo : EnumInfo {
    }
}
